/*
 * Drives the oven stage, where the player loads a cake layer, presses button1 then button2, and
 * waits while it bakes. cakeNumber picks the texture set: 0 round, 1 flower, 2 heart. ovenButton2
 * starts a 9 s bake. AfterBaking moves the baked layer out on cakeShaper2, and
 * afterPlacementDoorCloses either loads the next layer into cakeShaper or, after three layers,
 * pushes that shape's decoration panel. Each step is scheduled by Invoke, so the door, buttons and
 * colliders are switched on only when the player's next action is due.
 */
using UnityEngine;

/// <summary>
/// Oven panel that bakes three cake layers in turn; bakedLayers counts the layers already baked.
/// </summary>
public class BakingScene : BasePanel {

    public Texture[] roundCake, flowerCake, heartCake;
    private int bakedLayers;
    public GameObject cakeplace;
    public GameObject cakeShaper;
    public GameObject doorOpen, doorClosed,doorgesture;
    public GameObject shapeMakerGesture;

    public GameObject button1Gesture, button2Gesture;
    public UITexture ItemToFadeOut;
    public UITexture ItemsToFadeIn;
    public bool isBakingComplete;
    void Start()
    {
        // A BannerAllowed value of 0 shows an interstitial ad when the panel opens. For a
        // cakeNumber outside 0–2, no texture is set here.
        if (PlayerPrefs.GetInt("BannerAllowed") == 0)
        {
            AdManager.Instance.ShowInterstitiol();
        }
        bakedLayers = 0;
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = roundCake[0];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = flowerCake[0];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = heartCake[0];
        }
        isBakingComplete = false;
        Singleton<GameManager>.Instance.isGameOver = false;
	}
        
	// Update is called once per frame
	void Update () {
	
	}

    public void DoorOpenClicked()
    {
        doorOpen.SetActive(false);
        doorClosed.SetActive(true);
        doorgesture.SetActive(false);
    }

    public void DoorClosed()
    {
        doorOpen.SetActive(true);
        doorClosed.SetActive(false);
        doorgesture.SetActive(false);
        shapeMakerGesture.SetActive(true);
        // Dragging cakeShaper stays off until the door has been opened and closed through these
        // two handlers.
        cakeShaper.gameObject.GetComponent<BoxCollider>().enabled = true;
        cakeShaper.gameObject.GetComponent<UIDragObject>().enabled = true;
    }
    public GameObject cakeShaper2;
    public GameObject CAKE2Placement;
    public GameObject[] timer;
    public GameObject shaperPlacement;

    public GameObject button1;
    public GameObject button2;
    public void ActiveButton1()
    {
        button1.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
   
    public void ActiveButton2()
    {
        button2.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    public void ovenButton1(GameObject obj)
    {
        // The texture is set before bakedLayers is raised in AfterBaking, so it shows the layer
        // being baked now.
        changeTheShaper2texture();
        obj.gameObject.GetComponent<BoxCollider>().enabled = false;
        obj.gameObject.GetComponent<UIButton>().enabled = false;
        obj.gameObject.GetComponent<TweenRotation>().PlayForward();
        button1Gesture.SetActive(false);
        // Only button2's collider is switched on here, so the buttons must be pressed in order:
        // button1 first, then button2.
        ActiveButton2();
        button2Gesture.SetActive(true);

    }
    public void ovenButton2(GameObject obj)
    {
        obj.gameObject.GetComponent<BoxCollider>().enabled = false;
        obj.gameObject.GetComponent<UIButton>().enabled = false;
        obj.gameObject.GetComponent<TweenRotation>().PlayForward();
        button2Gesture.SetActive(false);
        doorClosed.SetActive(true);
        doorOpen.SetActive(false);
        // The closed door's collider is turned off while baking so the oven can't be opened
        // mid-bake. afterPlacementDoorCloses turns it back on.
        doorClosed.gameObject.GetComponent<BoxCollider>().enabled = false;
        Singleton<SoundManager>.Instance.PlayMicroWaveSound();
        Invoke("AfterBaking", 9f);
        // timer is indexed by bakedLayers (0–2 here), so it needs at least three entries, as do
        // the three texture arrays.
        timer[bakedLayers].SetActive(true);
       

    }
    void AfterBaking()
    {
        timer[bakedLayers].SetActive(false);
        // Raised here, so from now on bakedLayers points at the next layer or reaches 3 once all
        // are baked.
        bakedLayers++;
        cakeShaper.SetActive(false);
        // The parent needs at least two TweenPosition components on cakeShaper2. Index 1 is
        // switched on before the object is shown.
        cakeShaper2.gameObject.GetComponents<TweenPosition>()[1].enabled = true;
        cakeShaper2.SetActive(true);
        Singleton<SoundManager>.Instance.StopInGameLoop();
        doorOpen.SetActive(true);
        doorClosed.SetActive(false);
        Invoke("playTweenShaper2", 1f);
        
        
    }
    void playTweenShaper2()
    {
        // This is scheduled before the 1 s move starts, so the door closes halfway through
        // cakeShaper2's slide to shaperPlacement.
        Invoke("afterPlacementDoorCloses", .5f);
        TweenPosition.Begin(cakeShaper2.gameObject, 1f, shaperPlacement.transform.position, true);
        cakeShaper2.gameObject.GetComponent<TweenPosition>().PlayForward();

    }
    void changeTheShaper2texture()
    {
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {
            cakeShaper2.gameObject.GetComponent<UITexture>().mainTexture = roundCake[bakedLayers];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {
            cakeShaper2.gameObject.GetComponent<UITexture>().mainTexture = flowerCake[bakedLayers];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {
            cakeShaper2.gameObject.GetComponent<UITexture>().mainTexture = heartCake[bakedLayers];
        }

        cakeShaper2.gameObject.GetComponent<UITexture>().MakePixelPerfect();

    }
    void PlaceTheCakeShape()
    {
        // Runs after AfterBaking has raised bakedLayers, so it loads the next layer. For example,
        // after the first bake, bakedLayers is 1 and a round cake gets roundCake[1].
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = roundCake[bakedLayers];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = flowerCake[bakedLayers];
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {
            cakeShaper.gameObject.GetComponent<UITexture>().mainTexture = heartCake[bakedLayers];
        }
        
        cakeShaper.gameObject.GetComponent<UITexture>().MakePixelPerfect();
    }

    void afterPlacementDoorCloses()
    {
        doorClosed.SetActive(true);
        doorOpen.SetActive(false);
        // After the third layer bakedLayers is 3, so the game moves on and no fourth texture is
        // read.
        if (bakedLayers > 2)
        {
            Invoke("PushTheNextPanel", .5f);
        }
        else
        {
            PlaceTheCakeShape();
            cakeShaper.gameObject.GetComponent<BoxCollider>().enabled = true;
            cakeShaper.gameObject.GetComponent<UIDragObject>().enabled = true;
            // Puts the shaper back at a fixed start point so each new layer slides in from the
            // same place toward cakeplace.
            cakeShaper.transform.localPosition = new Vector3(-863, -162, 0);
            cakeShaper.SetActive(true);
            TweenPosition.Begin(cakeShaper.gameObject, .5f, cakeplace.transform.position, true);
            doorgesture.SetActive(true);
            doorOpen.gameObject.GetComponent<BoxCollider>().enabled = true;
            doorClosed.gameObject.GetComponent<BoxCollider>().enabled = true;
            doorgesture.SetActive(true);
            // Resets both buttons' UIButton, but only button1's collider, so the next round again
            // starts with button1.
            button1.gameObject.GetComponent<BoxCollider>().enabled = true;
            button1.gameObject.GetComponent<UIButton>().enabled = true;
            button2.gameObject.GetComponent<UIButton>().enabled = true;
        }
        

    }
    void PushTheNextPanel()
    {
       
        EmitShineParticles.Instance.EmitTheParticles();

        // Picks the decoration state that matches the cake shape. For a cakeNumber outside 0–2, no
        // panel is pushed.
        if (Singleton<GameManager>.Instance.cakeNumber == 0)
        {
            GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.DecorationScene);
        }
        else if (Singleton<GameManager>.Instance.cakeNumber == 1)
        {
            GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.flowerDeco);
        }
            else if (Singleton<GameManager>.Instance.cakeNumber == 2)
        {
            GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.heartDeco);
        }
    }
    public void MainMenuButton()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.MainMenu);
        Singleton<SoundManager>.Instance.PlayButtonClickSound();   
    }
    public void OnBakingButtonClick()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
    }
}
