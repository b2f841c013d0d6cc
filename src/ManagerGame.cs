/*
 * Runs the game screen's HUD and menus and holds the static ManagerGame._state that the spawners
 * and enemies read. LateUpdate redraws score, lives and level every frame, reveals the pause
 * button once play starts, and opens the win or loss panel when the state becomes WINNER or
 * GAMEOVER. The button handlers toggle music and sound, pause, share, and move to other scenes
 * through changeScene, which loads by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerGame : UbhMonoBehaviour
{

    public enum STATE
    {
        IDLE,

        WAITING,
        RESET,

        PLAYING,
        PAUSE,
        WINNER,
        GAMEOVER,
    }

    public Text _Score;
    public Text _Lifes;
    public Text _Level;
    public GameObject _Winner;
    public GameObject _Failure;
    public GameObject _Pause;
    public GameObject _Update;
    public GameObject _Waiting;

    public Button _btn_pause;

    /// <summary>
    /// Starts as PLAYING; LevelManager sets it again after its countdown and showPause moves it to
    /// PAUSE.
    /// </summary>
    public static STATE _state = STATE.PLAYING;

    private void Start() {
        _Level.text = "Level:  "+UserInfo.level;
        _btn_pause.gameObject.SetActive(false);
    }
    private void LateUpdate() {
        UtilsGame.ScoreToString(_Score);
        _Lifes.text = " "+UserInfo.lifes;
        _Level.text ="Level: "+UserInfo.level;

        if(ManagerGame._state == ManagerGame.STATE.PLAYING)
        {
            if(_btn_pause.gameObject.activeInHierarchy == false)
            {
                _btn_pause.gameObject.SetActive(true);
            }
        }else if(ManagerGame._state == ManagerGame.STATE.WINNER) {
            showWinner();
        }else if(ManagerGame._state == ManagerGame.STATE.GAMEOVER) {
            showFailure();
        }
    }

    /// <summary>
    /// Whichever of the win and loss panels opens first blocks the other, so the two never show
    /// together; though called every frame, it activates the panel only once.
    /// </summary>
    public void showWinner() {
        if (!_Failure.activeInHierarchy && !_Winner.activeInHierarchy)
            _Winner.SetActive(true);
    }
    public  void showFailure()
    {
        if(!_Failure.activeInHierarchy && !_Winner.activeInHierarchy)
            _Failure.SetActive(true);
    }

    public void showPause()
    {
        ManagerGame._state = ManagerGame.STATE.PAUSE;
        _Pause.SetActive(true);
    }

    /// <summary>
    /// Plays sound 0 as a click first; when isMusic() is 1 it turns music off and shows the given
    /// marker, otherwise it turns music on and hides the marker.
    /// </summary>
    public  void Music(GameObject off)
    {
        if (MusicManager.Instance != null)
        {
            SoundManager.getInstance().PlaySound(0);

            if (MusicManager.Instance.isMusic() == 1)
            {
                MusicManager.Instance.setMusic(0);
                off.SetActive(true);
            }
            else
            {
                MusicManager.Instance.setMusic(1);
                off.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike Music, the given object is hidden when sound turns off and shown when it turns on;
    /// the click plays after sound is set to 0.
    /// </summary>
    public  void Sound(GameObject off)
    {
        if (SoundManager.getInstance().isSound() == 1)
        {
            SoundManager.getInstance().setSound(0);
            SoundManager.getInstance().PlaySound(0);
            off.SetActive(false);
        }
        else
        {
            SoundManager.getInstance().setSound(1);
            off.SetActive(true);
        }
    }

    public  void ShowUpdate()
    {
        // Time.timeScale is global and carries over to the next scene, so the handlers that leave
        // this screen set it back to 1.
        Time.timeScale = 1;
        if (!_Update.activeInHierarchy)
            _Update.SetActive(true);
    }


    public  void RateTo()
    {
        Application.OpenURL("market://details?id=scom.Dorraria.Airspace.main");
    }

    public  void showHome()
    {
        Time.timeScale = 1;
        StartCoroutine(changeScene(0));
    }

    public  void ReplyTo()
    {
        Time.timeScale = 1;
        // Replaying restores five lives before reloading scene 2.
        UserInfo.lifes = 5;
        StartCoroutine(changeScene(2));
    }
    public void shareToFacebook(bool isCoint= false) {
        if (FaceManager.getInstance() != null)
        {
            FaceManager.getInstance().Share(isCoint);
        }
    }
    public  void Video()
    {
    }

    public  void NextTo()
    {
        StartCoroutine(changeScene(1));
    }

    /// <summary>
    /// Shows the waiting overlay, then yields once per frame until the scene at that build index
    /// has loaded.
    /// </summary>
    IEnumerator changeScene(int scene)
    {
        if (_Waiting != null)
            _Waiting.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync(scene);

        while (!async.isDone)
        {
            yield return null;
        }
    }
}
