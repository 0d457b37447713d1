using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs on a fresh scene with cleared PlayerPrefs, and sees what the stand-ins print.
public abstract class SceneTest : IDisposable {
    protected const float Frame = 1 / 30f;
    protected readonly GameScene scene;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest() {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        scene = GameScene.Build();
        EngineHost.Step(Frame);
    }

    public void Dispose() { Console.SetOut(console); }

    protected GameLogic logic { get { return scene.gameLogic; } }
    protected PlayerController player { get { return scene.player; } }

    protected void Frames(int count) {
        for(int i = 0; i < count; i++)
            EngineHost.Step(Frame);
    }

    // A UI event, followed by a frame as between two clicks.
    protected void Click(Action handler) {
        handler();
        EngineHost.Step(Frame);
    }
}

public class PlayTests : SceneTest {
    [Fact]
    public void FirstStartWritesDefaultsAndShowsMainMenu() {
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
        Assert.True(logic.objMainMenu.activeSelf);
        Assert.Equal("Player", logic.txtPlayerNickName.text);
    }
}
