/*
 * Links the HUD's parking progress slider, its countdown object and that object's timer label.
 */
using UnityEngine;

public class ParkingBar : MonoBehaviour
{
	public UISlider progressBar;
	public GameObject countDownObject;
	public UILabel timerLabel;
}
