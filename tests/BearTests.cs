using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each of Bear's jobs, each in a fresh copy of the example's scene.
/// </summary>
public class BearTests
{
    readonly Bear bear = Program.BuildScene();

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // Puts the touch down at (100, 100) for a frame, then drags it to the stick's position.
    static void Stick(float x, float y)
    {
        Input.SetTouch(new Vector3(100, 100, 0), true);
        Engine.Frame();
        Input.SetTouch(new Vector3(100 + 100 * x, 100 + 100 * y, 0), true);
    }

    // Lets go of the touch, then taps a HUD point: down for a frame, up for a frame.
    static void Tap(float x, float y)
    {
        Input.SetTouch(Vector3.zero, false);
        Engine.Frame();
        Input.SetTouch(new Vector3(x, y, 0), true);
        Engine.Frame();
        Input.SetTouch(new Vector3(x, y, 0), false);
        Engine.Frame();
    }

    static void Move(string name, float x, float z) => GameObject.Find(name).transform.position = new Vector3(x, 1, z);
    static bool Patrols(string name) => GameObject.Find(name).GetComponent<Way_Points>().enabled;
    static bool Plays(string name, string clip) => GameObject.Find(name).animation.IsPlaying(clip);

    [Fact]
    public void StickSteersTheBear()
    {
        Stick(0.3f, -0.8f);
        Assert.True(bear.BearObject.animation.IsPlaying("idle4Legs"));
        Engine.Frame();
        Assert.Equal(-4 * 0.02f, bear.transform.position.z, 4);
        Assert.Equal(Math.Sin(0.3 * Math.PI / 180), bear.transform.TransformDirection(Vector3.forward).x, 4);
        Assert.True(bear.BearObject.animation.IsPlaying("run"));
        Assert.Equal(-1.2f, bear.BearObject.animation["run"].speed, 4);
    }

    [Fact]
    public void JumpButtonAndJumpKeyLiftTheBearUntilItLands()
    {
        Tap(700, 100);
        Assert.True(bear.BearObject.animation.IsPlaying("2LegsBiteAttack"));
        Assert.True(bear.transform.position.y > 1);
        Frames(60);
        Assert.Equal(1f, bear.transform.position.y, 4);
        Input.PressButton("Jump");
        Engine.Frame();
        Assert.True(bear.transform.position.y > 1);
        Frames(60);
        Assert.Equal(1f, bear.transform.position.y, 4);
        // Standing gathers no fall speed: off the ground, the bear drops from rest.
        GameObject.Find("Ground").SetActive(false);
        Engine.Frame();
        Assert.Equal(1 - 13 * 0.02f * 0.02f, bear.transform.position.y, 4);
    }

    [Fact]
    public void PredatorsAttackByLevelBand()
    {
        Engine.Frame();
        // Below 4: a predator attacks only within 8 units, facing the bear.
        Move("HIPPOPOTAMUS", 0, 12);
        Move("WolfLP", 6, 0);
        Engine.Frame();
        Assert.True(Patrols("HIPPOPOTAMUS") && Plays("HIPPOPOTAMUS", "run"));
        Assert.False(Patrols("WolfLP"));
        Assert.True(Plays("WolfLP", "Attack"));
        Assert.Equal(-1f, GameObject.Find("WolfLP").transform.TransformDirection(Vector3.forward).x, 4);
        // 4 and 5: anywhere within 15, while a grazer in range patrols.
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Move("Deer", -10, 0);
        Engine.Frame();
        Assert.False(Patrols("HIPPOPOTAMUS"));
        Assert.True(Plays("HIPPOPOTAMUS", "bite"));
        Assert.True(Patrols("Deer"));
        // From 6 on: a grazer in range patrols only after the hippo has entered HipoCollision's box.
        PlayerPrefs.SetInt("CurrentLevel", 6);
        Move("Goat", -10, 5);
        Engine.Frame();
        Assert.False(Patrols("Goat"));
        Move("HIPPOPOTAMUS", 0, 3.5f);
        Frames(2);
        Assert.True(Patrols("Goat"));
        // An animal that has touched the player is left alone, even when nothing is near.
        Move("WolfLP", 0, 1);
        Engine.Frame();
        foreach (string name in new[] { "HIPPOPOTAMUS", "WolfLP", "Deer", "Goat" })
        {
            Move(name, 100, 100);
        }
        Engine.Frame();
        Assert.True(Patrols("HIPPOPOTAMUS") && Plays("HIPPOPOTAMUS", "run"));
        Assert.False(Patrols("WolfLP"));
        Assert.True(Plays("WolfLP", "Attack"));
    }

    [Fact]
    public void WithNoEnemyNearGrazersEatAndPredatorsPatrol()
    {
        Engine.Frame();
        Assert.True(Plays("Deer", "Eating") && !Patrols("Deer"));
        Assert.True(Plays("Goat", "idleEat") && !Patrols("Goat"));
        Assert.True(Plays("WolfLP", "Run") && Patrols("WolfLP"));
        Assert.True(Plays("HIPPOPOTAMUS", "run") && Patrols("HIPPOPOTAMUS"));
        // 0.04 a frame: 75 frames to the first way point (x -3), 150 to the second (x 3), then back.
        Frames(249);
        Transform hippo = GameObject.Find("HIPPOPOTAMUS").transform;
        Assert.Equal(2f, hippo.position.x, 2);
        Assert.Equal(-1f, hippo.TransformDirection(Vector3.forward).x, 4);
    }

    [Fact]
    public void ObstacleHintStopsTimeUntilTheCrossIsTapped()
    {
        Move("Rock", 0, 20);
        Stick(0, 1);
        Assert.True(bear.crossbutton.activeSelf && bear.circleclose.activeSelf);
        Frames(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, bear.transform.position.z);
        Tap(400, 300);
        Assert.False(bear.crossbutton.activeSelf || bear.circleclose.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Stick(0, 1);
        Frames(3);
        Assert.True(bear.transform.position.z > 0);
        Assert.False(bear.crossbutton.activeSelf || bear.circleclose.activeSelf);
    }

    [Fact]
    public void RaycastsPickRunWalkOrJumpAttack()
    {
        Stick(0, 0.3f);
        Engine.Frame();
        Assert.True(bear.BearObject.animation.IsPlaying("walk"));
        GameObject.Find("Ground").SetActive(false);
        Engine.Frame();
        Assert.True(bear.BearObject.animation.IsPlaying("walk"));
        Program.Box("Wall", bear.transform.position + new Vector3(0, 0, 2), new Vector3(4, 4, 1), null);
        Engine.Frame();
        Assert.True(bear.BearObject.animation.IsPlaying("jumpAttack"));
        Assert.Equal(0.6f, Time.timeScale);
        Input.SetTouch(Vector3.zero, false);
        Engine.Frame();
        Assert.Equal(0.63f, Time.timeScale, 4);
        Frames(13);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NothingChangesOnceTheGameIsOverOrTheLevelComplete()
    {
        Constants.isGameOver = true;
        Stick(0, 1);
        Frames(3);
        Constants.isGameOver = false;
        Constants.IsLevelCompleted = true;
        Frames(3);
        Assert.Equal(0f, bear.transform.position.z);
        Assert.Null(bear.BearObject.animation.playing);
        Assert.Null(GameObject.Find("HIPPOPOTAMUS").animation.playing);
    }
}
