using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource audioSource;
    public List<AudioClip> clips = new List<AudioClip>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Plays the clip at this index of clips once, over whatever else the source is playing.
    /// </summary>
    public void PlaySound(int index)
    {
        audioSource.PlayOneShot(clips[index]);
    }
}
