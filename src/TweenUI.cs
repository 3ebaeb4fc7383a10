/*
 * Runs DOTween effects on a UI object, chosen by its flags. OnEnable resets scale or position, and
 * Start begins an endless sideways sway when isPingPongMove is set. OnStart grows and lifts an
 * effect text, then recycles it after timeWait. The remaining methods start or stop a pulsing
 * scale or flash the Image's colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TweenUI : MonoBehaviour
{
    public bool isScale;
    public bool isScaleUpdate;
    public bool isMove;
    public bool isPingPongRotate;
    public bool isTweenAlpha;
    public bool isPingPongMove;
    public bool isLeft;

    [Header("EffectTxt")]
    public float timeTweenY;
    public float timeEndTween;

    private void OnEnable()
    {
        if (isScale)
        {
            // Starts from zero so that OnStart grows it to full size.
            transform.localScale = Vector3.zero;
        }
        else if (isPingPongMove)
        {
            transform.localPosition = Vector3.zero;
        }
    }

    public void OnStart(float timeWait)
    {
        if (isScale)
        {
            transform.DOScale(Vector3.one, timeTweenY).SetEase(Ease.Linear);
            // Rises 0.5 world units over the same timeTweenY that the scale uses.
            transform.DOMoveY(transform.position.y + 0.5f, timeTweenY).SetEase(Ease.Linear);
            StartCoroutine(EndTween(timeWait));
        }
    }
    public void OnStartScaleUpdate()
    {
        transform.localScale = Vector3.one;
        // Pulses between 1 and 1.5, 0.5 s each way, with no end; only a DOKill such as the one in
        // OnEndScaleUpdate stops it.
        transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public void OnStartScaleUpdateWatchAds()
    {
        transform.localScale = Vector3.one;
        transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public void OnEndScaleUpdate()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
    }

    public void OnEndScaleUpdateWatchAds()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
    }

    private void Start()
    {
        if (isPingPongMove)
        {
            if (isLeft)
            {
                // Sways to local x -10 or 5 and back, 2 s each way, forever.
                transform.DOLocalMoveX(-10, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            else
            {
                transform.DOLocalMoveX(5, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
        }
    }

    public void OnStartTweenColor()
    {
        transform.GetComponent<Image>().DOKill();
        // 12 half-cycles of 0.1 s last 1.2 s; the DOKill above keeps repeated calls from stacking,
        // and OnComplete forces white at the end.
        transform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.1f).SetLoops(12, LoopType.Yoyo).SetEase(Ease.Linear)
         .OnComplete(OnCompleteTweenColor);
    }

    public void OnCompleteTweenColor()
    {
        transform.GetComponent<Image>().color = Color.white;
    }

    public IEnumerator EndTween(float timeWait)
    {
        yield return new WaitForSeconds(timeWait);
        gameObject.Recycle();
    }
}
