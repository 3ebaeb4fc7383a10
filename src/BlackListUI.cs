using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One row of the boss list: child 0 holds the outfit, bow, defeated mark (child 2) and name.
/// The rows and marks appear one after another, each after its wait.
/// </summary>
public class BlackListUI : MonoBehaviour
{
    public IEnumerator OnStartBlackList(float timeWait)
    {
        transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(timeWait);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).localScale = Vector3.zero;
        transform.GetChild(0).DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
    }

    public IEnumerator SetBossDefeat(float timeWait)
    {
        GameObject defeat = transform.GetChild(0).GetChild(2).gameObject;
        defeat.SetActive(false);
        yield return new WaitForSeconds(timeWait);
        defeat.SetActive(true);
    }

    /// <summary>
    /// The boss just beaten gets its mark stamped in.
    /// </summary>
    public IEnumerator SetEndBossDefeat(float timeWait)
    {
        GameObject defeat = transform.GetChild(0).GetChild(2).gameObject;
        defeat.SetActive(false);
        yield return new WaitForSeconds(timeWait);
        defeat.SetActive(true);
        defeat.transform.localScale = new Vector3(2, 2, 1);
        defeat.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
    }
}
