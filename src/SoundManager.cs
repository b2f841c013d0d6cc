using UnityEngine;

/// <summary>
/// Plays the game's sound effects; isSound() 0 means sound is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip[] _AudioClips;

    private static SoundManager _instance;
    private AudioSource _AudioSource;
    private int _sound = 0;

    public static SoundManager getInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        _AudioSource = GetComponent<AudioSource>();
    }

    public int isSound()
    {
        return _sound;
    }

    public void setSound(int sound)
    {
        _sound = sound;
    }

    /// <summary>
    /// Plays the clip at that index, only while sound is on.
    /// </summary>
    public void PlaySound(int index)
    {
        if (_sound == 0)
        {
            _AudioSource.PlayOneShot(_AudioClips[index]);
        }
    }
}
