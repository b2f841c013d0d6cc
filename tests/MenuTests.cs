/*
 * Exercises the in-game menu through ManagerGame and the audio managers. It covers HUD text and
 * pausing, the end panels, the music and sound toggles, the menu buttons and clip playback. Each
 * test starts from Quiet(), moves time forward with Run, and then reads fields on scene.Manager,
 * scene.Music and scene.Sound. UserInfo and ManagerGame._state are static, so tests set and read
 * them directly instead of reaching them through play.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void HudShowsScoreLivesLevelAndPauses()
    {
        // The level is set before Quiet() and the score after it, and the HUD is expected to show
        // both. Lives read " 5", with a leading space.
        UserInfo.level = 3;
        Quiet();
        UserInfo.score = 5120;
        Run(Frame);
        Assert.Equal("5120", scene.Manager._Score.text);
        Assert.Equal(" 5", scene.Manager._Lifes.text);
        Assert.Equal("Level: 3", scene.Manager._Level.text);
        Assert.True(scene.Manager._btn_pause.gameObject.activeSelf);

        scene.Manager.showPause();
        Assert.Equal(ManagerGame.STATE.PAUSE, ManagerGame._state);
        Assert.True(scene.Manager._Pause.activeSelf);
        Vector3 ship = scene.Player.transform.position;
        // While paused, holding the mouse for a second must leave the ship exactly where it was.
        Input.SetMouseButton(true);
        Run(1);
        Assert.Equal(ship, scene.Player.transform.position);
    }

    [Fact]
    public void OnlyOneEndPanelIsShown()
    {
        Quiet();
        ManagerGame._state = ManagerGame.STATE.GAMEOVER;
        Run(Frame);
        // GAMEOVER is reached first. Switching to WINNER a frame later must not bring up the
        // winner panel, and the failure panel stays.
        ManagerGame._state = ManagerGame.STATE.WINNER;
        Run(Frame);
        Assert.True(scene.Manager._Failure.activeSelf);
        Assert.False(scene.Manager._Winner.activeSelf);
    }

    [Fact]
    public void MusicAndSoundToggles()
    {
        Quiet();
        var off = new GameObject("off");
        // The off marker is shown while audio is muted. For music, isMusic() reads 0 while muted
        // and 1 while playing. For sound the values are reversed: isSound() reads 1 while muted
        // and 0 while on.
        scene.Manager.Music(off);
        Assert.Equal(0, scene.Music.isMusic());
        Assert.True(off.activeSelf);
        Assert.False(scene.Music.GetComponent<AudioSource>().isPlaying);
        scene.Manager.Music(off);
        Assert.Equal(1, scene.Music.isMusic());
        Assert.False(off.activeSelf);
        Assert.True(scene.Music.GetComponent<AudioSource>().isPlaying);

        scene.Manager.Sound(off);
        Assert.Equal(1, scene.Sound.isSound());
        Assert.True(off.activeSelf);
        scene.Manager.Sound(off);
        Assert.Equal(0, scene.Sound.isSound());
        Assert.False(off.activeSelf);
    }

    [Fact]
    public void MenuButtonsRateUpgradeShareAndChangeScenes()
    {
        Quiet();
        UserInfo.lifes = 0;
        // Time is frozen first so the test can see ShowUpdate set the scale back to 1.
        Time.timeScale = 0;
        scene.Manager.ShowUpdate();
        Assert.True(scene.Manager._Update.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        scene.Manager.RateTo();
        Assert.Equal("market://details?id=scom.Dorraria.Airspace.main", Application.openedURL);
        scene.Manager.shareToFacebook(true);
        Assert.Equal(1, scene.Face.shares);

        // With no lives left, ReplyTo refills them to 5, loads scene index 2 and shows the waiting
        // panel.
        scene.Manager.ReplyTo();
        Assert.Equal(5, UserInfo.lifes);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(scene.Manager._Waiting.activeSelf);
        scene.Manager.NextTo();
        Assert.Equal(1, Application.loadedLevel);
        scene.Manager.showHome();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ClipsPlayOnlyWhileSoundIsOn()
    {
        Quiet();
        AudioSource source = scene.Sound.GetComponent<AudioSource>();
        scene.Sound.PlaySound(3);
        Assert.Equal("AudioClip3", source.lastOneShot.name);
        // setSound(1) mutes, which matches isSound() reading 1 while muted. Clip 4 is never
        // played, so the last one-shot is still clip 3.
        scene.Sound.setSound(1);
        scene.Sound.PlaySound(4);
        Assert.Equal("AudioClip3", source.lastOneShot.name);
        Assert.Same(scene.Sound, SoundManager.getInstance());
    }
}
