using UnityEngine;

/// <summary>
/// Background music follows the Sound setting, effects follow the Audio setting. After an end
/// panel isRunBG brings the music back in over a second, counted by curTime.
/// </summary>
public class SoundAndAudioManager : MonoBehaviour
{
    public static SoundAndAudioManager instance;

    public AudioClip clickButton, clickButtonInfoScroll, coinAdd, endGameDraw, endGameLose, endGameWin, openBox, scroll, spin, upgrade;
    public AudioSource otherSource;
    public bool isRunBG;
    public float curTime;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Update()
    {
        if (isRunBG)
        {
            curTime += Time.deltaTime;
            GetComponent<AudioSource>().volume = Mathf.Clamp01(curTime);
            if (curTime >= 1)
            {
                isRunBG = false;
            }
        }
    }

    public void SetSound(AudioSource source)
    {
        source.enabled = GameController.instance.sound == 1;
        if (source.enabled)
        {
            source.loop = true;
            source.Play();
        }
    }

    public void SetAudioOther(AudioClip clip)
    {
        SetAudioOther(clip, otherSource);
    }

    public void SetAudioOther(AudioClip clip, AudioSource source)
    {
        if (GameController.instance.music == 1)
        {
            source.PlayOneShot(clip);
        }
    }
}
