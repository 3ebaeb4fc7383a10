/*
 * Boot scene: sets the frame rate and caps the resolution, seeds saved settings on the first
 * launch, then loads scene 1 in the background while loadingImg fills with the load progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    public Image loadingImg;

    void Awake()
    {
        Application.targetFrameRate = 60;

        // The test uses the display's native width but the scaling uses the current window: a
        // 2400x1080 window has ratio 2.22 and is set to 1600x720 full screen, keeping its aspect.
        if (Screen.currentResolution.width > 1280)
        {
            var ratio = (float)Screen.width / Screen.height;
            Screen.SetResolution(Mathf.RoundToInt(720 * ratio), 720, true);
        }

        // GetInt returns 0 for a missing key, so this block runs on the first launch, and again
        // whenever IsFirstPlay is cleared, overwriting progress keys with these defaults.
        if (PlayerPrefs.GetInt("IsFirstPlay") == 0)
        {
            List<int> list = new List<int>();
            list.Add(0);
            PlayerPrefsX.SetIntArray("BowUnlocked", list.ToArray());
            PlayerPrefs.SetInt("IsFirstPlay", 1);
            PlayerPrefs.SetInt("Day", 0);
            PlayerPrefs.SetString("LastOpenDay", System.DateTime.Now.Date.ToString());
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Audio", 1);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("BestScore", 0);
            // Gold is saved through ObscuredPrefs rather than PlayerPrefs, so it has to be read
            // back the same way.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Gold", 0);
            PlayerPrefs.SetInt("IsVipAccess", 0);

            // Russian maps to 1, German to 2, and every other system language to 0.
            if (Application.systemLanguage == SystemLanguage.Russian)
                PlayerPrefs.SetInt("Language", 1);
            else if (Application.systemLanguage == SystemLanguage.German)
                PlayerPrefs.SetInt("Language", 2);
            else PlayerPrefs.SetInt("Language", 0);

            PlayerPrefs.SetInt("MaxLevel", 20);
            PlayerPrefs.SetInt("Heal", 1);
            PlayerPrefs.SetInt("Shield", 1);
            PlayerPrefs.SetInt("TimeOfGift", 5);
            PlayerPrefs.SetInt("TrippleArrow", 0);
            PlayerPrefs.SetInt("FireArrow", 0);
            PlayerPrefs.SetInt("IceArrow", 0);
            PlayerPrefs.SetInt("BombArrow", 0);
            PlayerPrefs.SetInt("CurBow", 0);
            PlayerPrefs.SetInt("CurOutfit", -1);
        }
    }

    void Start()
    {
        LoadLevel(1);
    }

    public void LoadLevel(int scene)
    {
        StartCoroutine(LoadAsyncGame(scene));
    }

    IEnumerator LoadAsyncGame(int scene)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene);
        // With activation held off, Unity stops progress at 0.9 and keeps isDone false, so the
        // loop waits until activation is allowed.
        operation.allowSceneActivation = false;
        // Wait until the asynchronous scene fully loads
        while (!operation.isDone)
        {
            var progress = operation.progress;
            loadingImg.fillAmount = progress;
            // At 0.9 the bar jumps to full and activation is released; isDone turns true once the
            // new scene activates, which ends the loop.
            if (progress == 0.9f)
            {
                loadingImg.fillAmount = 1f;
                operation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
