/*
 * Wraps Unity Ads through one lazily made instance. It reports whether the rewarded and
 * interstitial placements are ready and shows them, the rewarded one with a result callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdvertisement
{
	private static UnityAdvertisement instance;

	public static UnityAdvertisement Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UnityAdvertisement();
			}
			return instance;
		}
	}

	public bool IsReadyRewarded()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowRewarded()
	{
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleRewardedResult });
	}

	public bool IsReadyInterstitial()
	{
		return Advertisement.IsReady("video");
	}

	public void ShowInterstitial()
	{
		Advertisement.Show("video");
	}

	//Save me: a finished rewarded video carries the run on in a reloaded level
	private void HandleRewardedResult(ShowResult result)
	{
		// Only a finished video counts; any other result changes nothing. The static flags are
		// reset before the reload because static fields outlive a scene load.
		if (result == ShowResult.Finished)
		{
			Time.timeScale = 1;
			ui.button = false;
			environmentloop.count = 0;
			environmentloop.once = false;
			playercontroller.fuelEmpty_bool = false;
			playercontroller.saveMeNow = true;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
