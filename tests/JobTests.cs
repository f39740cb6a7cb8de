using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Each job of the game, started as a player starts it: the example's scenes and typed lines.</summary>
public class JobTests
{
    public JobTests()
    {
        Scenes.Register();
        GameState.gameState = null;
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Scenes.Step(line);
    }

    static T Get<T>(string name = null) =>
        Engine.Objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    static Vector3 At(Component part) => part.transform.position;

    static string Look(Component part) => part.GetComponent<Renderer>().material.name;

    static float Apart(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));

    /// <summary>Types the lines that take the sub (two units a frame) to a point.</summary>
    static void Steer(Component sub, float x, float z)
    {
        int across = (int)Math.Round((x - At(sub).x) / 2), along = (int)Math.Round((z - At(sub).z) / 2);
        Play($"{Math.Abs(across)} {(across > 0 ? "d" : "a")}", $"{Math.Abs(along)} {(along > 0 ? "w" : "s")}");
    }

    [Fact]
    public void MenuPlaysItsSoundEveryTwoAndAHalfSecondsAndItsButtonsStartAndQuit()
    {
        int sounds = Engine.sounds;
        Scenes.Start("Menu");
        Assert.Equal("Dark water.\nStart or Exit?", Get<MenuScript>().startText.text);
        Assert.Equal("Main Menu", GameState.gameState);
        Play("120");
        Assert.Equal(sounds + 1, Engine.sounds);
        Play("5");
        Assert.Equal(sounds + 2, Engine.sounds);
        Play("press Start");
        Assert.Equal(("Level", "inGame"), (Engine.scene, GameState.gameState));
        Scenes.Start("Menu");
        Play("press Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SubMovesItsSpeedASecondAtAnyFrameRateAndARockStopsIt()
    {
        Scenes.Start("Level");
        CharMove sub = Get<CharMove>();
        Play("10 d", "2 s", "4 LeftArrow", "1 UpArrow");
        Assert.Equal(new Vector3(-348, 0, -2), At(sub));
        Play("6 a", "9 w");
        Assert.Equal(new Vector3(-360, 0, 2), At(sub));
        Scenes.Step("5 s", 0.04f);
        Assert.Equal(new Vector3(-360, 0, -18), At(sub));
    }

    [Fact]
    public void PingLightsAHunterThatHeadsForPingLocWhileTheSubPingsThenFades()
    {
        Scenes.Start("Level");
        CharMove sub = Get<CharMove>();
        EnemyMove hunter = Get<EnemyMove>("Hunter");
        Play("170 d", "Space");
        Assert.True(sub.pinging);
        Assert.Equal(At(sub), sub.pingLoc);
        Assert.Equal(At(sub), At(Get<pingscript>()));
        for (int frame = 0; Look(hunter) != "Hit"; frame++)
        {
            Assert.True(frame < 100, "the ping never reached the hunter");
            Play("1");
        }
        // On the next frame it turns, and then closes at attackSpeed.
        float before = Apart(At(hunter), sub.pingLoc);
        Play("10");
        Assert.InRange(before - Apart(At(hunter), sub.pingLoc), 9 * 0.02f * hunter.attackSpeed - 0.06f, 10 * 0.02f * hunter.attackSpeed);
        Play("150");
        Assert.Equal("NotHit", Look(hunter));
        Assert.False(sub.pinging);
    }

    [Fact]
    public void TorpedoFliesTowardTheMouseAndExplodesOnACreatureOrInTime()
    {
        Scenes.Start("Level");
        CharMove sub = Get<CharMove>();
        EnemyMove reaver = Get<EnemyMove>("Reaver");
        Play("190 d", "click 400 200");
        Assert.Equal(2, sub.ammo);
        Assert.Equal("2", Get<Text>().text);
        Assert.Equal(new Vector3(20, 0, -2), At(Get<TorpedoScript>()));
        Play("20");
        Assert.Null(Get<TorpedoScript>());
        Assert.Equal(1, reaver.health);
        Assert.Equal("Hit", reaver.GetComponent<ParticleSystemRenderer>().material.name);
        Assert.True(sub.pinging);
        Assert.Equal(-19, sub.pingLoc.z);
        Play("click 400 200", "20");
        Assert.DoesNotContain(reaver.gameObject, Engine.Objects);
        Play("click 400 200", "60");
        Assert.Null(Get<TorpedoScript>());
        Assert.True(sub.pingLoc.z < -50);
        Play("click 400 200");
        Assert.Equal(0, sub.ammo);
        Assert.Null(Get<TorpedoScript>());

        // Its range is speed * maxTime at another frame rate too.
        Scenes.Start("Level");
        Play("click 400 100");
        Scenes.Step("30", 0.04f);
        Assert.Null(Get<TorpedoScript>());
        Assert.InRange(Get<CharMove>().pingLoc.z, -54.1f, -51.9f);
    }

    [Fact]
    public void HunterWandersThenChasesAndTheAnglerHeadsForTheSubOnItsPing()
    {
        Scenes.Start("Level");
        EnemyMove hunter = Get<EnemyMove>("Hunter"), angler = Get<EnemyMove>("Angler");
        Vector3 start = At(hunter);
        Play("50");
        Assert.Equal(hunter.wanderSpeed, hunter.GetComponent<NavMeshAgent>().speed);
        Assert.InRange(Apart(start, At(hunter)), 0.001f, 50 * 0.02f * hunter.wanderSpeed + 0.001f);

        Vector3 lair = At(angler);
        Play("320");
        Assert.Equal(lair, At(angler));
        Play("5");
        Assert.Equal(lair, At(Get<pingscript>()));
        Assert.Equal(angler.wanderSpeed, angler.GetComponent<NavMeshAgent>().speed);
        float before = Apart(lair, At(Get<CharMove>()));
        Play("10");
        Assert.True(Apart(At(angler), At(Get<CharMove>())) < before - 0.4f);

        CharMove sub = Get<CharMove>();
        Steer(sub, At(hunter).x, At(hunter).z - 4);
        Steer(sub, At(hunter).x, At(hunter).z - 4);
        Assert.Equal(hunter.attackSpeed, hunter.GetComponent<NavMeshAgent>().speed);
        float gap = Apart(At(hunter), At(sub));
        Play("5");
        Assert.True(Apart(At(hunter), At(sub)) < gap - 0.4f);
    }

    [Fact]
    public void ReaverHoldsOutOfReachAndItsTouchCostsHealthAtMostOnceASecond()
    {
        Scenes.Start("Level");
        CharMove sub = Get<CharMove>();
        EnemyMove reaver = Get<EnemyMove>("Reaver");
        Vector3 post = At(reaver);
        Play("190 d", "7 s");
        Assert.Equal(post, At(reaver));
        Play("2 s", "10");
        Assert.True(At(reaver).z > post.z);
        Assert.Equal(2, sub.health);
        Play("25");
        Assert.Equal(2, sub.health);
        Play("30");
        Assert.Equal(1, sub.health);
    }

    [Fact]
    public void BumpsCostHealthAndAnIconOnceASecondAndDeathShowsOnTheMenu()
    {
        Scenes.Start("Level");
        CharMove sub = Get<CharMove>();
        Play("5 w");
        Assert.Equal(2, sub.health);
        Assert.Equal(2, Engine.Objects.Count(o => o.GetComponent<Image>() != null));
        Assert.Equal("TakingDamage", Look(sub));
        Play("40 w");
        Assert.Equal((2, "Fine"), (sub.health, Look(sub)));
        Play("20 w");
        Assert.Equal(1, sub.health);
        Play("60 w");
        Assert.Equal("Menu", Engine.scene);
        Assert.StartsWith("Your sub was destroyed.", Get<MenuScript>().startText.text);
        Assert.Equal(30, Get<MenuScript>().startText.fontSize);
    }

    [Fact]
    public void TheExitShowsTheSurfaceMessage()
    {
        Scenes.Start("Level");
        Play("201 d");
        Assert.Equal("Menu", Engine.scene);
        Assert.StartsWith("You reached the surface.", Get<MenuScript>().startText.text);
        Assert.Equal("Main Menu", GameState.gameState);
    }

    [Fact]
    public void CompanionSpawnsEachTimeTheLevelLoadsFollowsAndClosesInOnEachPingUntilDeath()
    {
        Scenes.Start("Level");
        Play("5 d");
        Assert.Null(Get<ConstantCompanion>());
        Play("1 d", "1");
        Assert.Equal(new Vector3(-558, 1, 2), At(Get<ConstantCompanion>()));
        Play("Space");
        Assert.Equal(-508, At(Get<ConstantCompanion>()).x);
        Play("Space", "Space", "Space");
        Assert.Equal("Menu", Engine.scene);
        Assert.StartsWith("Your sub was destroyed.", Get<MenuScript>().startText.text);
        Scenes.Start("Level");
        Play("20 d");
        Assert.Equal(new Vector3(-530, 1, 2), At(Get<ConstantCompanion>()));
    }

    [Fact]
    public void FirstSubMovesFiveUnitsASecondAndPingsWithSpace()
    {
        Scenes.Start("Sandbox");
        PlayerMove sub = Get<PlayerMove>();
        Play("50 d");
        Assert.Equal(5, At(sub).x, 3);
        Play("50 w RightArrow");
        Assert.Equal(5, Apart(new Vector3(5, 0, 0), At(sub)), 3);
        Play("Space");
        Assert.True(sub.pinging);
        Assert.Equal(At(sub), sub.pingLoc);
        Assert.Equal(new Vector3(0, 0, 0), At(Get<pingscript>()));
    }

    [Fact]
    public void PingRecieverLogsWhatEntersIt()
    {
        Scenes.Start("Sandbox");
        var output = new StringWriter();
        Console.SetOut(output);
        Play("Space", "20");
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Received\nTag: Ping\nName: Ping(Clone)\n", output.ToString());
    }
}
