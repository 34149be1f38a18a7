using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using GameState = GameNavigationController.GameState;

// The engine stand-in is one process-wide scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game from the host's builder, with no saved data, and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityPurchasing.SetStorePaysForTest(false);
        Console.SetOut(output);
        Host.Build();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    protected static GameObject Find(string path) => Host.Find(path, false);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static GameManager Game => Singleton<GameManager>.Instance;
    protected static List<BasePanel> Stack => Singleton<GameNavigationController>.Instance.stack;
    protected static GameState Top => Stack.Last().state;

    protected static IEnumerable<BaseItem> AllItems()
    {
        GameManager game = Game;
        return new[] { game.roundL1DoughDec, game.roundL1CreamDec, game.roundL1topingDec, game.flowerL1DoughDec, game.flowerL1CreamDec,
            game.flowerL1topingDec, game.heartL1DoughDec, game.heartL1CreamDec, game.heartL1topingDec }.SelectMany(items => items.Values);
    }

    /// <summary>Picks the cake from the selection screen and waits until the first mixing tool can be dropped.</summary>
    protected static void StartMixing(int cake)
    {
        Run("GameNavigationController PushPanel SelectionScene", "SelectionScene OnClickedCake " + cake, "wait 3.6");
    }

    /// <summary>The placeholder art of "cake C/layer L/K/N" is (300 + 100C + 10L + K) x (200 + 10N).</summary>
    protected static void AssertPicture(int cake, int layer, int kind, int item, Texture picture)
    {
        Assert.Equal((300 + 100 * cake + 10 * layer + kind, 200 + 10 * item), (picture.width, picture.height));
    }
}
