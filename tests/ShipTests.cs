/*
 * Drives the player's ship, PlayerControll, through the intro, firing, dragging, damage, lives and
 * item pickups. Two tests call Build() and step time themselves to watch the fly-in and the
 * countdown. The rest start from Quiet(), where the ship is shielded with Effect[0] on and has 60
 * health. Touch, Contact and Pickup fire trigger contacts by hand. UserInfo and ManagerGame._state
 * are static, so the asserts read them directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ShipTests : GameTest
{
    [Fact]
    public void ShipFliesInShieldedThenCountsDownToPlaying()
    {
        Build();
        // One frame in, the game is WAITING with the ship near y = -12 under its shield effect.
        Engine.Step(Frame);
        Assert.Equal(ManagerGame.STATE.WAITING, ManagerGame._state);
        Assert.InRange(scene.Player.transform.position.y, -12f, -11.9f);
        Assert.True(scene.Player._Effect[0].activeSelf);
        var shown = new List<string>();
        // Over 280 frames each distinct countdown text is recorded, so the label must show 3, 2
        // and 1 in that order. PLAYING then follows, with the ship near y = -3 and its shield off.
        for (int i = 0; i < 280; i++)
        {
            Engine.Step(Frame);
            if (scene.Waiting.gameObject.activeSelf && !shown.Contains(scene.Waiting.text))
                shown.Add(scene.Waiting.text);
        }
        Assert.Equal(new[] { "3", "2", "1" }, shown);
        Assert.Equal(ManagerGame.STATE.PLAYING, ManagerGame._state);
        Assert.InRange(scene.Player.transform.position.y, -3.3f, -3f);
        Assert.False(scene.Player._Effect[0].activeSelf);
    }

    [Fact]
    public void ShipFiresAfterTenSecondsWithSoundOff()
    {
        Build();
        // Sound is muted first, and the line shot must still be running by 10.1 s.
        scene.Sound.setSound(1);
        Run(10.1f);
        Assert.True(scene.Player._shotLine.activeSelf);
        Assert.True(scene.Player._shotRootLine.GetComponent<UbhShotCtrl>().shooting);
    }

    [Fact]
    public void DragMovesTheShipClampedToTheScreen()
    {
        Quiet();
        // A press at (720, 1280) held for two frames takes the ship to x = 2.3125 and y = 5/6 +
        // 0.8, about 1.633.
        Input.mousePosition = new Vector3(720, 1280, 0);
        Input.SetMouseButton(true);
        Run(2 * Frame);
        Assert.Equal(2.3125f, scene.Player.transform.position.x, 3);
        Assert.Equal(5f / 6 + 0.8f, scene.Player.transform.position.y, 3);
    }

    [Fact]
    public void HelpersLeaveRoomAndTouchesOverUiDoNotMove()
    {
        Quiet();
        // With a helper out and no mouse position set, the ship stops at x = -1.3125 and y = -3.7.
        // That x is one unit smaller in size than the 2.3125 reached without helpers.
        scene.Player._childPlan1.SetActive(true);
        Input.SetMouseButton(true);
        Run(2 * Frame);
        Assert.Equal(-1.3125f, scene.Player.transform.position.x, 3);
        Assert.Equal(-3.7f, scene.Player.transform.position.y, 3);

        // With the pointer marked as over UI, the same press at (720, 1280) leaves x unchanged.
        EventSystem.current.pointerOverGameObject = true;
        Input.mousePosition = new Vector3(720, 1280, 0);
        Run(Frame);
        Assert.Equal(-1.3125f, scene.Player.transform.position.x, 3);
    }

    [Fact]
    public void EnemyBulletLowersHealthAndRaisesDanger()
    {
        Quiet();
        // The shield is switched off so the bullet lands. Health drops from 60 to 50, and the bar
        // shows 50 / 60 * 100, about 83.3. Danger rises into 1 to 2, and the bullet is
        // deactivated, not destroyed.
        scene.Player._Effect[0].SetActive(false);
        Collider2D bullet = Touch(scene.Player, Contact<BulletEnemy>("BulletEnemy"));
        Assert.Equal(50f, scene.Player._Blood);
        Assert.Equal(50f / 60 * 100, scene.Health.Value, 3);
        Assert.InRange(PlayerControll._danger, 1f, 2f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldBlocksDamageButReturnsTheBullet()
    {
        Quiet();
        // With the shield on, health stays 60 and danger stays 0, yet the bullet is still
        // deactivated.
        Collider2D bullet = Touch(scene.Player, Contact<BulletEnemy>("BulletEnemy"));
        Assert.Equal(60f, scene.Player._Blood);
        Assert.Equal(0f, PlayerControll._danger);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void LastHealthSpendsALifeOrEndsTheGame()
    {
        Quiet();
        scene.Player._Effect[0].SetActive(false);
        scene.Player._childPlan1.SetActive(true);
        // At 10 health one bullet costs a life: lives go from 5 to 4 and the state becomes RESET.
        // The ship returns to y = -12 with 60 health and its shield, and the helper is dropped.
        scene.Player._Blood = 10;
        Touch(scene.Player, Contact<BulletEnemy>("BulletEnemy"));
        Assert.Equal(4, UserInfo.lifes);
        Assert.Equal(ManagerGame.STATE.RESET, ManagerGame._state);
        Assert.Equal(-12f, scene.Player.transform.position.y);
        Assert.Equal(60f, scene.Player._Blood);
        Assert.True(scene.Player._Effect[0].activeSelf);
        Assert.False(scene.Player._childPlan1.activeSelf);

        // With no lives left, the same hit ends the game instead.
        UserInfo.lifes = 0;
        scene.Player._Effect[0].SetActive(false);
        scene.Player._Blood = 10;
        Touch(scene.Player, Contact<BulletEnemy>("BulletEnemy"));
        Assert.Equal(ManagerGame.STATE.GAMEOVER, ManagerGame._state);
    }

    [Fact]
    public void TouchingAnEnemyCostsALifeUnlessShielded()
    {
        Quiet();
        // A shielded contact leaves lives at 5 and the enemy intact. Unshielded, a life is lost,
        // the state becomes RESET and the enemy is destroyed.
        Collider2D enemy = Touch(scene.Player, Contact<Enemy>("Enemy"));
        Assert.Equal(5, UserInfo.lifes);
        Assert.True(enemy.gameObject);

        scene.Player._Effect[0].SetActive(false);
        Touch(scene.Player, enemy);
        Assert.Equal(4, UserInfo.lifes);
        Assert.Equal(ManagerGame.STATE.RESET, ManagerGame._state);
        Assert.False(enemy.gameObject);
    }

    [Fact]
    public void CoinPickupScoresAndRaisesDanger()
    {
        Quiet();
        // A coin takes the score to 5010, raises danger into 2 to 5 and is destroyed.
        Collider2D coin = Touch(scene.Player, Pickup(Item.ITEM_TYPE.COINT));
        Assert.Equal(5010, UserInfo.score);
        Assert.InRange(PlayerControll._danger, 2f, 5f);
        Assert.False(coin.gameObject);
    }

    [Fact]
    public void LifeRocketShieldAndMagnetPickups()
    {
        Quiet();
        // A life pickup takes lives from 5 to 6, and a rocket pickup turns on both rocket shots.
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.LIFES));
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.ROCKET));
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.SHIELD));
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.MANGET));
        Assert.Equal(6, UserInfo.lifes);
        Assert.True(scene.Player._shotRocket1.activeSelf && scene.Player._shotRocket2.activeSelf);
        // The magnet effect, Effect[1], ends between 9.9 and 10.1 s. Effect[0], which other tests
        // switch off to drop the shield, is still on at 10.1 s and off by 13.1 s.
        Run(9.9f);
        Assert.True(scene.Player._Effect[1].activeSelf);
        Run(0.2f);
        Assert.False(scene.Player._Effect[1].activeSelf);
        Assert.True(scene.Player._Effect[0].activeSelf);
        Run(3f);
        Assert.False(scene.Player._Effect[0].activeSelf);
    }

    [Fact]
    public void LaserReplacesTheLineAndLineWaysStopAtThree()
    {
        Quiet();
        // The laser pickup turns off the line shot. Each LINE pickup after that adds one way, up
        // to 3, and switches from the laser back to a shooting line.
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.LASER));
        Assert.True(scene.Player._shootLarse.activeSelf);
        Assert.False(scene.Player._shotRootLine.activeSelf);
        var ways = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            Touch(scene.Player, Pickup(Item.ITEM_TYPE.LINE));
            ways.Add(scene.Player._shotLine.GetComponent<UbhNwayShot>()._WayNum);
        }
        Assert.Equal(new[] { 1, 2, 3, 3 }, ways);
        Assert.False(scene.Player._shootLarse.activeSelf);
        Assert.True(scene.Player._shotRootLine.GetComponent<UbhShotCtrl>().shooting);
    }

    [Fact]
    public void PlaneStartsRevivesThenUpgradesTheHelpers()
    {
        Quiet();
        // The first plane pickup launches both helpers shooting, with the fly-in starting at y =
        // -10. The next pickup revives a helper that was switched off. Only after that do pickups
        // raise the way count, reaching 2 after two more.
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.PLAN));
        Assert.True(scene.Helpers[0].gameObject.activeSelf && scene.Helpers[1].gameObject.activeSelf);
        Assert.True(scene.Helpers[0].GetComponent<UbhShotCtrl>().shooting);
        Assert.Equal(-10f, scene.FlyIn.transform.position.y);

        scene.Helpers[1].gameObject.SetActive(false);
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.PLAN));
        Assert.True(scene.Helpers[1].gameObject.activeSelf);

        Touch(scene.Player, Pickup(Item.ITEM_TYPE.PLAN));
        Touch(scene.Player, Pickup(Item.ITEM_TYPE.PLAN));
        Assert.Equal(2, scene.Helpers[0]._ubhNwayShot._WayNum);
        Assert.Equal(2, scene.Helpers[1]._ubhNwayShot._WayNum);
    }
}
