using UnityEngine;

public static class UtilParking
{
	/// <summary>
	/// As m:ss, so 75.5 seconds gives 1:15.
	/// </summary>
	public static string FormatSeconds(float seconds)
	{
		int wholeSeconds = (int)seconds;
		return wholeSeconds / 60 + ":" + (wholeSeconds % 60).ToString("00");
	}

	/// <summary>
	/// Opens the URL through the page, since a URL may hold page script (see WebManager.moreGamesClick).
	/// </summary>
	public static void OpenURL(string url)
	{
		Application.ExternalEval("window.open('" + url + "')");
	}
}
