using System.Collections.Generic;
using UnityEngine;

public class DataManager : CustomUnitySingletonPersistent<DataManager>
{
	public class PersistentObject
	{
		// Diamonds come only from the store, whose billing is not in this project.
		public int diamonds = 0;
		// One per car in the garage.
		public bool[] boughtCars = new bool[14];
		public Dictionary<int, int> levelStars = new Dictionary<int, int>();
	}

	public int maxHealth = 3;
	public int currentLevel;
	public int currentCar;
	public PersistentObject persistentObject = new PersistentObject();

	public int currentLevelNormal
	{
		get { return currentLevel; }
	}

	public bool isLastLevel
	{
		get { return currentLevel == CustomUnitySingleton<LevelContainer>.Instance.levels.Length - 1; }
	}

	/// <summary>
	/// Records the mission's stars. currentLevel stays, as the complete panel shows it after this.
	/// </summary>
	public void levelComplete(int stars)
	{
		persistentObject.levelStars[currentLevel] = stars;
	}

	public void setNextLevel()
	{
		currentLevel++;
	}

	public void buyNewCar(int index)
	{
		persistentObject.boughtCars[index] = true;
	}
}
