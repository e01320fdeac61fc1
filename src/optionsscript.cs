/*
 * Each time it is enabled, shows the leaderboard button only if authentication in SplashScript
 * succeeded.
 */
using UnityEngine;
using ChartboostSDK;

public class optionsscript : MonoBehaviour 
{
    public Transform lb_button;
	void OnEnable()
    {
        if (RootScript.m_auth_worked)
        {
            lb_button.gameObject.SetActive(true);
        }
        else
        {
            lb_button.gameObject.SetActive(false);
        }
    }
}
