/*
 * Keeps one game-wide manager across scenes, holding pause state, the player's current choices and
 * nine item dictionaries (dough, cream and topping for round, flower and heart cakes) filled from
 * DataProvider on Awake. Pausing works through Time.timeScale, and a finished rewarded video
 * closes the current menu, rewards the user and broadcasts a UI refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public bool isbannerNotAllowed;
    public bool onUnlockCharacterClicked;
    public int time;
    public bool  isGameOver;
    public int selectedFruitNo=0;
   
	public int OnMixingItemNumber=0;
	public int cakeNumber=0;

    public Dictionary<string, BaseItem> roundL1DoughDec;
    public  Dictionary<string,BaseItem> roundL1CreamDec;
    public  Dictionary<string,BaseItem> roundL1topingDec;

    public Dictionary<string, BaseItem> flowerL1DoughDec;
    public  Dictionary<string, BaseItem> flowerL1CreamDec;
    public  Dictionary<string, BaseItem> flowerL1topingDec;

    public Dictionary<string, BaseItem> heartL1DoughDec;
    public  Dictionary<string, BaseItem> heartL1CreamDec;
    public  Dictionary<string, BaseItem> heartL1topingDec;
    
	public Player player;

    //	Pause game bool
    public bool isPaused;

    public bool isSoundPaused;
    //pause 
    public void PauseGame()
    {
        isPaused = true;
        // A time scale of zero freezes scaled time, which also holds back Invoke calls and
        // WaitForSeconds waits in other scripts until UnPauseGame sets it back to 1.
        Time.timeScale = 0;
    }
    public void UnPauseGame()
    {
        isPaused = false;
        Time.timeScale = 1;
    }
	      
    private void Awake()
    {
        // Counts every object tagged GameManager; when another one exists this copy is destroyed,
        // otherwise it is kept across scene loads.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        // Destroy takes effect only at the end of the frame, so these assignments run in both
        // branches.
        roundL1CreamDec=DataProvider.getRoundL1CreamDictionary();
        roundL1DoughDec= DataProvider.getRoundL1DoughDictionary();
        roundL1topingDec=DataProvider.getRoundL1ToppingDictionary();

        flowerL1CreamDec=DataProvider.getflowerL1CreamDictionary();
        flowerL1DoughDec= DataProvider.getflowerL1DoughDictionary();
        flowerL1topingDec=DataProvider.getflowerL1ToppingDictionary();

        heartL1CreamDec=DataProvider.getheartL1CreamDictionary();
        heartL1DoughDec= DataProvider.getheartL1DoughDictionary();
        heartL1topingDec=DataProvider.getheartL1ToppingDictionary();
		

        Instance.isSoundPaused = false;
    }

    public void OnDestroy()
    {
        // Sets applicationIsQuitting only when no tagged GameManager is found.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1)
        {
            applicationIsQuitting = true;
        }
    }
    public void WatchVedio()
    {
        AdManager.Instance.ShowRewardedVedio();
    }

    public void WatchVedioSuccessfully()
    {
        // Runs after a rewarded video completes: closes the top menu, grants the reward, then
        // broadcasts UpdateUIChanges so listening UI can refresh.
        GameNavigationController.Instance.PopMenu();
        InAppPurchases.Instance.RewardUser();
        NGUITools.Broadcast("UpdateUIChanges");
        Debug.Log("succefully");
    }
}
