using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>Plays until the progress bar is full or the time is up; the waves seen under the level manager.</summary>
    HashSet<string> Spawned(float seconds, Func<HashSet<string>, bool> until = null)
    {
        var names = new HashSet<string>();
        Transform level = scene.Level.transform;
        for (float t = 0; t < seconds && scene.Level._ProgressLevel.Value < 100 && (until == null || !until(names)); t += Frame)
        {
            Engine.Step(Frame);
            for (int i = 0; i < level.childCount; i++)
                names.Add(level.GetChild(i).name);
        }
        return names;
    }

    [Fact]
    public void LevelSpawnsEveryWaveKindAndFillsTheProgressBar()
    {
        Build();
        HashSet<string> names = Spawned(80);
        Assert.Equal(100f, scene.Level._ProgressLevel.Value);
        Assert.Superset(new HashSet<string> { "Wave1", "Wave2", "Wave3", "Stress1", "Boss2" }, names);
        Assert.Contains(names, n => n.StartsWith("Boss_Way"));
        Assert.DoesNotContain("Boss1", names);
        Assert.DoesNotContain("Ship1", names);

        Engine.Reset();
        Build();
        Engine.Step(Frame);
        for (int i = 0; i < 6; i++)
            Wave("Boss2");
        Assert.DoesNotContain("Boss2", Spawned(80));
        Assert.Equal(100f, scene.Level._ProgressLevel.Value);
    }

    [Fact]
    public void EveryFifthLevelGetsTheFirstBossAndSummerPicksShipWaves()
    {
        UserInfo.level = 5;
        UserInfo.SUMMER = 2;
        Build();
        HashSet<string> names = Spawned(120, seen => seen.Contains("Boss1"));
        Assert.Contains("Boss1", names);
        Assert.Contains("Ship1", names);
        Assert.DoesNotContain("Stress1", names);
        Assert.Equal(36f / 40 * 100, scene.Level._ProgressLevel.Value, 3);
    }

    [Fact]
    public void DangerButtonShowsAtHundredAndTheBombClearsTheWaves()
    {
        Build();
        Engine.Step(Frame);
        for (int i = 0; i < 6; i++)
            Wave("Stress1");
        Run(20);
        PlayerControll._danger = 100;
        Run(Frame);
        Assert.True(scene.DangerButton.gameObject.activeSelf);
        Assert.True(scene.Level.transform.childCount > 0);

        scene.Level.DangerEnemy();
        Assert.Equal(0, scene.Level.transform.childCount);
        Assert.Equal(0f, PlayerControll._danger);
        Run(Frame);
        Assert.False(scene.DangerButton.gameObject.activeSelf);
    }

    [Fact]
    public void TheBombDamagesMiniBossesAndBosses()
    {
        Build();
        Spawned(60, seen => seen.Contains("Boss2"));
        Boss_Mini mini = UnityEngine.Object.FindObjectOfType<Boss_Mini>();
        BossMulti boss = GameObject.FindGameObjectsWithTag("Boss").Single().GetComponent<BossMulti>();
        Assert.IsNotType<BossMulti>(mini);
        float miniBefore = Get<float>(mini, "Blood"), bossBefore = Get<float>(boss, "Blood");

        scene.Level.DangerEnemy();
        Assert.InRange(miniBefore - Get<float>(mini, "Blood"), 52, 84);
        Assert.InRange(bossBefore - Get<float>(boss, "Blood"), 105 + 110, 159 + 110);
        Assert.True(mini.gameObject.activeInHierarchy && boss.gameObject.activeInHierarchy);
    }

    [Fact]
    public void LevelDataAndConfigAreRead()
    {
        Build();
        List<myLevel.LevelConfig> config = scene.Level.getLevelConfig();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, config.Select(c => c.level));
        Assert.All(config, c => Assert.Equal(3f, c.timer));
        var data = new myLevel();
        Assert.Equal(new[] { "Wave1", "Wave2" }, data.getListString("Wave1 , Wave2"));
        Assert.Equal(new[] { 20, 25 }, data.getListInt("20, 25"));
    }

    [Fact]
    public void EmptyListsAreNullAndBadNumbersThrow()
    {
        var data = new myLevel();
        Assert.Null(data.getListString(""));
        Assert.Null(data.getListInt(""));
        Assert.Throws<FormatException>(() => data.getListInt("20,"));
    }
}
