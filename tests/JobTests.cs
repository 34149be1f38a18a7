using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using GameState = GameNavigationController.GameState;

/// <summary>One test a job, as a user plays it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_loads_the_items_keeps_one_game_manager_shows_the_main_menu_and_plays_music()
    {
        GameManager first = Game;
        // The game starts with 36 items, half of them (18) locked.
        Assert.Equal(36, AllItems().Count());
        Assert.Equal(18, AllItems().Count(item => item.isLocked));
        GameManager second = new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
        // A second GameManager removes itself. Unity's overloaded == treats a destroyed object as
        // null, so this check can't use Assert.Null.
        Assert.True(second == null);
        Assert.Same(first, Game);
        // The first manager survives the duplicate and is still the one Game returns.
        Assert.True(first != null);
        // Only the main menu is on the navigation stack at start.
        Assert.Equal(new[] { GameState.MainMenu }, Stack.Select(panel => panel.state));
        Assert.True(Singleton<SoundManager>.Instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Sound_plays_the_music_the_tool_loops_and_mutes()
    {
        SoundManager sound = Singleton<SoundManager>.Instance;
        AudioSource music = sound.GetComponent<AudioSource>();
        Assert.Same(sound.gameBGSound, music.clip);
        Run("SoundManager PlayEndGameSound");
        Assert.Same(sound.endGameBGSound, music.clip);
        Assert.True(music.isPlaying);
        SoundManager menu = new GameObject("menu").AddComponent<SoundManager>();
        // With multiple sounds on, this manager takes the menu clip instead of the game clip.
        menu.isMultipleSounds = true;
        menu.menuBGSound = new AudioClip();
        // A zero-length step lets the new manager start up before its clip is checked.
        Engine.Step(0);
        Assert.Same(menu.menuBGSound, menu.GetComponent<AudioSource>().clip);
        Run("SoundManager PlayMixtureSound");
        Assert.Same(sound.mixtureSound, sound.inGameLoopAudioSource.clip);
        Assert.True(sound.inGameLoopAudioSource.isPlaying);
        Run("SoundManager StopInGameLoop");
        Assert.False(sound.inGameLoopAudioSource.isPlaying);
        Run("SoundManager PlayMuteSound");
        Assert.True(music.mute);
        Run("SoundManager PlayUnMuteSound");
        Assert.False(music.mute);
    }

    [Fact]
    public void Pause_freezes_a_tool_mid_pour_and_unpause_lets_it_finish()
    {
        StartMixing(0);
        // One second in, the pour is partway done. The range check below confirms the pause lands
        // mid-pour.
        Run("BakingPowder OnTriggerEnter bowl", "wait 1", "GameManager PauseGame");
        float poured = Get<UITexture>("contents0/flourBowl").fillAmount;
        Assert.InRange(poured, 0.01f, 0.99f);
        Run("wait 10");
        // The fill must be exactly unchanged after ten paused seconds.
        Assert.Equal(poured, Get<UITexture>("contents0/flourBowl").fillAmount);
        // While paused, the next tool is not offered.
        Assert.False(Find("onScreenItems1").activeSelf);
        Run("GameManager UnPauseGame", "wait 4");
        // Four seconds after unpausing, the pour completes and the next tool appears.
        Assert.True(Get<UITexture>("contents0/flourBowl").fillAmount > 0.999f);
        Assert.True(Find("onScreenItems1").activeSelf);
    }

    [Fact]
    public void Picking_a_cake_sets_its_number_and_shows_mixing_a_second_later()
    {
        Run("GameNavigationController PushPanel SelectionScene");
        // Opening the selection screen asks for an interstitial.
        Assert.Contains("interstitial asked for", output.ToString());
        // Waiting 0.9 s and then 0.2 s more brackets the one-second delay. At 0.9 s the screen
        // hasn't changed; at 1.1 s mixing is on top.
        Run("SelectionScene OnClickedCake 1", "wait 0.9");
        Assert.Equal(1, Game.cakeNumber);
        Assert.Equal(GameState.SelectionScene, Top);
        Run("wait 0.2");
        Assert.Equal(GameState.MixingScene, Top);
        Run("GameNavigationController PopMenuToState SelectionScene", "SelectionScene MainMenuButton");
        Assert.Equal(GameState.MainMenu, Top);
    }

    [Fact]
    public void Mixing_runs_each_tool_in_turn_until_the_pouring_button_shows()
    {
        StartMixing(0);
        Assert.Equal("mainFruits0", Get<UITexture>("fruitInmainBowl").mainTexture.name);
        Assert.Equal("smallFruits0", Get<UITexture>("fruitInSmallBowl").mainTexture.name);
        // This is the order the tools appear in. Milk is used four times, for nine steps in all.
        string[] tools = { "BakingPowder", "BowlFruit", "Milk", "Milk", "BakingPowder", "Milk", "BowlFruit", "Milk", "Mixture" };
        for (int i = 0; i < tools.Length; i++)
        {
            // Exactly one tool is visible at a time, and it matches the step index.
            Assert.Equal(new[] { i }, Enumerable.Range(0, tools.Length).Where(item => Find("onScreenItems" + item).activeSelf));
            Assert.False(Find("PuringButton").activeSelf);
            // 6.5 s is enough for each tool to finish before the next check.
            Run(tools[i] + " OnTriggerEnter bowl", "wait 6.5");
        }
        Assert.True(Get<UITexture>("contents0/flourBowl").fillAmount > 0.999f);
        Assert.True(Find("contents1/FruitInBowl").activeSelf);
        Assert.True(Find("contents8/mixtureinBowl").activeSelf);
        Assert.True(Find("PuringButton").activeSelf);
        // The scene's own handler does not navigate; only the button's handler opens pouring.
        Run("MixingScene OnPouringButtonClick");
        Assert.Equal(GameState.MixingScene, Top);
        Run("PuringButton OnPouringButtonClick");
        Assert.Equal(GameState.PouringScreen, Top);
    }

    [Fact]
    public void Pouring_shows_the_bowl_of_each_shape_and_opens_baking()
    {
        string[] shapes = { "round", "flower", "heart" };
        for (int cake = 0; cake < shapes.Length; cake++)
        {
            Game.cakeNumber = cake;
            Run("GameNavigationController PushPanel PouringScreen");
            Assert.Equal(shapes[cake] + "BowlmixtureTexture1", Get<UITexture>("mixtureUi1").mainTexture.name);
            // The mixture sits 10 lower for each shape: y is -20, -30 and -40 for cakes 0, 1 and
            // 2.
            Assert.Equal(new Vector3(100, -20 - 10 * cake, 0), Find("mixtureUi1").transform.localPosition);
            Assert.Equal(shapes[cake] + "BowlfrontTexture2", Get<UITexture>("bowlfrontUi2").mainTexture.name);
            Assert.Equal(shapes[cake] + "BowlBackTexture0", Get<UITexture>("bowlbackUi0").mainTexture.name);
        }
        Run("PouringScreen OnPouringButtonClick");
        Assert.Equal(GameState.BakingScreen, Top);
    }

    [Theory]
    [InlineData(0, "roundCake", GameState.DecorationScene)]
    [InlineData(1, "flowerCake", GameState.flowerDeco)]
    [InlineData(2, "heartCake", GameState.heartDeco)]
    public void Baking_three_layers_opens_the_decoration_screen_of_the_shape(int cake, string textures, GameState next)
    {
        Game.cakeNumber = cake;
        Run("GameNavigationController PushPanel BakingScreen");
        Assert.Equal(textures + "0", Get<UITexture>("cakeShaper").mainTexture.name);
        for (int layer = 0; layer < 3; layer++)
        {
            Run("doorClosed DoorClosed");
            Assert.Equal((true, true), (Get<BoxCollider>("cakeShaper").enabled, Find("doorOpen").activeSelf));
            // Pressing button2 before button1 starts nothing, so the timer stays hidden.
            Run("doorOpen DoorOpenClicked", "button2 ovenButton2 button2");
            Assert.False(Find("timer" + layer).activeSelf);
            Run("button1 ovenButton1 button1");
            Assert.True(Get<BoxCollider>("button2").enabled);
            // The shaper texture follows the layer: the shape name plus 0, 1, then 2.
            Assert.Equal(textures + layer, Get<UITexture>("cakeShaper2").mainTexture.name);
            // The 8.9 s and 9.1 s checks bracket the end of the bake. The timer shows before that
            // point and hides after it.
            Run("button2 ovenButton2 button2", "doorClosed DoorClosed", "wait 8.9");
            Assert.Equal((true, true, false), (Find("timer" + layer).activeSelf, Find("doorClosed").activeSelf, Find("doorOpen").activeSelf));
            Assert.Equal(GameState.BakingScreen, Top);
            Run("wait 0.2");
            Assert.False(Find("timer" + layer).activeSelf);
            // A further 2.5 s lets the layer settle before the next one or the screen change.
            Run("wait 2.5");
        }
        Assert.Equal(next, Top);
    }

    [Theory]
    [InlineData(GameState.DecorationScene, 1)]
    [InlineData(GameState.flowerDeco, 3)]
    [InlineData(GameState.heartDeco, 2)]
    public void Decorating_three_layers_opens_the_final_screen(GameState screen, int art)
    {
        Run("GameNavigationController PushPanel " + screen, "wait 1", "NextButton OnCLickNextButton", screen + " OnCLickNextButton",
            "ItemsInCreamGrid/2 CreamButtonClicked ItemsInCreamGrid/2");
        // Picking cream before any dough leaves the cream layer empty.
        Assert.Null(Get<UITexture>("creamLayer1").mainTexture);
        for (int layer = 1; layer <= 3; layer++)
        {
            Run("ItemsInDoughGrid/1 DoughButtonClicked ItemsInDoughGrid/1", screen + " OnClickCreamScrollButton");
            Assert.Equal((false, true), (Find("scrollPanel0").activeSelf, Find("scrollPanel1").activeSelf));
            Assert.Equal((false, true), (Find("machines0").activeSelf, Find("machines1").activeSelf));
            Run("ItemsInCreamGrid/2 CreamButtonClicked ItemsInCreamGrid/2", screen + " OnClickDecoScrollButton");
            // Next stays hidden until a topping is chosen.
            Assert.False(Find("NextButton").activeSelf);
            Run("ItemsIntopingGrid/1 DecoButtonClicked ItemsIntopingGrid/1");
            Assert.True(Find("NextButton").activeSelf);
            AssertPicture(art, layer, 3, 1, Get<UITexture>("doughLayer" + layer).mainTexture);
            AssertPicture(art, layer, 2, 2, Get<UITexture>("creamLayer" + layer).mainTexture);
            AssertPicture(art, layer, 1, 1, Get<UITexture>("decoLayer" + layer).mainTexture);
            Run(screen + " OnClickDounghScrollButton");
            Assert.Equal((true, false), (Find("machines0").activeSelf, Find("machines1").activeSelf));
            Run("NextButton OnCLickNextButton", "wait 2.5");
        }
        Assert.True(Find("FinalScreen").activeSelf);
        // Dough 4 is locked, so choosing it brings up the unlock prompt.
        Run("ItemsInDoughGrid/4 DoughButtonClicked ItemsInDoughGrid/4");
        Assert.Equal(GameState.WatchVideoPopUp, Top);
        Run("WatchVideoPopUp OnCancelButtonClicked", screen + " OnClickHomeButton");
        Assert.Equal(GameState.MainMenu, Top);
    }

    [Fact]
    public void The_unlock_prompt_shows_the_item_and_its_buttons_close_it()
    {
        Run("GameNavigationController PushPanel DecorationScene", "ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3");
        Assert.Equal(GameState.WatchVideoPopUp, Top);
        Assert.True(Find("DecorationScene").activeSelf);
        UITexture picture = Get<UITexture>("itemToUnlockTexture");
        // The prompt shows the item picture at 90 by 50.
        Assert.Equal((90, 50), (picture.width, picture.height));
        Assert.Equal("Red Velvet", Get<UILabel>("itemToUnloclText").text);
        Run("WatchVideoPopUp OnCancelButtonClicked");
        Assert.Equal(GameState.DecorationScene, Top);
        Run("ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3", "WatchVideoPopUp OnStoreButtonClicked");
        Assert.Equal(new[] { GameState.MainMenu, GameState.DecorationScene, GameState.Store }, Stack.Select(panel => panel.state));
        Run("GameNavigationController PopMenu", "ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3", "WatchVideoPopUp OnUnlockEverythingClicked");
        Assert.Equal(GameState.DecorationScene, Top);
        // The purchase fails by default, so the item stays locked.
        Assert.Contains("OnPurchaseFailed", output.ToString());
        Assert.True(Game.roundL1DoughDec["3"].isLocked);
    }

    [Fact]
    public void A_watched_video_unlocks_the_item_and_none_leaves_it_locked()
    {
        Run("GameNavigationController PushPanel DecorationScene", "ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3",
            "WatchVideoPopUp OnWatchVideoButtonClicked", "wait 5");
        Assert.Equal(GameState.DecorationScene, Top);
        Assert.True(Game.roundL1DoughDec["3"].isLocked);
        // Banners stay allowed (0) until a paid unlock sets the flag to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("BannerAllowed"));
        // With no video available, the attempt above left the item locked. Here a video is made
        // available.
        AdManager.MakeVideoAvailableForTest();
        // The 2.9 s and 3.1 s checks bracket the unlock after the video.
        Run("ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3", "WatchVideoPopUp OnWatchVideoButtonClicked", "wait 2.9");
        Assert.True(Game.roundL1DoughDec["3"].isLocked);
        Run("wait 0.2");
        Assert.False(Game.roundL1DoughDec["3"].isLocked);
        Assert.Equal(GameState.CongratzPopup, Top);
        Assert.False(Find("ItemsInDoughGrid/3/lock").activeSelf);
        Assert.True(Find("ItemsInDoughGrid/4/lock").activeSelf);
        // After 6.1 s the congratulations popup has closed, and the unlocked dough now applies.
        Run("wait 6.1", "ItemsInDoughGrid/3 DoughButtonClicked ItemsInDoughGrid/3");
        Assert.Equal(GameState.DecorationScene, Top);
        AssertPicture(1, 1, 3, 3, Get<UITexture>("doughLayer1").mainTexture);
    }

    [Fact]
    public void Congratulations_show_the_item_capped_at_290_then_fade_and_close()
    {
        InAppPurchases purchases = Singleton<InAppPurchases>.Instance;
        purchases.itemToUnlockText = "Rose Cream";
        // The 300 by 580 picture is scaled to fit a height of 290: width 300 × 290 / 580 = 150.
        purchases.itemToUnlockTexture = new Texture("tall", 300, 580);
        Run("GameNavigationController PushPanel CongratzPopup");
        UITexture picture = Get<UITexture>("imageHolder");
        Assert.Equal((150, 290), (picture.width, picture.height));
        Assert.Equal("Rose Cream", Get<UILabel>("imageName").text);
        // The popup stays fully opaque until about 5 s, is mid-fade at 5.5 s, and has closed by
        // 6.1 s.
        Run("wait 4.9");
        Assert.Equal(1f, Get<UIWidget>("CongratzPopup").alpha);
        Run("wait 0.6");
        Assert.InRange(Get<UIWidget>("CongratzPopup").alpha, 0.1f, 0.9f);
        Assert.Equal(GameState.CongratzPopup, Top);
        Run("wait 0.6");
        Assert.Equal(GameState.MainMenu, Top);
    }

    [Theory]
    [InlineData(0, 997, -78, 982, -151, 983, -248)]
    [InlineData(1, 972, -65, 972, -148, 973, -233)]
    [InlineData(2, 972, -56, 972, -139, 973, -233)]
    public void The_final_screen_shows_a_copy_of_the_cake_for_the_shape(int cake, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        Game.cakeNumber = cake;
        Run("GameNavigationController PushPanel SelectionScene", "GameNavigationController PushPanel DecorationScene",
            "ItemsInDoughGrid/2 DoughButtonClicked ItemsInDoughGrid/2", "DecorationScene OnClickDecoScrollButton");
        for (int layer = 1; layer <= 3; layer++) Run("ItemsIntopingGrid/1 DecoButtonClicked ItemsIntopingGrid/1", "NextButton OnCLickNextButton", "wait 2.5");
        Transform copy = Find("FinalScreen/CakeParent/cake").transform;
        Assert.Equal(new[] { new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), new Vector3(x3, y3, 0) },
            Enumerable.Range(0, copy.childCount).Select(i => copy.GetChild(i).localPosition));
        // The final screen holds its own copy, not the decoration scene's layer object.
        Assert.NotSame(Find("DecorationScene/cake/cakeLayer1/doughLayer1"), copy.GetChild(0).GetChild(0).gameObject);
        AssertPicture(1, 1, 3, 2, copy.GetChild(0).GetChild(0).GetComponent<UITexture>().mainTexture);
        Run("FinalScreen OnRateUsButtonClicked");
        Assert.Contains("OpenURL: market://details?id=com.example.bakinggame", output.ToString());
        Run("FinalScreen RetryButton");
        Assert.Equal(GameState.SelectionScene, Top);
        Run("GameNavigationController PushPanel DecorationScene", "DecorationScene OnClickDecoScrollButton");
        // Without the 2.5 s waits, the last Next still reaches the final screen after one second.
        for (int layer = 1; layer <= 3; layer++) Run("ItemsIntopingGrid/1 DecoButtonClicked ItemsIntopingGrid/1", "NextButton OnCLickNextButton");
        Run("wait 1", "FinalScreen MainMenuButton");
        Assert.Equal(GameState.MainMenu, Top);
    }

    [Fact]
    public void The_store_sells_the_products_unpaid_by_default_and_a_paid_unlock_all_opens_everything()
    {
        Run("Purchaser BuyConsumable", "Purchaser BuySubscription", "Purchaser BuyCoinPackageTwo");
        foreach (string product in new[] { Purchaser.kProductIDConsumable, Purchaser.kProductIDSubscription, Purchaser.coinPackageTwoConsumable })
            Assert.Contains("Purchasing product asychronously: '" + product + "'", output.ToString());
        Run("GameNavigationController PushPanel heartDeco", "heartDeco OnClickDecoScrollButton", "ItemsIntopingGrid/4 DecoButtonClicked ItemsIntopingGrid/4",
            "WatchVideoPopUp OnUnlockEverythingClicked");
        // An unpaid unlock-everything leaves all 18 items locked.
        Assert.Equal(18, AllItems().Count(item => item.isLocked));
        // From here the store completes purchases.
        UnityPurchasing.SetStorePaysForTest(true);
        Run("ItemsIntopingGrid/4 DecoButtonClicked ItemsIntopingGrid/4", "WatchVideoPopUp OnUnlockEverythingClicked");
        Assert.DoesNotContain(AllItems(), item => item.isLocked);
        Assert.Equal(1, PlayerPrefs.GetInt("BannerAllowed"));
        Assert.False(Find("ItemsIntopingGrid/4/lock").activeSelf);
        output.GetStringBuilder().Clear();
        Run("GameNavigationController PushPanel SelectionScene");
        // After the paid unlock, opening the selection screen requests no interstitial.
        Assert.DoesNotContain("interstitial", output.ToString());
        Run("Purchaser RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", output.ToString());
    }

    [Fact]
    public void An_unlocked_item_stays_unlocked_alone_and_after_a_restart()
    {
        // All 36 items have distinct id-and-name pairs, so no two of them can be confused when
        // counting.
        Assert.Equal(36, AllItems().Select(item => item.id + "_" + item.itemName).Distinct().Count());
        BaseItem rose = Game.flowerL1CreamDec["3"];
        rose.isLocked = false;
        // Unlocking is one-way: setting the flag back to true after false leaves the item
        // unlocked.
        rose.isLocked = true;
        Assert.False(rose.isLocked);
        // The rebuild checks that the single unlock survives and that nothing else changes. Locked
        // items go from 18 to 17.
        Host.Build();
        // The price filter keeps only priced items, so the list holds just the one item unlocked
        // above.
        Assert.Equal(new[] { "flowerCream3" }, AllItems().Where(item => !item.isLocked && item.price > 0).Select(item => item.id));
        Assert.Equal(17, AllItems().Count(item => item.isLocked));
    }
}
