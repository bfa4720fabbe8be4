/*
 * Moves to the WebGameSceneSimple scene through the persistent TransitionManager when endAnimation
 * is called.
 */
using UnityEngine;

public class WebPreloader : MonoBehaviour {

	public GameObject thumbsObject;
	
	void Start () {
	
	}

	public void endAnimation()
	{
		CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene ("WebGameSceneSimple");
	}
}
