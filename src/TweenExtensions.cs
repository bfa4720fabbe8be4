using System;
using UnityEngine;

/// <summary>
/// The tweens on a GameObject: each sets whether the object shows.
/// </summary>
public static class TweenExtensions
{
	public static void setActiveTween(this GameObject o, bool active)
	{
		o.SetActive(active);
	}

	public static void setVisibleTween(this GameObject o, bool visible)
	{
		o.SetActive(visible);
	}

	/// <summary>
	/// Shows the object, then calls finished with it.
	/// </summary>
	public static void playTween(this GameObject o, bool forward, Action<GameObject> finished = null)
	{
		o.SetActive(true);
		if (finished != null)
		{
			finished(o);
		}
	}
}
