using UnityEngine;

/// <summary>
/// Instance is the last object of type T that woke.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance;

	protected void Awake()
	{
		Instance = this as T;
	}
}
