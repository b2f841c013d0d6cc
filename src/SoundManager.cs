using UnityEngine;

/// <summary>
/// Plays the game's sound effects; isSound() 0 means sound is on.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager>
{
    public AudioClip[] _AudioClips;

    private AudioSource _AudioSource;
    private int _sound = 0;

    public static SoundManager getInstance()
    {
        return Instance;
    }

    protected override void Awake()
    {
        base.Awake();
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
