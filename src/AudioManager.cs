/*
 * Central sound player: one scene component holds the clips and sources. It starts background
 * music on load when the saved music setting allows. It plays effects either on a given source or
 * on a throwaway object made for a single clip. Both play paths go through PlaySound, which checks
 * the saved volume setting and ducks the music first.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// Holds the first AudioManager to wake; later ones leave it unchanged.
    /// </summary>
    public static AudioManager Instance = null;

    public bool isloopable;
    [Header("Sound Effects")]
    public AudioClip deathsound;
    [Header("Sound Effects")]
    public AudioClip RunSound;
    public AudioClip flyupsound;
    public AudioClip flydownsound;
    public AudioClip powergetsound;
    public AudioClip hitsound;
    public AudioClip stumblesound;
    public AudioClip SeaSlabSound;
    public AudioClip ButtonSound;
    public AudioClip MenuButtonSound;   
    public AudioClip PrizeSound;
    public AudioClip WheelSound;
    public AudioClip JumpSound;
    public AudioClip SwipeSound;
    public AudioClip DownSwipeSound;
    public AudioClip burgersound;
    public AudioClip samosasound;
    public AudioClip lifeSound;
    public AudioClip BullSound1;
    public AudioClip BullAcquire;
    public AudioClip BullRemoved;
    public AudioClip SardaarLaughSound1;
    public AudioClip SardaarLaughSound2;
    public AudioClip SardaarLaughSound3;

    public float[] array;

    public AudioSource bgmusic;
    public AudioSource brickSound;
    public AudioSource FlySound;
    public AudioSource VehiclePassSound;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // GetInt returns the default 1 when the key was never saved, so music plays on first
        // launch.
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            bgmusic.Play();
        }
    }

    public void PlaySound(AudioSource audio, float pitch = 1)
    {
        if (audio == null)
        {
            return;
        }
        if (PlayerPrefs.GetInt("volume", 1) == 1)
        {
            // Any played effect drops the music to 0.3 volume, even if it was already there.
            bgmusic.volume = 0.3f;
            if (audio.isPlaying)
            {
                audio.Stop();
            }
      
            // Pitch is applied on every call, so a source keeps the last pitch it was given.
            audio.pitch = pitch;
            audio.Play();
        }
    }


    public void playAudio(AudioClip clip, float pitch = 1)
    {
        GameObject audioObject = new GameObject("AudioObject");
        AudioSource source = audioObject.AddComponent<AudioSource>();
        source.clip = clip;
        PlaySound(source, pitch);
        // The temporary object is removed after the clip's length in seconds, even when the volume
        // setting kept it silent.
        Destroy(audioObject, clip.length);
    }


}
