/*
 * Drives the example through its typed commands with standard output captured, checking the
 * printed picture and some component state directly. Program, Frames, Input and the managers'
 * singletons are static and shared. For that reason the tests run one at a time and each begins
 * with Load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game through the example's scene, then the rules that they rest on.</summary>
public class GameTests
{
    /// <summary>Loads the scene as a new process would, with no pools and no music yet, and runs one frame.</summary>
    static string Load(string scene = "Game")
    {
        // Nulling the two private static instance fields keeps pools and music from an earlier
        // test from carrying over.
        foreach (var type in new[] { typeof(ObjectPoolingManager), typeof(SoundManager) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Program.Load(scene);
        // One frame lets every behaviour run Awake and Start before the test's commands.
        return Do("wait 0.02");
    }

    /// <summary>Types the commands into the example and returns what it printed.</summary>
    static string Do(params string[] lines)
    {
        var output = new System.IO.StringWriter();
        Console.SetOut(output);
        foreach (var line in lines) Program.Run(line);
        return output.ToString();
    }

    /// <summary>
    /// A pixel is 2 * 5 / 600 world units, so the mouse at (460, 300) maps to (1, 0). The red
    /// player aims along +x at the red apple at (3, 0), then 25 frames run.
    /// </summary>
    static string Kill() => Do("apple RED 3 0", "mouse 460 300", "press Fire1", "wait 0.5");

    [Fact]
    public void WalkSetsRawVelocityAndAnimator()
    {
        Load();
        Do("axis Horizontal 1", "axis Vertical 1", "wait 0.1");
        var animator = Program.player.GetComponent<Animator>();
        Assert.Equal<Vector3>(new Vector3(5, 5, 0), Program.player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(animator.GetFloat("Horizontal") == 1 && animator.GetFloat("Vertical") == 1 && animator.GetBool("is_walking"));
        Assert.Contains("walking=False", Do("axis Horizontal 0", "axis Vertical 0", "wait 0.02"));
        Do("axis Horizontal 1", "wait 0.02");
        Program.controller.paused = true;
        // 0.1 s at (5, 5) reaches (0.5, 0.5), the still frame adds nothing and one frame at (5, 0)
        // adds 0.1. The paused 0.1 s must add nothing more.
        Assert.Contains("player=(0.60, 0.50", Do("wait 0.1"));
    }

    [Fact]
    public void Fire1ShootsTheCurrentColourTowardTheMouse()
    {
        Load();
        // (400, 360) maps to (0, 1), straight up. After one frame at speed 5 the shot is 0.1 up
        // and its right vector points along +y.
        string screen = Do("mouse 400 360", "color BLUE", "press Fire1", "wait 0.02");
        Assert.Contains("shot BLUE at (0.00, 0.10, 0.00)\n  sounds: shot_blue", screen);
        var shot = GameObject.FindGameObjectWithTag("Shot");
        Assert.Equal<Vector3>(new Vector3(0, 5, 0), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector3(0, 1, 0), shot.transform.right);
    }

    [Fact]
    public void ShotHidesAfterItsTimeAndIsHandedOutAgain()
    {
        Load();
        Do("press Fire1", "wait 0.02");
        var shot = GameObject.FindGameObjectWithTag("Shot");
        // 505 frames. After them the next Fire1 must hand out the same pooled copy.
        Assert.DoesNotContain("shot", Do("wait 10.1"));
        Do("press Fire1", "wait 0.02");
        Assert.Same(shot, GameObject.FindGameObjectWithTag("Shot"));
    }

    [Fact]
    public void ShotKillsOnlyAnAppleOfItsColour()
    {
        Load();
        string screen = Kill();
        Assert.Contains("points=100 death_text=100", screen);
        Assert.DoesNotContain(" RED at", screen);
        Assert.Contains("apple_hit_", screen);
        // At speed 1 for 0.5 s the blue apple walks from x 3 to 2.5. The red shot stays active and
        // the points stay at 100.
        screen = Do("apple BLUE 3 0", "press Fire1", "wait 0.5");
        Assert.Contains("points=100", screen);
        Assert.Contains("apple BLUE at (2.50, 0.00, 0.00)\n  shot RED", screen);
        Assert.Contains("charged=True", Kill());
    }

    [Fact]
    public void ChargedBlastKillsEveryAppleItTouchesWithoutRecharging()
    {
        Load();
        // An uncharged Fire2 makes no blast. Two kills give 200, the blast's two kills bring 400,
        // and charged is still False.
        Assert.DoesNotContain("rainbow", Do("press Fire2", "wait 0.1"));
        Kill();
        Kill();
        string screen = Do("apple GREEN 2 1.2", "apple BLUE 2 -1.2", "mouse 460 300", "press Fire2", "wait 0.1");
        Assert.Contains("points=400 death_text=400 charged=False", screen);
        Assert.Contains("rainbow at (0.10, 0.00, 0.00)", screen);
        Assert.DoesNotContain("apple", Do("wait 0.1"));
        Assert.DoesNotContain("rainbow", Do("wait 0.1"));
    }

    [Fact]
    public void ContactCostsALifeThenBlinksInvulnerable()
    {
        Load();
        // An apple placed on the player costs a life within 0.1 s and hides the sprite. The next
        // life goes after 0.5 s but by 0.6 s.
        string screen = Do("apple RED 0 0", "wait 0.1");
        Assert.Contains("lives=2 visible=False", screen);
        Assert.Contains("sounds: player_hit", screen);
        Assert.Contains("lives=2", Do("wait 0.4"));
        Assert.Contains("lives=1", Do("wait 0.1"));
    }

    [Fact]
    public void LastLifeKillsThePlayerAndShowsTheDeathMenuASecondLater()
    {
        Load();
        // 1.2 s is enough to lose all three lives; the menu only appears in the following second.
        string screen = Do("apple RED 0 0", "wait 1.2");
        Assert.Contains("lives=0 visible=True walking=False dead=True paused=True", screen);
        Assert.Contains("death_jingle", screen);
        Assert.Contains("death_menu=False", screen);
        Assert.True(Program.player.GetComponent<Animator>().GetBool("Death"));
        Assert.Contains("death_menu=True", Do("wait 1"));
    }

    [Fact]
    public void RestartResetsThePlayerAndThePoints()
    {
        Load();
        Kill();
        Kill();
        Do("axis Horizontal 1", "wait 0.1", "axis Horizontal 0", "apple RED 0 0", "wait 3");
        Do("restart");
        // death_text keeps 200 from before the restart, while the bar returns to 0000.
        Assert.Contains("player=(0.00, 0.00, 0.00) lives=3 visible=True walking=False dead=False paused=False points=0000 death_text=200 charged=False death_menu=False", Program.Screen());
    }

    [Fact]
    public void WheelStepsThePointerWithinBoundsUnlessPaused()
    {
        Load();
        // One notch moves the pointer from 0 to 0.60. It stays between 0 and 5, and a paused game
        // ignores the wheel.
        Assert.Contains("pointer_y=0.60", Do("wheel 1", "wait 0.02"));
        Assert.Contains("pointer_y=0.00", Do("wheel -3", "wait 0.02"));
        for (int i = 0; i < 10; i++) Do("wheel 1", "wait 0.02");
        Assert.Contains("pointer_y=5.00", Program.Screen());
        Program.controller.paused = true;
        Assert.Contains("pointer_y=5.00", Do("wheel -1", "wait 0.02"));
    }

    [Fact]
    public void MusicFitsTheSceneAndASecondManagerLeaves()
    {
        Assert.DoesNotContain("game_bg", Load("Menu"));
        Assert.Contains("sounds: game_bg", Load());
        var second = new GameObject("SoundManager");
        second.AddComponent<SoundManager>();
        Assert.DoesNotContain("sounds", Do("wait 0.02"));
        Assert.DoesNotContain(second, Frames.objects);
    }

    [Fact]
    public void ApplesWalkTowardThePlayer()
    {
        Load();
        // From (3, 4), 5 units from the origin, 50 frames of 0.02 s at speed 1 move the apple one
        // unit along (-0.6, -0.8), to (2.4, 3.2).
        Assert.Contains("apple GREEN at (2.40, 3.20, 0.00)", Do("apple GREEN 3 4", "wait 1"));
    }

    [Fact]
    public void PoolsRefuseDuplicatesAndUnknownNamesAndStopAtTheirMaximum()
    {
        Load();
        var pools = ObjectPoolingManager.Instance;
        Assert.False(pools.CreatePool(Program.player.shot, 1, 1));
        Assert.Throws<KeyNotFoundException>(() => pools.GetObject("Box"));
        var box = new GameObject("Box");
        box.SetActive(false);
        Assert.True(pools.CreatePool(box, 1, 3, true));
        // With initial size 1 and maximum 3, a fourth request gives null. Once copies 1 and 2 are
        // idle, the next request reactivates copy 1, the first idle one. The shrink step then
        // destroys copy 2, the only idle copy left.
        var copies = new[] { pools.GetObject("Box"), pools.GetObject("Box"), pools.GetObject("Box") };
        Assert.Null(pools.GetObject("Box"));
        copies[1].SetActive(false);
        copies[2].SetActive(false);
        Assert.Same(copies[1], pools.GetObject("Box"));
        Assert.DoesNotContain(copies[2], Frames.objects);
    }
}
