/*
 * Loads the scene named in scene when HandleClick runs.
 */
using UnityEngine;

public class SplashButton : MonoBehaviour 
{
    public string scene = "game";

    public void HandleClick()
    {
        Application.LoadLevel( scene );
    }
}
