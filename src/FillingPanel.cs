/*
 * Sets up the filling panel for the chosen cake shape and then waits for button presses.
 * cakeNumber 0, 1 or 2 selects the round, flower or heart set, and any other value leaves the
 * widgets as they are. Each mixture widget gets its texture and position, and each bowl front and
 * back widget gets its texture. The pouring button pushes the baking screen, and the menu button
 * pops back to the main menu.
 */
using UnityEngine;

public class FillingPanel : BasePanel {

    public Vector3 [] roundMixturePos,heartMixturePos,flowerMixturePos;
    public UITexture[] mixtureUi;
    public Texture[] roundBowlmixtureTexture, flowerBowlmixtureTexture, heartBowlmixtureTexture;

    public UITexture[] bowlfrontUi;
    public Texture[] roundBowlfrontTexture, flowerBowlfrontTexture, heartBowlfrontTexture;

    public UITexture[] bowlbackUi;
    public Texture[] roundBowlBackTexture, flowerBowlBackTexture, heartBowlBackTexture; 
    
	// Use this for initialization
	void Start () {
        // A BannerAllowed value of 0 shows an interstitial ad before the shapes are placed.
        if (PlayerPrefs.GetInt("BannerAllowed") == 0)
        {
            AdManager.Instance.ShowInterstitiol();
        }
        PlaceTheRightShapes();
	}

    void PlaceTheRightShapes()
    {
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {
            // The loop bound is mixtureUi.Length, so bowlfrontUi, bowlbackUi and every texture and
            // position array for that shape need at least as many entries. Entry i of each array
            // belongs to the same bowl.
            for (int i = 0; i < mixtureUi.Length; i++)
            {
                mixtureUi[i].mainTexture = roundBowlmixtureTexture[i];
                mixtureUi[i].transform.localPosition = roundMixturePos[i];
                // MakePixelPerfect is called after the texture is assigned, so each widget sizes
                // itself to its new texture.
                mixtureUi[i].MakePixelPerfect();

                bowlfrontUi[i].mainTexture = roundBowlfrontTexture[i];
                bowlfrontUi[i].MakePixelPerfect();

                bowlbackUi[i].mainTexture = roundBowlBackTexture[i];
                bowlbackUi[i].MakePixelPerfect();
            }
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {
            for (int i = 0; i < mixtureUi.Length; i++)
            {
                mixtureUi[i].mainTexture = flowerBowlmixtureTexture[i];
                mixtureUi[i].transform.localPosition = flowerMixturePos[i];
                mixtureUi[i].MakePixelPerfect();

                bowlfrontUi[i].mainTexture = flowerBowlfrontTexture[i];
                bowlfrontUi[i].MakePixelPerfect();

                bowlbackUi[i].mainTexture = flowerBowlBackTexture[i];
                bowlbackUi[i].MakePixelPerfect();
            }

        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {
            for (int i = 0; i < mixtureUi.Length; i++)
            {
                mixtureUi[i].mainTexture = heartBowlmixtureTexture[i];
                mixtureUi[i].transform.localPosition = heartMixturePos[i];
                mixtureUi[i].MakePixelPerfect();

                bowlfrontUi[i].mainTexture = heartBowlfrontTexture[i];
                bowlfrontUi[i].MakePixelPerfect();

                bowlbackUi[i].mainTexture = heartBowlBackTexture[i];
                bowlbackUi[i].MakePixelPerfect();
            }

        }
    }
    public void OnMainMenuButtonClick()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();   GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
    }
    public void OnPouringButtonClick()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();   GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.BakingScreen);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
