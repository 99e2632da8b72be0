/*
 * Gameplay scripts reach one shared instance through the static Instance field to play clips on
 * six dedicated AudioSources, while mixer snapshots switch groups of sounds between muted and
 * normal. Each source holds one clip at a time, so the "Gracefully" methods skip a request while
 * their source is busy instead of cutting it off.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource gameFxAudioSource;
    public AudioSource eatAudioSource;
    public AudioSource coinAudioSource;
    public AudioSource ouchAudioSource;
    public AudioSource uiFxAudioSource;
    public AudioSource musicAudioSource;

    public AudioMixer mixer;
    public AudioMixerSnapshot mutedFx;
    public AudioMixerSnapshot mutedGameFx;
    public AudioMixerSnapshot mutedUiFx;
    public AudioMixerSnapshot normal;

    /// <summary>
    /// The first AudioManager to wake becomes Instance; any later one destroys its whole
    /// GameObject, so only the first one's sources and snapshots are ever used.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayCoinCollectSound()
    {
        coinAudioSource.Play();
    }

    public void SetOuchAudioClip(AudioClip clip)
    {
        ouchAudioSource.clip = clip;
    }
    /// <summary>
    /// While the previous ouch is still playing, the request is dropped rather than queued, so
    /// rapid hits produce a single sound.
    /// </summary>
    public void PlayOuchSoundGracefully()
    {
        if (ouchAudioSource.isPlaying == false)
        {
            ouchAudioSource.Play();
        }
    }

    public void SetEatAudioClip(AudioClip clip)
    {
        eatAudioSource.clip = clip;
    }
    public void PlayEatSoundGracefully()
    {
        if (eatAudioSource.isPlaying == false)
        {
            eatAudioSource.Play();
        }
    }

    /// <summary>
    /// Assigning a clip and calling Play cuts off whatever the source was playing and starts the
    /// new clip from the beginning.
    /// </summary>
    public void PlayGameFx(AudioClip clip)
    {
        gameFxAudioSource.clip = clip;
        gameFxAudioSource.Play();
    }
    public void PlayGameFxGracefully(AudioClip clip)
    {
        if (gameFxAudioSource.isPlaying == false)
        {
            gameFxAudioSource.clip = clip;
            gameFxAudioSource.Play();
        }
    }
    public void PlayUiFx(AudioClip clip)
    {
        uiFxAudioSource.clip = clip;
        uiFxAudioSource.Play();
    }
    public void PlayUiFxGracefully(AudioClip clip)
    {
        if (uiFxAudioSource.isPlaying == false)
        {
            uiFxAudioSource.clip = clip;
            uiFxAudioSource.Play();
        }
    }
    
    public void PlayMusic(AudioClip clip)
    {
        musicAudioSource.Stop();
        musicAudioSource.clip = clip;
        musicAudioSource.Play();
    }
    /// <summary>
    /// A transition time of zero switches the mixer to the snapshot at once; NormalizeVolumes
    /// undoes any of the mutes the same way.
    /// </summary>
    public void MuteFx()
    {
        mutedFx.TransitionTo(0.0f);
    }

    public void MuteUiFx()
    {
        mutedUiFx.TransitionTo(0.0f);
    }

    public void MuteGameFx()
    {
        mutedGameFx.TransitionTo(0.0f);
    }

    public void NormalizeVolumes()
    {
        normal.TransitionTo(0.0f);
    }
}
