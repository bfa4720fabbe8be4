using UnityEngine;

public class LevelClass : MonoBehaviour
{
	/// <summary>
	/// The target, two-star and fail times, in seconds.
	/// </summary>
	public float[] timeLevel;
	public GameObject mapObject;
	public PlayerCar car;
	public Transform startPoint;
	public Transform parkingSpot;
	// The car parks within parkingRadius of the spot; the parking bar reads the distance up to barDistance.
	public float parkingRadius = 1f;
	public float barDistance = 20f;
	public float waitTime = 3f;

	private float parkedTime;

	public bool isParking
	{
		get { return Vector3.Distance(car.transform.position, parkingSpot.position) <= parkingRadius; }
	}

	public void initialize()
	{
		car.transform.position = startPoint.position;
		parkedTime = 0f;
		CustomUnitySingleton<GameHud>.Instance.playerCar = car;
	}

	/// <summary>
	/// Reports how close the car is to its spot, and wins once it has stood in the spot for waitTime.
	/// </summary>
	public void mUpdate()
	{
		float distance = Vector3.Distance(car.transform.position, parkingSpot.position);
		bool parking = isParking;
		parkedTime = parking ? parkedTime + Time.deltaTime : 0f;
		CustomUnitySingleton<GameHud>.Instance.closeToPark(Mathf.Clamp(distance / barDistance, 0f, 1f), parking, waitTime - parkedTime);

		if (parkedTime >= waitTime)
		{
			CustomUnitySingleton<GameHud>.Instance.winGame();
		}
	}
}
