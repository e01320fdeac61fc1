/*
 * Starts social authentication and stores its result in RootScript.m_auth_worked, while a
 * coroutine loads the scene after timer seconds, whether or not authentication has answered. It
 * also caches a more-apps page when enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashScript : MonoBehaviour 
{
    public float timer = 3f;
    public string scene = "game";

	void Start()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
        StartCoroutine( "DisplayScene" );
    }

    static private void ProcessAuthentication(bool success)
    {
        RootScript.m_auth_worked = success;
    }

    IEnumerator DisplayScene()
    {
        yield return new WaitForSeconds(timer);
        Application.LoadLevel(scene);
    }
    
    void OnEnable()
    { ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default); }
}
