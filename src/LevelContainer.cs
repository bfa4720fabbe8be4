/*
 * Singleton holding the maps and levels. It shows exactly one map or level by deactivating the
 * rest and finds the current level by DataManager's mission index.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer>
{
	public GameObject[] maps;
	public LevelClass[] levels;

	/// <summary>
	/// The level of DataManager's mission.
	/// </summary>
	public LevelClass currentLevel
	{
		get { return levels[CustomUnitySingletonPersistent<DataManager>.Instance.currentLevel]; }
	}

	public void setActiveMap(GameObject map)
	{
		foreach (GameObject o in maps)
		{
			o.SetActive(o == map);
		}
	}

	public void setActiveLevel(int index)
	{
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].gameObject.SetActive(i == index);
		}
	}
}
