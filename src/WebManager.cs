/*
 * Persistent singleton that holds per-game web settings and opens outbound links: a more-games URL
 * tagged with campaign query parameters, and the site of the selected cobrand. The three static
 * arrays are indexed by the Cobrands value, so each needs one entry per enum member in enum order.
 */
using UnityEngine;

public class WebManager : CustomUnitySingletonPersistent<WebManager>
{

	public string moreGamesUrl;
	public string gameName;
	/// <summary>
	/// These integer values are used directly as array indices in cobrandClick.
	/// </summary>
	public enum Cobrands
	{
		simple = 0,
		dailyfreegames = 1,
		gamesfree = 2,
		gamesxl = 3,
		fog = 4,
		jsoftj = 5,
		myPlayYard = 6,
		nowgamez = 7,
		trochoivui = 8,
		y8 = 9,
		kibaGames = 10
	}
	public static string[] cobrandUrls = { "", "http://www.dailyfreegames.com/", "http://gamesfree.com/", "http://www.gamesxl.com/", "http://www.freeonlinegames.com/", "http://jsoftj.com/", "", "http://www.nowgamez.com/", "http://trochoivui.com/",  "http://www.y8.com/", "http://www.kibagames.com/" };
	public static string[] cobrandSpriteName = { "", "DAILYFREEGAMES", "GAMESFREE", "GAMESXL", "", "JSOFTJ", "", "NOWGAMEZ", "TROCHOIVUI", "Y81", "KibaGames"};
	public static string[] cobrandName = { "SIMPLE", "DAILYFREEGAMES", "GAMESFREE", "GAMESXL", "FOG", "JSOFTJ", "MYPLAYYARD", "NOWGAMEZ", "TROCHOIVUI", "Y8", "KibaGames"};
	// default is simple cobrand 
	public Cobrands cobrand = Cobrands.simple;

	void Start ()
	{
	
	}

	public void moreGamesClick (string gameZone)
	{
	
		// add campaign parameters
		string cobrandCategory = cobrand == Cobrands.simple ? "simple" : "cobrand";
		// utm_content joins the category and the zone with a pipe. For example, a non-simple
		// cobrand with zone "menu" gives "cobrand|menu".
		UtilParking.OpenURL (moreGamesUrl + "?utm_campaign=" + gameName + "&utm_source=' + window.location.hostname.replace('www','') + '&utm_medium=game_referral&utm_content=" + cobrandCategory + "|" + gameZone);
	
	}

	public void cobrandClick ()
	{
		// For example, gamesxl (3) selects the fourth URL.
		UtilParking.OpenURL (cobrandUrls [(int)cobrand]);
	}
}
