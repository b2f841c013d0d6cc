using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    static int Shoot(Component target, int times, string message = "OnTriggerEnter2D")
    {
        Collider2D shot = message == "OnTriggerEnter2D" ? Contact<BulletPlayer>("BulletPlayer") : Contact<DamageLaser>("Laser");
        for (int i = 1; i <= times; i++)
        {
            Touch(target, shot, message);
            if (!target.gameObject.activeSelf)
                return i;
        }
        return 0;
    }

    static Item.ITEM_TYPE[] Drops()
    {
        return GameObject.FindGameObjectsWithTag("Item").Select(i => i.GetComponent<Item>()._Type).ToArray();
    }

    [Fact]
    public void EnemyMovesAndDiesToBulletsWithScoreAndDrop()
    {
        Quiet();
        Enemy enemy = Wave("Wave3").GetComponent<WaveManager>().Child[1].GetComponent<Enemy>();
        Run(Frame);
        Assert.Equal(6 - (1 + 6f / 35) * Frame, enemy.transform.position.y, 4);
        Assert.Equal(9, Shoot(enemy, 20));
        Assert.Equal(5005, UserInfo.score);
        Assert.Equal(new[] { Item.ITEM_TYPE.COINT }, Drops());
    }

    [Fact]
    public void EnemySpeedHealthAndFireDelaysScaleWithLevel()
    {
        UserInfo.level = 5;
        Quiet();
        GameObject[] children = Wave("Wave1").GetComponent<WaveManager>().Child;
        children[2].GetComponent<Enemy>().type = Enemy.TYPE_ENEMY.RIGHT;
        Run(Frame);
        Assert.Equal(-(1 + 30f / 35) * Frame, children[2].transform.position.x - 1.5f, 4);
        Assert.Equal(10, Shoot(children[0].GetComponent<Enemy>(), 20));
        Assert.Equal(3.5f, children[1].GetComponent<UbhRandomShot>()._RandomDelayMin, 4);
        Assert.Equal(7.5f, children[1].GetComponent<UbhRandomShot>()._RandomDelayMax, 4);
    }

    [Fact]
    public void EnemyLaserKillScoresTenAndHitsCountOnlyWhilePlaying()
    {
        Quiet();
        GameObject[] children = Wave("Wave3").GetComponent<WaveManager>().Child;
        Run(Frame);
        ManagerGame._state = ManagerGame.STATE.PAUSE;
        Assert.Equal(0, Shoot(children[0].GetComponent<Enemy>(), 20));
        ManagerGame._state = ManagerGame.STATE.PLAYING;
        children[1].tag = "DieWaves";
        Assert.Equal(0, Shoot(children[1].GetComponent<Enemy>(), 20));
        Assert.Equal(11, Shoot(children[0].GetComponent<Enemy>(), 20, "OnTriggerStay2D"));
        Assert.Equal(5010, UserInfo.score);
    }

    [Fact]
    public void EnemyLineSteersAtItsLevelSpeedAndDiesToBullets()
    {
        UserInfo.level = 5;
        Quiet();
        GameObject[] children = Wave("Stress1").GetComponent<WaveManager>().Child;
        Run(Frame);
        Assert.Equal(6 - 1 * Frame, children[0].transform.position.y, 4);
        Assert.False(children[0].GetComponent<UbhShotCtrl>().enabled);
        Assert.True(children[1].GetComponent<UbhShotCtrl>().enabled);
        Assert.Equal(10, Shoot(children[1].GetComponent<Enemy_Line>(), 20));
        Assert.Equal(5010, UserInfo.score);
        Assert.Equal(new[] { Item.ITEM_TYPE.PLAN }, Drops());
        children[1].SetActive(true);
        Assert.Equal(10, Shoot(children[1].GetComponent<Enemy_Line>(), 20));
    }

    [Fact]
    public void EnemyLineLaserKillAlwaysDrops()
    {
        Quiet();
        Enemy_Line enemy = Wave("Stress1").GetComponent<WaveManager>().Child[0].GetComponent<Enemy_Line>();
        enemy._TypeItem = BaseEnemy.ITEM.LIFES;
        Run(Frame);
        Assert.Equal(11, Shoot(enemy, 20, "OnTriggerStay2D"));
        Assert.Equal(new[] { Item.ITEM_TYPE.LIFES }, Drops());
    }

    [Fact]
    public void MiniBossPatrolsAndABulletKillHidesItsWaveWithSixCoins()
    {
        Quiet();
        GameObject wave = Wave("Boss_Way1_mini");
        Boss_Mini boss = wave.GetComponent<WaveManager>()._BossMini;
        Run(Frame);
        Assert.Equal(-2f, boss.transform.position.x);
        Run(2.5f);
        Assert.InRange(boss.transform.position.x, -0.1f, 0.3f);
        Assert.Equal(34, Shoot(boss, 40));
        Assert.False(wave.activeSelf);
        Assert.Equal(6, Drops().Count(d => d == Item.ITEM_TYPE.COINT));
        Assert.Equal(5010, UserInfo.score);
    }

    [Fact]
    public void BossHealthGrowsWithLevelAndALaserKillDropsFourCoins()
    {
        UserInfo.level = 5;
        Quiet();
        GameObject wave = Wave("Boss1");
        BossMulti boss = wave.GetComponent<WaveManager>()._BossMulti;
        Run(Frame);
        Assert.Equal(1200f, Get<float>(boss, "Blood"));
        Assert.Equal(4.0f, boss._ubhLinearShot[0]._BetweenDelay, 4);
        boss.setBlood(1195);
        Assert.Equal(1, Shoot(boss, 5, "OnTriggerStay2D"));
        Assert.False(wave.activeSelf);
        Assert.Equal(4, Drops().Length);
    }
}
