using UnityEngine;

/// <summary>
/// The background music; isMusic() 1 means music is on.
/// </summary>
public class MusicManager : SingletonBehaviour<MusicManager>
{
    private int _music = 1;

    public int isMusic()
    {
        return _music;
    }

    public void setMusic(int music)
    {
        _music = music;
        AudioSource _AudioSource = GetComponent<AudioSource>();
        if (_music == 1)
        {
            _AudioSource.Play();
        }
        else
        {
            _AudioSource.Stop();
        }
    }
}
