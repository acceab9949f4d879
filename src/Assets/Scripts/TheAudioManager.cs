/*
 * Keeps one audio object across scenes and plays clips on its three sources. Awake keeps the first
 * instance and marks it DontDestroyOnLoad; a later copy destroys its own object. Every Play method
 * sets clip and loop on a source and starts it, so a new clip replaces whatever that source
 * played: music loops, the effects play once, and the long electricity has a source to itself.
 */
using UnityEngine;

public class TheAudioManager : MonoBehaviour
{

    public static TheAudioManager instance;

    public AudioSource music;
    public AudioSource sfx;
    public AudioSource sfxLongElectricity;

    public AudioClip musicMenu;
    public AudioClip musicInGame;
    public AudioClip uiButton;
    public AudioClip counterNumber;
    public AudioClip counterGo;
    public AudioClip electricity;
    public AudioClip longElectricity;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void PlayMusicMenu()
    {
        Play(music, musicMenu, true);
    }

    public void PlayMusicInGame()
    {
        Play(music, musicInGame, true);
    }

    public void PlayUIButton()
    {
        Play(sfx, uiButton, false);
    }

    public void PlayCounterNumber()
    {
        Play(sfx, counterNumber, false);
    }

    public void PlayCounterGo()
    {
        Play(sfx, counterGo, false);
    }

    public void PlayElectricity()
    {
        Play(sfx, electricity, false);
    }

    public void PlayLongElectricity()
    {
        Play(sfxLongElectricity, longElectricity, false);
    }

    private void Play(AudioSource source, AudioClip clip, bool loop)
    {
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }
}
