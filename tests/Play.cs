using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs on a fresh scene with cleared PlayerPrefs, and sees what the stand-ins print.
public abstract class SceneTest : IDisposable {
    protected const float Frame = 1 / 30f;
    protected GameScene scene;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest() {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Launch();
    }

    public void Dispose() { Console.SetOut(console); }

    // Starts the game, as a launch does: the scene is built and its first frame runs.
    protected void Launch() {
        scene = GameScene.Build();
        EngineHost.Step(Frame);
    }

    protected GameLogic logic { get { return scene.gameLogic; } }
    protected PlayerController player { get { return scene.player; } }

    protected void Frames(int count) {
        for(int i = 0; i < count; i++)
            EngineHost.Step(Frame);
    }

    protected void Seconds(float seconds) { Frames((int)Math.Round(seconds * 30)); }

    // A UI event, followed by a frame as between two clicks.
    protected void Click(Action handler) {
        handler();
        EngineHost.Step(Frame);
    }

    // Starts a round with only the given bots on the field, and no food.
    protected void StartRoundWith(params EnemyController[] bots) {
        scene.menuInterface.butStartGame();
        foreach(EnemyController bot in scene.bots)
            bot.gameObject.SetActive(Array.IndexOf(bots, bot) >= 0);
        foreach(GameObject food in logic.objPoolEat)
            food.SetActive(false);
    }

    protected static void Near(float expected, float actual, float tolerance = 0.001f) {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }
}
