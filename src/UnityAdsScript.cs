/*
 * Shows Unity Ads placements and reports the outcome back to the screen that asked. Each public
 * Show method first stores its caller, and the skill id, in a field. It then shows the video only
 * if the placement is ready and the device has network access; otherwise it calls the caller's
 * fallback at once. The result callback later reads those same fields, so a second request made
 * before the first ad ends sends the first ad's result to the newer caller.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript
{

	public RaceScriptNew RaceScriptNew;
    public HomeControll HomeControll;
    public SelectSkillControll SelectSkillControll;
    /// <summary>
    /// Read by the buying-skill callback to tell the caller which skill was paid for.
    /// </summary>
    public int SkillId;
    
    /// <summary>
    /// Unlike the other show methods, this one checks no network state and has no fallback when the
    /// ad is not ready, and its result handler takes no action on any outcome.
    /// </summary>
    public void ShowSkippableVideoAd()
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);
        }
    }

    public void ShowRestartVideoAd( RaceScriptNew raceScriptNew )
    {
		this.RaceScriptNew = raceScriptNew;
        // The rewardedVideo placement serves restart, multiply, skill and roulette, while video
        // serves the skippable, next-race and home requests.
        if (Advertisement.IsReady("rewardedVideo") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleShowRestartResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // The restart request passes 2 to adFailed, and the multiply request passes 1.
            this.RaceScriptNew.adFailed(2);
        }
    }

    public void ShowGPNextVideoAd(RaceScriptNew raceScriptNew)
    {
        this.RaceScriptNew = raceScriptNew;
        if (Advertisement.IsReady("video") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleShowGPNextResult };
            Advertisement.Show("video", options);
        }
        else
        {
            // With no ad to show, the grand prix goes on to the next race instead of reporting a
            // failure.
            this.RaceScriptNew.nextRace();
        }
    }

    public void ShowMultiplyVideoAd(RaceScriptNew raceScriptNew)
    {
        this.RaceScriptNew = raceScriptNew;
        if (Advertisement.IsReady("rewardedVideo") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleShowMultiplyResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            this.RaceScriptNew.adFailed(1);
        }
    }

    public void ShowHomeSkippableVideoAd(RaceScriptNew raceScriptNew)
    {
        this.RaceScriptNew = raceScriptNew;
        if (Advertisement.IsReady("video") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleHomeShowResult };
            Advertisement.Show("video", options);
        }
        else
        {
            // Same pattern: going home never waits on the ad.
            this.RaceScriptNew.home();
        }
    }
    #region Unity Ads 2.0.0
    public void BuyingSkillVideoAd(SelectSkillControll selectSkillControll, int skillId)
    {
        this.SelectSkillControll = selectSkillControll;
        this.SkillId = skillId;
        if (Advertisement.IsReady("rewardedVideo") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleBuyingSkillShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            this.SelectSkillControll.adFailed();
        }
    }

    /// <summary>
    /// Only the failure path reaches HomeControll; the result handler below takes no action for any
    /// outcome.
    /// </summary>
    public void ShowRouletteVideoAd(HomeControll homeControll)
    {
        this.HomeControll = homeControll;
        if (Advertisement.IsReady("rewardedVideo") && Application.internetReachability != NetworkReachability.NotReachable)
        {
            var options = new ShowOptions { resultCallback = HandleShowRouletteResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            this.HomeControll.adFailed();
        }
    }
    #endregion

    #region Handle Unity Ads 2.0.0

    private void HandleShowRouletteResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Every result, including Failed, continues to the next race.
    /// </summary>
    private void HandleShowGPNextResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                this.RaceScriptNew.nextRace();
                break;
            case ShowResult.Skipped:
                this.RaceScriptNew.nextRace();
                break;
            case ShowResult.Failed:
                this.RaceScriptNew.nextRace();
                break;
        }
    }

    /// <summary>
    /// Skipping gives nothing, while both a finished and a failed ad restart the race.
    /// </summary>
    private void HandleShowRestartResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                this.RaceScriptNew.restartRace();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                this.RaceScriptNew.restartRace();
                break;
        }
    }


    /// <summary>
    /// As with restart, only Skipped withholds the doubled money.
    /// </summary>
    private void HandleShowMultiplyResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                this.RaceScriptNew.multiplyMoney();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                this.RaceScriptNew.multiplyMoney();
                break;
        }
    }

    private void HandleHomeShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                this.RaceScriptNew.home();
                break;
            case ShowResult.Skipped:
                this.RaceScriptNew.home();
                break;
            case ShowResult.Failed:
                this.RaceScriptNew.home();
                break;
        }
    }

    /// <summary>
    /// A finished ad grants the skill with the stored SkillId; any other outcome only removes the
    /// blocking image.
    /// </summary>
    private void HandleBuyingSkillShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                this.SelectSkillControll.showAdVideoResult(this.SkillId);
                break;
            case ShowResult.Skipped:
                this.SelectSkillControll.closeBlockImage();
                break;
            case ShowResult.Failed:
                this.SelectSkillControll.closeBlockImage();
                break;
        }
    }
    #endregion


    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
