/*
 * Covers the pieces that make up a level: pooled waves and their WaveDie exit rules, the
 * back-and-forth PathDefinition, helper planes, the fly-in, the laser, scrolling backgrounds,
 * shields and bullet boxes, ads, singletons and the object pool. Most tests start from Quiet() and
 * use the GameTest helpers Wave, Touch, Contact and Pickup to spawn objects and fire trigger
 * contacts by hand. For Ship1 the pool hands out six copies and then null, while GetObjectForType
 * with false still makes a fresh clone.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void PooledWaveResetsItsChildrenAndGoesBackAtTheBottom()
    {
        Quiet();
        GameObject wave = Wave("Wave1");
        GameObject[] children = wave.GetComponent<WaveManager>().Child;
        Run(1);
        // A child is switched off before pooling. Handing the wave out again must reactivate it
        // and put it back at its start position (-1.5, 6).
        children[0].SetActive(false);
        scene.Pool.PoolObject(wave);
        GameObject again = null;
        // One Wave1 is out, so five are waiting. The pooled one goes behind them and comes back on
        // the sixth call, which is why only the last result is compared.
        for (int i = 0; i < 6; i++)
            again = Wave("Wave1");
        Assert.Same(wave, again);
        Assert.True(children[0].activeSelf);
        Assert.Equal(new Vector3(-1.5f, 6, 0), children[0].transform.position);

        // Counted from the wave being handed out again, it is still active at 12.9 s. By 13.1 s it
        // is inactive and parented back under the pool.
        Run(12.9f);
        Assert.True(wave.activeSelf);
        Run(0.2f);
        Assert.False(wave.activeSelf);
        Assert.Same(scene.Pool.transform, wave.transform.parent);
    }

    [Theory]
    [InlineData(WaveDie.TYPER_END.LEFT, -5, 0, false)]
    [InlineData(WaveDie.TYPER_END.RIGHT, 6, 0, false)]
    [InlineData(WaveDie.TYPER_END.PATH, 0, 0, false)]
    [InlineData(WaveDie.TYPER_END.PATH, 0, 2, true)]
    [InlineData(WaveDie.TYPER_END.IDLE, -9, -9, true)]
    public void WaveDieEdgesAndFinish(WaveDie.TYPER_END typer, float x, float y, bool stays)
    {
        Quiet();
        GameObject wave = Wave("Wave2");
        GameObject tail = wave.GetComponent<WaveManager>().Child[3];
        tail.GetComponent<UnitySteer2D.Behaviors.AutonomousVehicle2D>().enabled = false;
        PlayScene.Set(tail.GetComponent<WaveDie>(), "_Typer", typer);
        // The finish marker is created through PlayScene.Child with 0, 0. PATH ends the wave at
        // (0, 0) but not at (0, 2).
        PlayScene.Set(tail.GetComponent<WaveDie>(), "_Finsh", PlayScene.Child(scene.Root, "Finish", 0, 0));
        tail.transform.localPosition = new Vector3(x, y, 0);
        Run(Frame);
        Assert.Equal(stays, wave.activeSelf);
    }

    [Fact]
    public void PathGoesBackAndForthAndDrawsItsLines()
    {
        var path = new GameObject("Path").AddComponent<PathDefinition>();
        // With no points the enumerator ends at once. With three points it walks 0, 1, 2 and then
        // 1, 0, 1, turning back at each end instead of wrapping.
        IEnumerator<Transform> none = path.GetPathEnumerator();
        Assert.False(none.MoveNext());
        path._point = new[] { new GameObject("0").transform, new GameObject("1").transform, new GameObject("2").transform };
        var order = new List<string>();
        IEnumerator<Transform> points = path.GetPathEnumerator();
        for (int i = 0; i < 6 && points.MoveNext(); i++)
            order.Add(points.Current.name);
        Assert.Equal(new[] { "0", "1", "2", "1", "0", "1" }, order);
        // Three points give two gizmo lines, one per neighbouring pair.
        path.OnDrawGizmos();
        Assert.Equal(2, Gizmos.lines.Count);
        // With a single point the enumerator keeps yielding that point instead of ending.
        path._point = new[] { path._point[0] };
        points = path.GetPathEnumerator();
        for (int i = 0; i < 3; i++)
            Assert.True(points.MoveNext() && points.Current == path._point[0]);
    }

    [Fact]
    public void HelperLosesHealthToBulletsAndFalls()
    {
        Quiet();
        ChildPlan helper = scene.Helpers[0];
        helper.gameObject.SetActive(true);
        Run(Frame);
        Collider2D bullet = Contact<BulletEnemy>("BulletEnemy");
        // Five enemy bullets leave the helper alive with its animator Status at 1. The sixth
        // bullet takes it out of play.
        for (int i = 0; i < 5; i++)
            Touch(helper, bullet);
        Assert.True(helper.gameObject.activeSelf);
        Assert.Equal(1, helper._Animator.GetInteger("Status"));
        Touch(helper, bullet);
        Assert.False(helper.gameObject.activeSelf);
    }

    [Fact]
    public void HelperPlanePickupUpgradesBothUpToThreeAndHandsOtherItemsOn()
    {
        Quiet();
        // Plane pickups on one helper raise the way count of both helpers, and four pickups stop
        // at 3.
        for (int i = 0; i < 4; i++)
            Touch(scene.Helpers[0], Pickup(Item.ITEM_TYPE.PLAN));
        Assert.Equal(3, scene.Helpers[0]._ubhNwayShot._WayNum);
        Assert.Equal(3, scene.Helpers[1]._ubhNwayShot._WayNum);
        // Items other than planes are passed on. A coin touched by a helper scores the same 5010
        // as the ship test, and the coin is destroyed.
        Collider2D coin = Touch(scene.Helpers[1], Pickup(Item.ITEM_TYPE.COINT));
        Assert.Equal(5010, UserInfo.score);
        Assert.False(coin.gameObject);
    }

    [Fact]
    public void FlyInRisesToTheShipThenFollowsItAndHidesItsEffects()
    {
        Quiet();
        scene.Player.transform.position = new Vector3(0, -3, 0);
        // The fly-in takes its x from the argument and starts at y = -10, below the ship at y =
        // -3. Half a second in, it is between -8 and -7. By 2.5 s it sits on the ship with its
        // first effect on.
        scene.FlyIn.startChildPlayer(new Vector3(1, 0, 0));
        Assert.Equal(new Vector3(1, -10, 0), scene.FlyIn.transform.position);
        Run(0.5f);
        Assert.InRange(scene.FlyIn.transform.position.y, -8f, -7f);
        Run(2);
        Assert.Equal(scene.Player.transform.position, scene.FlyIn.transform.position);
        Assert.True(scene.FlyIn._Effect[0].activeSelf);
        // After the ship moves, the fly-in follows it there, and two seconds later its effect is
        // off.
        scene.Player.transform.position = new Vector3(2, -3, 0);
        Run(2);
        Assert.Equal(scene.Player.transform.position, scene.FlyIn.transform.position);
        Assert.False(scene.FlyIn._Effect[0].activeSelf);
    }

    [Fact]
    public void LaserStretchesToTheFirstEnemyOrGrows()
    {
        Quiet();
        scene.Player._shootLarse.SetActive(true);
        Run(Frame);
        // With nothing to hit, the middle sprite grows to 1 + Frame after one frame and the end
        // sits halfway along it.
        Assert.Equal(1 + Frame, scene.Laser._midle.transform.localScale.y, 4);
        Assert.Equal((1 + Frame) / 2, scene.Laser._end.transform.localPosition.y, 4);

        Wave("Wave1");
        Run(Frame);
        // With Wave1 in play, the beam length is 5.5 - (-11.95 + 0.5) = 16.95. The end sits at
        // half of that, 8.475, and the default upgrade deals 12 damage.
        Assert.Equal(5.5f - (-11.95f + 0.5f), scene.Laser._midle.transform.localScale.y, 3);
        Assert.Equal(8.475f, scene.Laser._end.transform.localPosition.y, 3);
        Assert.Equal(12f, scene.Laser.GetComponent<DamageLaser>()._damager);
    }

    [Fact]
    public void LaserSpritesAndDamageFollowTheUpgrade()
    {
        // update_laser is set before Quiet(). At level 2 the laser shows Sprite1 and deals 14. A
        // copy instantiated after raising it to 3 shows Sprite2 on its end.
        UserInfo.update_laser = 2;
        Quiet();
        scene.Player._shootLarse.SetActive(true);
        Run(Frame);
        Assert.Equal("Sprite1", scene.Laser._midle.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(14f, scene.Laser.GetComponent<DamageLaser>()._damager);

        UserInfo.update_laser = 3;
        GameObject second = Object.Instantiate(scene.Player._shootLarse);
        Run(Frame);
        Assert.Equal("Sprite2", second.GetComponent<LaserNewScript>()._end.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void BackgroundsScrollDownAndThePlayerTriggerMovesThemBack()
    {
        Quiet();
        Run(1);
        // After one second both backgrounds have moved down by Frame from -1 and 18.5, which are
        // 19.5 apart.
        Assert.Equal(-1f - Frame, scene.Backgrounds[0].transform.position.y, 3);
        Assert.Equal(18.5f - Frame, scene.Backgrounds[1].transform.position.y, 3);
        // The player trigger on the lower background lifts each background by 19.5: -1 becomes
        // 18.5 and 18.5 becomes 38, so the gap is kept.
        Touch(scene.Backgrounds[0], Contact<Shield>("Player"));
        Assert.Equal(18.5f - Frame, scene.Backgrounds[0].transform.position.y, 3);
        Assert.Equal(38f - Frame, scene.Backgrounds[1].transform.position.y, 3);
    }

    [Fact]
    public void ShieldDestroysBulletsBoxReturnsThemAndShotsRestartWhenEnabled()
    {
        Quiet();
        // The ship's shield destroys an enemy bullet outright. The box only deactivates a player
        // bullet, and the object stays alive.
        Collider2D enemyBullet = Touch(scene.Player._Effect[0].GetComponent<Shield>(), Contact<BulletEnemy>("BulletEnemy"));
        Assert.False(enemyBullet.gameObject);
        BoxCheck box = Object.FindObjectOfType<BoxCheck>();
        Collider2D bullet = Touch(box, Contact<BulletPlayer>("BulletPlayer"));
        Assert.False(bullet.gameObject.activeSelf);
        Assert.True(bullet.gameObject);

        GameObject wave = Wave("Boss_Way2_mini");
        UbhShotCtrl shot = wave.GetComponent<WaveManager>()._BossMini.GetComponent<UbhShotCtrl>();
        Assert.True(shot.shooting);
        // Stopping the boss shot and then toggling the wave off and on shows that enabling the
        // wave restarts shooting.
        shot.StopShotRoutine();
        wave.SetActive(false);
        wave.SetActive(true);
        Assert.True(shot.shooting);
    }

    [Fact]
    public void AdsOpenAStorePageOnlyForKnownIds()
    {
        var ads = new GameObject("Ads").AddComponent<AdsGame>();
        // Id 3 opens nothing, while id 1 opens a store page.
        ads.ClickDownload(3);
        Assert.Null(Application.openedURL);
        ads.ClickDownload(1);
        Assert.Equal("market://details?id=com.pelvolix.soku.main", Application.openedURL);
    }

    [Fact]
    public void FirstSingletonWinsAndThePoolHandsOutAndTakesBack()
    {
        Quiet();
        // A second MusicManager is gone right after being added, and MusicManager.Instance still
        // refers to the first one.
        var second = PlayScene.Child(scene.Root, "Music2", 0, 0).AddComponent<MusicManager>();
        Assert.False(second);
        Assert.Same(scene.Music, MusicManager.Instance);

        // The object handed out keeps its pool name and is active. Pooling it deactivates it, and
        // an unknown type gives null.
        GameObject effect = scene.Pool.GetObjectForType("EffectBullet", true);
        Assert.True(effect.activeInHierarchy);
        Assert.Equal("EffectBullet", effect.name);
        scene.Pool.PoolObject(effect);
        Assert.False(effect.activeInHierarchy);
        Assert.Null(scene.Pool.GetObjectForType("Nothing", false));
    }

    [Fact]
    public void EmptyPoolGivesNullOrANewCloneNamedAsItsPrefab()
    {
        Quiet();
        // Six Ship1 are handed out and the seventh Wave call gets null. GetObjectForType with
        // false still returns an active clone named Ship1.
        for (int i = 0; i < 6; i++)
            Assert.NotNull(Wave("Ship1"));
        Assert.Null(Wave("Ship1"));
        GameObject extra = scene.Pool.GetObjectForType("Ship1", false);
        Assert.Equal("Ship1", extra.name);
        Assert.True(extra.activeInHierarchy);
    }
}
