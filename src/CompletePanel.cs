/*
 * Fills the level-complete screen each time it is enabled. It reads the finished run's target
 * time, elapsed time and star count from the GameHud singleton, and the level number and
 * last-level flag from DataManager.
 */
using UnityEngine;

public class CompletePanel : MonoBehaviour
{
    public UILabel levelLabel;
    public GameObject[] tweenStars;
    public UILabel timeMissionLabel;
    public UILabel timeTargetLabel;
    public GameObject continueButton;

    void OnEnable()
    {
        // Stops here while GameHud has no level, because every label below reads
        // currentLevel.timeLevel.
        if (CustomUnitySingleton<GameHud>.Instance.currentLevel == null)
        {
            return;
        }

        // DataManager's currentLevel counts from zero, so a value of 0 is shown as Mission 1.
        levelLabel.text = "Mission " + (CustomUnitySingletonPersistent<DataManager>.Instance.currentLevel + 1);
        timeTargetLabel.text = "Target Time " + UtilParking.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
        timeMissionLabel.text = "Mission Time " + UtilParking.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.levelTime);

        // Each star below finalStars is switched on and every scale starts at zero; with
        // finalStars 2, only indices 0 and 1 are turned on.
        for (int i = 0; i < tweenStars.Length; i++)
        {
			tweenStars[i].setActiveTween(i < CustomUnitySingleton<GameHud>.Instance.finalStars);
            tweenStars[i].transform.localScale = Vector3.zero;
        }

        continueButton.SetActive(!CustomUnitySingletonPersistent<DataManager>.Instance.isLastLevel);
    }
}
