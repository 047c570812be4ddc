/*
 * Holds app-wide settings as a singleton. On Awake it loads the leaderboard-login preference from
 * PlayerPrefs, defaulting it to on. On the Amazon platform it also subscribes to AGS readiness
 * events and initialises the AGS client. ToggleLeaderboards flips the flag and writes the new
 * value back, so the choice persists between sessions. Other code reaches this through Instance,
 * so Awake must run before they use it.
 */
using UnityEngine;

public class App : MonoBehaviour
{
    public enum orientation
    {
        Landscape_Left,
        Portrait
    }

    public enum androidPlatform
    {
        GooglePlay,
        Amazon
    }

    public static App Instance;
    public androidPlatform AndroidPlatform;
    public orientation Orientation;
    public bool LoginToLeaderboards;

    void Awake() {
        Instance = this;
        
        // On first launch there is no key yet, so 1 is stored and the read below turns login on by
        // default.
        if( !PlayerPrefs.HasKey( "LoginToLeaderboards" ) ) {
            PlayerPrefs.SetInt( "LoginToLeaderboards", 1 );
        }
        if( PlayerPrefs.GetInt( "LoginToLeaderboards" ) == 1 ) {
            LoginToLeaderboards = true;
        }
        else {
            LoginToLeaderboards = false;
        }
        
        if( Instance.AndroidPlatform == androidPlatform.Amazon ) {
            // Handlers are attached before Init, so they are already in place when the client
            // reports its state.
            AGSClient.ServiceReadyEvent += AGSServiceReadyHandler;
            AGSClient.ServiceNotReadyEvent += AGSServiceNotReadyHandler;
             
            bool isSandboxEnabled = true;
            bool isLocalDataEnabled = false;
            bool isWhispersyncEnabled = false;
            AGSClient.Init (isSandboxEnabled, isLocalDataEnabled, isWhispersyncEnabled);
        }
    }

    private void AGSServiceNotReadyHandler(string error) {
        Debug.Log("Service is not ready. " + error);
    }
 
    private void AGSServiceReadyHandler() {
        Debug.Log("Service is ready");
    }

    public void ToggleLeaderboards() {
        if( LoginToLeaderboards ) {
            LoginToLeaderboards = false;
            PlayerPrefs.SetInt( "LoginToLeaderboards", 0 );
        }
        else if( !LoginToLeaderboards ) {
            LoginToLeaderboards = true;
            PlayerPrefs.SetInt( "LoginToLeaderboards", 1 );
        }
    }
}
