using System;
using UnityEngine;

/// <summary>
/// Does the engine's part for Bear: builds the scene that its fields ask for, plays a scripted run
/// through the stand-in's input and frames, and prints what a player would see.
/// </summary>
public static class Program
{
    static readonly string[] animals = { "HIPPOPOTAMUS", "WolfLP", "Goat", "Deer" };
    static int frame;

    /// <summary>
    /// Begins a fresh scene at level 1 and fills it; the HUD sits at x = 1000, away from the world.
    /// </summary>
    public static Bear BuildScene()
    {
        // NewScene clears the objects, overlaps, timeScale and touch. The flags and level are
        // reset by hand because they live in static fields that outlast each BuildScene, and the
        // tests call it once per test.
        Engine.NewScene();
        Constants.isGameOver = Constants.IsLevelCompleted = false;
        PlayerPrefs.SetInt("CurrentLevel", 1);
        // Its top face is at y 0, which is where the bottom of the player's box sits: height 2,
        // centred at y 1.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), null);
        // Made before the player, so the touch's start is known before Bear reads the stick.
        GameObject stick = Place("MoveJoystick", new Vector3(0, 0, 0), null);
        stick.AddComponent<JoyStick>().radius = 100;

        GameObject player = Place("Player", new Vector3(0, 1, 0), null);
        player.tag = "Player";
        Bear bear = player.AddComponent<Bear>();
        bear.GetComponent<CharacterController>().size = new Vector3(1, 2, 1);
        bear.moveJoystickObject = stick;
        bear.jumpSpeed = 6;
        // The order of these four children matters, because HippoSensor must be added fourth, at
        // index 3.
        bear.BearObject = Place("BearObject", player.transform.position, player.transform);
        bear.BearObject.AddComponent<Animation>();
        Place("Shadow", player.transform.position, player.transform);
        Place("Nose", player.transform.position, player.transform);
        // The sensor notices a hippo whose 2-unit box comes within 4 units of the player on x and
        // z, which is half of 6 plus half of 2.
        GameObject hippoSensor = Box("HippoSensor", player.transform.position, new Vector3(6, 2, 6), player.transform);
        hippoSensor.GetComponent<Collider>().isTrigger = true;
        hippoSensor.AddComponent<HipoCollision>();

        // With the camera at x 1000 and no turn, a tap at (700, 100) casts forward from (1700,
        // 100, 0) onto JumpButton, and a tap at (400, 300) casts from (1400, 300, 0) onto
        // CrossButton.
        bear.hudcamera = Place("HudCamera", new Vector3(1000, 0, 0), null).AddComponent<Camera>();
        Box("JumpButton", new Vector3(1700, 100, 10), new Vector3(100, 100, 1), null).AddComponent<DialogButton>().hudcamera = bear.hudcamera;
        bear.crossbutton = Box("CrossButton", new Vector3(1400, 300, 10), new Vector3(60, 60, 1), null);
        bear.crossbutton.tag = "crossbutton";
        bear.circleclose = Place("CircleClose", new Vector3(1400, 300, 11), null);

        Animal("HIPPOPOTAMUS", "hipoenemy", 0, 40);
        Animal("WolfLP", "wolfenemy", -60, 0);
        Animal("Goat", "Enemy1", 60, 0);
        Animal("Deer", "Enemy", 60, -30);
        // In a fresh run, EnemyLayer is first asked for in Animal and takes 8, and obstacleslayer
        // takes 9.
        Box("Rock", new Vector3(10, 1, 30), new Vector3(4, 2, 4), null).layer = LayerMask.NameToLayer("obstacleslayer");
        return bear;
    }

    public static GameObject Place(string name, Vector3 position, Transform parent)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = position;
        thing.transform.parent = parent;
        return thing;
    }

    public static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent)
    {
        GameObject box = Place(name, position, parent);
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    // An animal on EnemyLayer that patrols between two way points, 3 units to each side.
    static void Animal(string name, string tag, float x, float z)
    {
        GameObject animal = Box(name, new Vector3(x, 1, z), new Vector3(2, 2, 2), null);
        animal.tag = tag;
        animal.layer = LayerMask.NameToLayer("EnemyLayer");
        animal.GetComponent<Collider>().isTrigger = true;
        animal.AddComponent<Animation>();
        animal.AddComponent<GoatCollisionScript>();
        animal.AddComponent<Way_Points>().waypoints = new[]
        {
            Place(name + " way point 1", new Vector3(x - 3, 1, z), null).transform,
            Place(name + " way point 2", new Vector3(x + 3, 1, z), null).transform
        };
    }

    static void Main()
    {
        Bear bear = BuildScene();
        Console.WriteLine("The bear stands still: grazers eat, predators patrol.");
        Play(bear, 100, 100, false, 20);
        Console.WriteLine("The stick, held forward, walks the bear toward the rock until the hint shows.");
        // One held frame at (100, 100) records where the touch started, so the next call's drag of
        // 100 pixels up gives the stick (0, 1).
        Play(bear, 100, 100, true, 1);
        Play(bear, 100, 200, true, 300, () => bear.crossbutton.activeSelf);
        Console.WriteLine("With the hint up, time stands still under the held stick.");
        Play(bear, 100, 200, true, 3);
        Console.WriteLine("The stick is let go and the cross is tapped.");
        Play(bear, 100, 200, false, 1);
        Play(bear, 400, 300, true, 1);
        Play(bear, 400, 300, false, 1);
        Console.WriteLine("A tap on JumpButton: the bear jumps and lands.");
        Play(bear, 700, 100, true, 1);
        Play(bear, 700, 100, false, 50);
        Console.WriteLine("The stick walks the bear on toward the hippo until it bites.");
        Play(bear, 100, 100, true, 1);
        Play(bear, 100, 200, true, 400, () => GameObject.Find("HIPPOPOTAMUS").animation.IsPlaying("bite"));
    }

    // Sets the pointer, then runs frames until the count or the condition; prints every 20th and the last.
    static void Play(Bear bear, float x, float y, bool held, int frames, Func<bool> until = null)
    {
        // This is called once per Play, so a change from let go to held makes a Down only on this
        // call's first frame.
        Input.SetTouch(new Vector3(x, y, 0), held);
        for (int i = 1; i <= frames; i++)
        {
            Engine.Frame();
            frame++;
            bool done = until != null && until();
            // frame counts across all calls, so the every-20th rhythm carries on through
            // successive Plays.
            if (done || i == frames || frame % 20 == 0)
            {
                Print(bear);
            }
            if (done)
            {
                return;
            }
        }
    }

    static void Print(Bear bear)
    {
        Console.Write($"frame {frame,3}: bear {bear.transform.position} {bear.BearObject.animation.playing}");
        foreach (string name in animals)
        {
            GameObject animal = GameObject.Find(name);
            Console.Write($" | {name} {animal.animation.playing} {animal.transform.position} {(animal.GetComponent<Way_Points>().enabled ? "patrols" : "stays")}");
        }
        Console.WriteLine($" | hint {(bear.crossbutton.activeSelf ? "up" : "hidden")} | timeScale {Time.timeScale:F2}");
    }
}
