// Stand-in for the id.net sign-in service: no server is reached. LoginRegister signs in the player that the
// environment variable IDNET_LOGIN names ("nickname email"), and AutoLogin signs in the session it
// remembered from that, for as long as the program runs.
using System;

namespace Idnet
{
	public static class I
	{
		private static string appId;
		private static User session;

		public static void Initialize(string pAppId)
		{
			appId = pAppId;
			User.Current = null;
		}

		public static void AutoLogin(Action<User, Exception> callback)
		{
			if (string.IsNullOrEmpty(appId))
			{
				callback(null, new InvalidOperationException("Idnet is not initialized with an app id."));
				return;
			}
			User.Current = session;
			callback(session, null);
		}

		public static void LoginRegister(Action<Exception> callback)
		{
			if (string.IsNullOrEmpty(appId))
			{
				callback(new InvalidOperationException("Idnet is not initialized with an app id."));
				return;
			}
			string login = Environment.GetEnvironmentVariable("IDNET_LOGIN");
			if (!string.IsNullOrWhiteSpace(login))
			{
				string[] words = login.Trim().Split(' ');
				session = User.Current = new User { Nickname = words[0], Email = words.Length > 1 ? words[1] : "" };
			}
			callback(null);
		}
	}

	public class User
	{
		public static User Current { get; internal set; }
		public string Nickname;
		public string Email;

		public static bool LoggedIn()
		{
			return Current != null;
		}
	}
}
