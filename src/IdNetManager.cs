/*
 * Initializes the Idnet service with the configured AppId on Awake and tries an automatic login.
 * LogIn then offers an explicit login or registration. Both paths only log their outcome.
 */
using Idnet; 
using UnityEngine;

public class IdNetManager : MonoBehaviour
{
    public string AppId;

    void Awake()
    {
        Idnet.I.Initialize(AppId);

        // The callback tells three outcomes apart: an exception means failure, a logged-in user
        // means success, and anything else means the user cancelled.
        Idnet.I.AutoLogin((user, autoLoginException) =>
        {
            if (autoLoginException != null)
            {
                Debug.LogError("Auto login failed.");
                Debug.LogException(autoLoginException);
            }
            else if (User.LoggedIn())
            {
                Debug.Log("Auto login success. Nickname: " + User.Current.Nickname +
                    " Email: " + User.Current.Email);
            }
            else
            {
                Debug.Log("User cancelled AutoLogin.");
            }
        });
    }

    public void LogIn()
    {
        // Returns early when a user is already logged in, so repeated calls do nothing.
        if (User.LoggedIn())
        {
            return;
        }

        Idnet.I.LoginRegister(loginRegisterException =>
        {
            if (loginRegisterException != null)
            {
                Debug.LogError("Login / Register failed.");
                Debug.LogException(loginRegisterException);
            }
            else if (User.LoggedIn())
            {
                Debug.Log("User logged in: " + User.Current.Nickname);
            }
            else
            {
                Debug.Log("User decided not to login.");
            }
        });
    }
}
