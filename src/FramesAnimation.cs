/*
 * Flip-book animation that swaps a UITexture's texture through the textures array at a fixed
 * interval, forwards or backwards. play starts it and stop halts it; when not looping it stops at
 * the end and runs a one-shot callback.
 */
using System;
using UnityEngine;

public class FramesAnimation : MonoBehaviour 
{
	public Texture[] textures;
	public float delay = 1f;
	public bool loop = true;

	UITexture target;
	float mDelta = 0f;
	int mIndex = 0;
	/// <summary>
	/// 0 means stopped, +1 forwards, -1 backwards; Update does nothing while it is 0, so nothing
	/// animates until play is called.
	/// </summary>
	int direction = 0;
	bool mActive = true;
	
	Action endAction;

	[ContextMenu("Sort Textures")]
	public void SortTextures() {
		Array.Sort(textures, delegate(Texture x, Texture y) {
			return String.Compare(x.name, y.name);
		});
	}

	void Start() 
	{
		target = GetComponent<UITexture>();
	}
	
	void Update ()
	{
		if (mActive && textures.Length > 1 && direction != 0)
		{
			mDelta += RealTime.deltaTime;
			
			if (delay <= mDelta)
			{
				// Subtracting delay keeps the leftover time so frames stay on schedule; with a
				// delay of 0 the counter would never drain, so it is reset instead.
				mDelta = (delay > 0f) ? mDelta - delay : 0f;
				mIndex += direction;
				
				if (mIndex >= textures.Length || mIndex < 0) {
					if (loop) {
						mIndex = (mIndex < 0) ? textures.Length -1 : 0;
					}
					else {
						mActive = false;
						if (endAction != null) {
							endAction();
							endAction = null;
						}
					}
				}
				
				// Pulls an out-of-range index back when not looping, e.g. index 5 of 5 textures
				// becomes 4.
				mIndex = Mathf.Clamp(mIndex, 0, textures.Length - 1);
				target.mainTexture = textures[mIndex];
			}
		}
	}

	public void play(bool pDirection = true, Action pEndAction = null) 
	{
		direction = pDirection ? 1 : -1;
		mActive = true;
		endAction = pEndAction;
	}
	
	public void stop() 
	{
		direction = 0;
		mActive = false;
		endAction = null;
	}

}
