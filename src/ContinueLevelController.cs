/*
 * Handles the two choices offered after a level is lost: give up, which ends the level as lost, or
 * watch a rewarded video to continue from the checkpoint.
 */
using UnityEngine;

public class ContinueLevelController : MonoBehaviour {

	public void SkipContinueLevel_Button(){
		SingletonManager.Instance.levelController.EndLoseLevel(true);
	}

	public void ContinueLevelWithAD_Button(){
		// On platforms other than iOS and Android no ad is shown and the level is simply reset.
		if(AppEventHandler.isiOSorAndroid){
			if(AlleTro.Bridge.isAvailableHZIncentivizedAd("check-point")){
				SingletonManager.Instance.guiController.StopContinueGameCountDown();
				SingletonManager.Instance.checkPointController.IsADSeen=true;
				AlleTro.Bridge.showHZIncentivizedAd("check-point");
			}else{
				AlleTro.Message.Create("No videos available","We are currently out of videos to show you. Please try again later");
				SingletonManager.Instance.levelController.EndLoseLevel(true);
			}
		}else{
			SingletonManager.Instance.levelController.ResetLevel();
		}
	}
}
