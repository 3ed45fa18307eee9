/*
 * Sends Unity Analytics custom events for navigation, ad views and the player's chosen settings.
 * Each one is skipped when running in the editor, so editor sessions are not recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsMethodScript : MonoBehaviour {
    
	public void navigationReport(string screenName)
    {
        if (!Application.isEditor)
        {
            // The screen name is part of the event name, so each screen is counted as its own
            // event; for example, screenName "Home" sends "Navigation - Home".
            Analytics.CustomEvent("Navigation - " + screenName);
        }
    }
    public void adVideoSkip()
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("Ad Video Skipable");
        }
    }

    public void adVideoNoSkip()
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("Ad Video");
        }
    }

    public void roulette()
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("Ad Video by Roulette");
        }
    }

    public void restartGP()
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("Ad Video by Restart Grand Prix");
        }
    }

    public void doubleCash()
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("Ad Video by Double Money");
        }
    }

    /// <summary>
    /// All nine values are sent as integers under one event named PlayerPrefs; the caller decides
    /// what each number stands for.
    /// </summary>
    public void playerInformation(int gameMode, int artist, int car, int selectMusic, int skill1, int skill2,
        int difficult, int gamePerformance, int controll)
    {
        if (!Application.isEditor)
        {
            Analytics.CustomEvent("PlayerPrefs", new Dictionary<string, object>
            {
                { "GameMode", gameMode },
                { "Artist", artist },
                { "Car", car },
                { "SelectMusic", selectMusic },
                { "Skill1", skill1 },
                { "Skill2", skill2 },
                { "Difficult", difficult },
                { "GamePerformance", gamePerformance },
                { "Controll", controll }
            });
        }
    }
}
