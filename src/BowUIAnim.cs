using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides the selected bow of the bow store in from the left.
/// </summary>
public class BowUIAnim : MonoBehaviour
{
    public float distance = 300;
    public float time = 0.3f;
    private Vector2 startPos;

    void Awake()
    {
        startPos = GetComponent<RectTransform>().anchoredPosition;
    }

    public void OnStartMove()
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.DOKill();
        rect.anchoredPosition = startPos - new Vector2(distance, 0);
        rect.DOAnchorPos(startPos, time).SetEase(Ease.OutBack);
    }
}
