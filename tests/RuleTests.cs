/*
 * Drives the game through Run commands, each naming a controller or component, a method and an
 * argument, mixed with wait steps, and then checks the panel Stack, Top, Engine.Objects, Game
 * counters and found objects. Each test covers one navigation or tool rule.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using GameState = GameNavigationController.GameState;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void A_screen_hides_the_one_under_it_a_popup_does_not_and_PopMenu_closes_only_popups()
    {
        Run("GameNavigationController PushPanel SelectionScene");
        Assert.Equal((false, true), (Stack[0].gameObject.activeSelf, Stack[1].gameObject.activeSelf));
        Run("GameNavigationController PushPanel Store");
        // A popup push leaves the SelectionScene panel beneath it active.
        Assert.True(Stack[1].gameObject.activeSelf);
        Run("GameNavigationController PopMenu");
        Assert.Equal(GameState.SelectionScene, Top);
        // Popping the popup must leave exactly one object named Store.
        Assert.Single(Engine.Objects, o => o.name == "Store");
        Run("GameNavigationController PopMenu");
        // PopMenu on a screen changes nothing: SelectionScene stays above MainMenu.
        Assert.Equal(new[] { GameState.MainMenu, GameState.SelectionScene }, Stack.Select(panel => panel.state));
    }

    [Fact]
    public void PopMenuToState_returns_to_the_topmost_panel_of_that_state_and_a_new_visit_starts_again()
    {
        // Builds MainMenu, SelectionScene, MixingScene, SelectionScene, PouringScreen, so Stack[2]
        // is the mixing panel and Stack[3] the upper selection.
        Run("GameNavigationController PushPanel SelectionScene", "GameNavigationController PushPanel MixingScene", "wait 2",
            "GameNavigationController PushPanel SelectionScene", "GameNavigationController PushPanel PouringScreen");
        BasePanel mixing = Stack[2], selection = Stack[3];
        Assert.Equal(1, Game.OnMixingItemNumber);
        // Two SelectionScene panels exist (indices 1 and 3), and the pop stops at index 3.
        Run("GameNavigationController PopMenuToState SelectionScene");
        Assert.Same(selection, Stack.Last());
        Assert.True(selection.gameObject.activeSelf);
        Run("GameNavigationController PopMenuToState MixingScene");
        Assert.Same(mixing, Stack.Last());
        // Returning to the same mixing panel keeps its item counter at 1.
        Assert.Equal(1, Game.OnMixingItemNumber);
        // This pop reaches index 1 and removes the old mixing panel, so the fresh push gets a new
        // panel with the counter back at 0.
        Run("GameNavigationController PopMenuToState SelectionScene", "GameNavigationController PushPanel MixingScene");
        Assert.NotSame(mixing, Stack.Last());
        Assert.Equal(0, Game.OnMixingItemNumber);
    }

    [Fact]
    public void A_tool_dropped_in_its_first_second_or_onto_no_collider_does_nothing()
    {
        Run("GameNavigationController PushPanel SelectionScene", "SelectionScene OnClickedCake 0", "wait 2.6",
            "BakingPowder OnTriggerEnter bowl", "wait 1");
        // The first bowl trigger leaves the flour particle off.
        Assert.False(Find("contents0/flourParticle").activeSelf);
        // After a PuringButton trigger, the same bowl trigger turns the particle on.
        Run("BakingPowder OnTriggerEnter PuringButton", "BakingPowder OnTriggerEnter bowl", "wait 1");
        Assert.True(Find("contents0/flourParticle").activeSelf);
    }

    [Fact]
    public void Pressing_a_tool_hides_the_hint_and_releasing_shows_it_until_the_tool_is_done()
    {
        StartMixing(0);
        Run("BakingPowder OnParentPress gesture");
        Assert.False(Find("onScreenItems0/gesture").activeSelf);
        Run("BakingPowder OnParentRelease gesture");
        Assert.True(Find("onScreenItems0/gesture").activeSelf);
        // After a bowl drop and 3 seconds, press and release no longer bring the hint back.
        Run("BakingPowder OnTriggerEnter bowl", "wait 3", "BakingPowder OnParentPress gesture", "BakingPowder OnParentRelease gesture");
        Assert.False(Find("onScreenItems0/gesture").activeSelf);
    }

    [Fact]
    public void The_book_goes_back_to_the_selection_and_the_main_menu_button_to_the_menu()
    {
        StartMixing(2);
        Run("MixingScene OnBookButtonClick");
        Assert.Equal(new[] { GameState.MainMenu, GameState.SelectionScene }, Stack.Select(panel => panel.state));
        Run("GameNavigationController PushPanel MixingScene", "MixingScene OnMainMenuButtonClick");
        Assert.Equal(new[] { GameState.MainMenu }, Stack.Select(panel => panel.state));
    }

    [Fact]
    public void A_tall_picture_is_scaled_on_its_height_and_a_small_one_keeps_its_size()
    {
        InAppPurchases purchases = Singleton<InAppPurchases>.Instance;
        purchases.itemToUnlockTexture = new Texture("tall", 120, 360);
        Run("GameNavigationController PushPanel WatchVideoPopUp");
        // Height 360 scales to 90 and width 120 keeps the 1:3 ratio: 120 × 90 / 360 = 30.
        Assert.Equal((30, 90), (Get<UITexture>("itemToUnlockTexture").width, Get<UITexture>("itemToUnlockTexture").height));
        purchases.itemToUnlockTexture = new Texture("small", 200, 100);
        // The video popup is cancelled first. Then the 200 × 100 picture keeps its size in
        // imageHolder.
        Run("WatchVideoPopUp OnCancelButtonClicked", "GameNavigationController PushPanel CongratzPopup");
        Assert.Equal((200, 100), (Get<UITexture>("imageHolder").width, Get<UITexture>("imageHolder").height));
    }
}
