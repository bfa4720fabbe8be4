using UnityEngine;

/// <summary>
/// A singleton that is kept across scene loads; the engine stand-in unloads no scene.
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour
{
}
