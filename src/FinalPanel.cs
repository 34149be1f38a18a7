/*
 * Builds the finished cake on the final screen and handles its three buttons. Start adds a copy of
 * CakeChild under CakeParent and moves its first three children to fixed positions for the chosen
 * shape. This copy needs at least three children. Retry pops back to the selection scene, while
 * the menu button pushes the main menu.
 */
using UnityEngine;

public class FinalPanel : MonoBehaviour {
    public GameObject CakeParent;
    public GameObject CakeChild;
	// Use this for initialization
    void Start()
    {
        GameObject ui = NGUITools.AddChild(CakeParent.gameObject, CakeChild.gameObject);
        ui.transform.localPosition =new Vector3(-980,221,0);
        // cakeNumber 0, 1 and 2 give round, flower and heart layouts. Any other value leaves the
        // children where the copy placed them.
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {

            ui.transform.GetChild(0).transform.localPosition =new Vector3(997,-78,0);
            ui.transform.GetChild(1).transform.localPosition =new Vector3(982,-151,0);
            ui.transform.GetChild(2).transform.localPosition = new Vector3(983, -248, 0);
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {

            ui.transform.GetChild(0).transform.localPosition = new Vector3(972, -65, 0);
            ui.transform.GetChild(1).transform.localPosition = new Vector3(972, -148, 0);
            ui.transform.GetChild(2).transform.localPosition = new Vector3(973, -233, 0);
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {

            ui.transform.GetChild(0).transform.localPosition = new Vector3(972, -56, 0);
            ui.transform.GetChild(1).transform.localPosition = new Vector3(972, -139, 0);
            ui.transform.GetChild(2).transform.localPosition = new Vector3(973, -233, 0);
        }
    }
  public void  MainMenuButton()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.MainMenu);
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
    }
  public void RetryButton()
  {
      GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SelectionScene);
      Singleton<SoundManager>.Instance.PlayButtonClickSound();
  }

  public void OnRateUsButtonClicked()
  {
      Singleton<SoundManager>.Instance.PlayButtonClickSound();
      // Opens the game's store listing page.
      Application.OpenURL("market://details?id=com.example.bakinggame");      
  }
	// Update is called once per frame
	void Update () {
	
	}
}
