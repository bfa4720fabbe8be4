// Stand-in for the NGUI UI kit: only the members the scripts call. Nothing is drawn; the start prints
// what these widgets hold.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public static class RealTime
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
