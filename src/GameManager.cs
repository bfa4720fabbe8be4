/*
 * Persistent singleton recording whether the build runs as Web or Mobile, Mobile unless set.
 */
using UnityEngine;

public class GameManager : CustomUnitySingletonPersistent<GameManager>
{
	public enum GameType
	{
		Mobile = 0,
		Web = 1
	}

	public GameType gameType = GameType.Mobile;
}
