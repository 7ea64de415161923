/*
 * Plays sound effects through a pool of AudioSources, reached through the static Instance set in
 * Awake. PlaySoundEffect maps a Sounds value to its clip. Play reuses the first idle source; when
 * all are busy it adds a new AudioSource to this object and to the pool, so the pool grows to the
 * largest number of overlapping sounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {
    public static SoundController Instance;

    public List<AudioSource> Sources;
    public AudioSource Backgound;
    public AudioClip Danplayer;
    public AudioClip Danenemy;
    public AudioClip enemydie;
    public AudioClip Ready;
    public AudioClip star;
    public AudioClip button;
    public AudioClip ulti;
    public AudioClip eat;
    public AudioClip playerdie;
  

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySoundEffect(Sounds sound)
    {
        switch (sound)
        {
            case Sounds.Danplayer:
                Play(Danplayer);
                break;
            case Sounds.Danenemy:
                Play(Danenemy);
                break;
            case Sounds.enemydie:
                Play(enemydie);
                break;
            case Sounds.playerdie:
                Play(playerdie);
                break;
            case Sounds.star:
                Play(star);
                break;
            case Sounds.Ready:
                Play(Ready);
                break;
            case Sounds.button:
                Play(button);
                break;
            case Sounds.ulti:
                Play(ulti);
                break;
            case Sounds.eat:
                    Play(eat);
                break;
            default:
                break;
        }
    }

    void Play(AudioClip clip)
    {
        foreach (var item in Sources)
        {
            if (item.isPlaying)
            {
                continue;
            }
            item.clip = clip;
            item.Play();
            // Danplayer plays at 0.3 volume and every other clip at full volume. The volume is set
            // on every play because the source may last have played a different clip.
            if (clip == Danplayer)
            {
                item.volume = 0.3f;
            }
            else
            {
                item.volume = 1;
            }
            return;
        }
        AudioSource audioSourceWeNeed = gameObject.AddComponent<AudioSource>();
        audioSourceWeNeed.clip = clip;
        audioSourceWeNeed.Play();
        Sources.Add(audioSourceWeNeed);
        if (clip == Danplayer)
        {
            audioSourceWeNeed.volume = 0.3f;
        }
        else
        {
            audioSourceWeNeed.volume = 1;
        }
    }


}

/// <summary>
/// Each value selects the clip field of the same name in PlaySoundEffect.
/// </summary>
public enum Sounds
{
    Danplayer,
    Danenemy,
    enemydie,
    playerdie,
    star,
    Ready,
    button,
    ulti,
    eat
}
