using UnityEngine;

public class SelectionScrene : BasePanel {
	// Use this for initialization
	void Start () {
		//Banner Start ********
		if(PlayerPrefs.GetInt ("BannerAllowed")==0){
			// GetInt returns 0 for a missing key, so the interstitial also shows on first launch.
			AdManager.Instance.ShowInterstitiol();
		}
		//Banner end *********
	}

	public void MainMenuButton(){
		GameNavigationController.Instance.PushPanel( GameNavigationController.GameState.MainMenu);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

	public void OnClickedCake(GameObject obj){
		//Emit sparkle 
		EmitShineParticles.Instance.EmitTheParticles();
		//SetValue of cakeNumber
		Singleton<GameManager>.Instance.cakeNumber = int.Parse(obj.name);
		// cakeNumber is set before the delayed push so the mixing scene can read it. The 1 s delay
		// lets the sparkle play first.
		Invoke("PushPanel",1f);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

	}

	/// <summary>
	/// do callback for Invoke 
	/// </summary>
	void PushPanel(){
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.MixingScene);
	}
	
	void Update () {
	
	}
}
