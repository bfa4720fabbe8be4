/*
 * Shows the fail screen's target time and picks its title with GameHud.failReasonIndex when
 * enabled.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour 
{
    public UILabel timeTargetLabel;
    public UILabel titleLabel;

    /// <summary>
    /// Indexed by failReasonIndex: GameHud passes 0 when health runs out and 1 when time runs out.
    /// </summary>
    private readonly string[] titleStrings = { "You crashed!", "Time over!", "Busted!", "Cargo Dropped!" };

    void OnEnable() 
    {
        timeTargetLabel.text = "Target Time " + UtilParking.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
        titleLabel.text = titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];
    }
}
