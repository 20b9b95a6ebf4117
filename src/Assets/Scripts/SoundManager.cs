/*
 * Plays music on a looping AudioSource and one-shot sounds on a second, both added in Awake, with
 * the volumes read from PlayerPrefs once. Clips are loaded by name from Resources/Sounds on each
 * call. Starting a new track stops any running fade, so the fade can't overwrite the new track's
 * volume.
 */
using System.Collections;
using UnityEngine;

// Plays the music and the sounds of all scenes.
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    /// <summary>
    /// Read when a sound plays or a track starts; changing musicVolume doesn't alter a track that
    /// is already playing.
    /// </summary>
    public float soundVolume;
    public float musicVolume;

    private AudioSource musicSource;
    private AudioSource soundSource;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);

        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMenuTheme()
    {
        PlayMusic("menu_theme");
    }

    public void PlayBattleTheme()
    {
        PlayMusic(MainManager.Instance.GetEliteLevel() > 0 ? "elite_theme" : "battle_theme");
    }

    public void PlayVictoryTheme()
    {
        PlayMusic("victory_theme");
    }

    private void PlayMusic(string name)
    {
        StopAllCoroutines();
        musicSource.clip = Resources.Load<AudioClip>("Sounds/" + name);
        musicSource.volume = musicVolume;
        musicSource.Play();
    }

    public void PlaySound(string name, bool randomPitch)
    {
        // The pitch belongs to the shared source, so it is set back to 1 when randomPitch is
        // false; a random pitch varies by up to a tenth.
        soundSource.pitch = randomPitch ? Random.Range(0.9f, 1.1f) : 1f;
        soundSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name), soundVolume);
    }

    // Fades the music to the target volume.
    public void FadeAudio(float duration, float targetVolume)
    {
        StartCoroutine(Fade(duration, targetVolume));
    }

    private IEnumerator Fade(float duration, float targetVolume)
    {
        // The fade starts from the current volume, so it works from any point of an earlier fade.
        float startVolume = musicSource.volume;
        float time = 0;
        while (time < duration)
        {
            time += Time.deltaTime;
            musicSource.volume = Mathf.Lerp(startVolume, targetVolume, time / duration);
            yield return null;
        }
    }
}
