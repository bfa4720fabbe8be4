using System;
using System.Collections.Generic;
using UnityEngine;

public enum ScreenName
{
	Titlescreen = 0,
	Garage = 1,
	Game = 2
}

public class UserInterface : CustomUnitySingleton<UserInterface>
{
	/// <summary>
	/// Indexed by ScreenName.
	/// </summary>
	public GameObject[] screens;
	public GameObject storePanel;

	// The open panels: the base panel first, the one on top last.
	private readonly List<GameObject> panels = new List<GameObject>();

	/// <summary>
	/// Closes every panel, so a new screen starts with none left open from the last.
	/// </summary>
	public void setPanelEnabled()
	{
		foreach (GameObject o in panels)
		{
			o.SetActive(false);
		}
		panels.Clear();
	}

	public void setBasePanel(GameObject panel)
	{
		panels.Insert(0, panel);
		panel.SetActive(true);
	}

	/// <summary>
	/// Opens the panel over the ones already open.
	/// </summary>
	public void goToPanel(GameObject panel)
	{
		panels.Add(panel);
		panel.SetActive(true);
	}

	public bool isPanelActive(GameObject panel)
	{
		return panels.Count > 0 && panels[panels.Count - 1] == panel;
	}

	/// <summary>
	/// Closes every panel and opens the given one, if any, as the new base; then calls then.
	/// </summary>
	public void setNewBasePanel(GameObject panel, Action then)
	{
		setPanelEnabled();
		if (panel != null)
		{
			setBasePanel(panel);
		}
		if (then != null)
		{
			then();
		}
	}

	/// <summary>
	/// Shows that screen only; asked for the open one, it restarts it. Then opens the panel on it and
	/// calls then.
	/// </summary>
	public void changeScreen(ScreenName screen, GameObject panel = null, Action then = null)
	{
		foreach (GameObject o in screens)
		{
			o.SetActive(false);
		}
		screens[(int)screen].SetActive(true);

		if (panel != null)
		{
			goToPanel(panel);
		}
		if (then != null)
		{
			then();
		}
	}
}
