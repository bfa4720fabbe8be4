using UnityEngine;

public class PlayerCar : MonoBehaviour
{
	/// <summary>
	/// Sent by the physics engine; each crash costs a heart.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		CustomUnitySingleton<GameHud>.Instance.onPlayerCollision();
	}
}
