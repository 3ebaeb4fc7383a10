/*
 * Drives a paged horizontal list of bows or outfits, chosen by isOutfit, with six items per page,
 * an unlock price per page and a random-unlock spin. Pointer events and OnValueScrollChanged
 * record where a press or drag began. Update then tells a tap from a drag by a 20-pixel distance,
 * opens an item or its info through UIManager, and on a drag calls AutoScroll to snap to a page.
 * Paying in PressedUnlockBowBtn disables the scroll, and after UnlockBow's 0.3 s wait Update steps
 * a highlight across listAccessoryLockeds until EndRandomUnlock grants the item it stopped on.
 * SetValueContentScroll rebuilds that list for the current page and is skipped while a spin runs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SuperScrollUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Pointer x when a drag's first scroll change arrived; AutoScroll compares the release x
    /// against it to tell a leftward drag from a rightward one.
    /// </summary>
    [SerializeField] private float startPosXScroll;
    /// <summary>
    /// Width of one page in content units; the content's anchored x divided by it gives the page
    /// index, and the remainder gives the offset into that page.
    /// </summary>
    [SerializeField] private int sizeX;
    [SerializeField] private Vector2 sizeBox;
    /// <summary>
    /// Screen position of the last pointer down; a release within 20 pixels of it counts as a tap.
    /// </summary>
    private Vector3 mousePos;
    /// <summary>
    /// Set by OnValueScrollChanged during a drag and cleared on the next mouse down or in OnEnable;
    /// a release snaps the pages only while it is set.
    /// </summary>
    private bool isClick;

    [SerializeField] private GameObject infoObj;
    /// <summary>
    /// Set when the press landed on an Info-tagged object, so the next tap opens the info panel
    /// instead of the item.
    /// </summary>
    private bool isInfoObjActive;

    [SerializeField] private bool isOutfit;
    /// <summary>
    /// Whether the last press hit an item or an Info object; a release counts as a button tap only
    /// when this is set.
    /// </summary>
    private bool isClickBtn;

    [SerializeField] private RectTransform contentScroll;
    [SerializeField] private Color notContent;
    [SerializeField] private Color isContent;
    /// <summary>
    /// Index of the page shown; it selects the price in valueAccessory, the indicator in
    /// scrollHorizontal and the item ID range in SetValueContentScroll.
    /// </summary>
    private int curContent;
    [SerializeField] private Image[] scrollHorizontal;
    private RectTransform curUiClicked;
    /// <summary>
    /// Item opened by the last tap; OnPointerDown and OnPointerUp rescale it when an Info object is
    /// pressed, so an earlier item tap must have set it.
    /// </summary>
    private RectTransform curUIOfInfo;

    public ScrollRect scroll;
    /// <summary>
    /// Unlock price per page, indexed by curContent; a price of zero hides the unlock button.
    /// </summary>
    [SerializeField] public int[] valueAccessory;
    [SerializeField] private GameObject unlock;
    [SerializeField] private Text valueUnlock;
    public GameObject randomSpin;
    /// <summary>
    /// Items on the current page; the spin walks over them and grants one of them.
    /// </summary>
    [SerializeField] private List<GameObject> listAccessoryLockeds = new List<GameObject>();
    private float curTime;
    private bool isRandomAccessory;
    /// <summary>
    /// Step count at which the spin stops; the granted item sits at rdAccessory modulo the list
    /// count.
    /// </summary>
    private int rdAccessory;
    private int curAccessory;

    private void OnEnable()
    {
        // Press and drag state is reset each time the panel is shown, so a release from before it
        // was hidden neither snaps nor taps.
        isClick = false;
        isClickBtn = false;
        curTime = 0;

        // A paid spin keeps its stop and step until it ends (the scroll stays off until then), so
        // it goes on where it was when the panel opens again.
        if (scroll.enabled)
        {
            rdAccessory = 0;
            curAccessory = 0;
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A release within 20 pixels of the press is a tap; a longer move is a drag and clears
            // any pending info press.
            if (Vector3.Distance(mousePos, Input.mousePosition) < 20)
            {
                if (isClickBtn)
                {
                    // An Info press takes priority: its tap opens the info panel and uses up the
                    // flag.
                    if (isInfoObjActive == true)
                    {
                        if (isOutfit)
                        {
                            UIManager.instance.PressedInfoBtnOutfitPanel();
                        }
                        else
                        {
                            UIManager.instance.PressedInfoBtnBowStorePanel();
                        }

                        isInfoObjActive = false;
                    }
                    else
                    {
                        // Remembering the opened item lets a later Info press scale it together
                        // with the info button.
                        curUIOfInfo = curUiClicked;

                        if (isOutfit)
                        {
                            UIManager.instance.PressedOutfitBtnOutfitPanel(curUiClicked.GetComponent<AccessoryUI>());
                        }
                        else
                        {
                            UIManager.instance.PressedBowBtnBowStorePanel( curUiClicked.GetComponent<BowUI>());
                        }
                    }
                }
            }
            else
            {
                isInfoObjActive = false;
            }

            // Snaps only after a real scroll; OnValueScrollChanged set isClick, and the mouse-down
            // check below clears it.
            if (isClick == true)
            {
                AutoScroll(Input.mousePosition.x);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            isClick = false;
        }

        if (isRandomAccessory == true)
        {
            // The spin takes rdAccessory + 1 steps, each after at least 0.1 s. With 4 items and
            // rdAccessory 9, the highlight visits indices 0,1,2,3,0,1,2,3,0,1 and stops on 1, the
            // same index EndRandomUnlock grants.
            if (curAccessory <= rdAccessory)
            {
                curTime += Time.deltaTime;
                if (curTime > 0.1f)
                {
                    randomSpin.transform.position = listAccessoryLockeds[curAccessory % listAccessoryLockeds.Count].transform.position;
                    randomSpin.SetActive(true);
                    curTime = 0;
                    curAccessory++;
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.spin);
                }
            }
            else
            {
                // isRandomAccessory is cleared at the top of the coroutine, so this starts only
                // once. It runs on UIManager so closing the panel does not stop the grant.
                UIManager.instance.StartCoroutine(EndRandomUnlock());
            }
        }
    }

    public IEnumerator EndRandomUnlock()
    {
        // Cleared first so Update stops stepping and starts no second copy of this coroutine.
        isRandomAccessory = false;
        curAccessory = 0;
        yield return new WaitForSeconds(0.25f);
        // The flash started here runs 12 half-cycles of 0.1 s, 1.2 s in all, so it ends within the
        // 1.5 s wait below.
        randomSpin.GetComponent<TweenUI>().OnStartTweenColor();
        yield return new WaitForSeconds(1.5f);
        randomSpin.SetActive(false);
        if (!isOutfit)
        {
            // The item is granted before the list is rebuilt below, because the rebuild can change
            // which object sits at index rdAccessory % count.
            UIManager.instance.GetBowUnlockBowStorePanel(listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<BowUI>());
            listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<BowUI>().SetInfoBow();
        }
        else
        {
            UIManager.instance.GetOutfitUnlockOutfitPanel(listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<AccessoryUI>());
            listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<AccessoryUI>().SetLevelOutfit();
        }
        // With isRandomAccessory now false, this rebuild does run and refreshes the page's list,
        // price and button.
        SetValueContentScroll();
        if (!isOutfit)
        {
            for (int i = 0; i < listAccessoryLockeds.Count; i++)
            {
                listAccessoryLockeds[i].GetComponent<BowUI>().SetColorBow();
            }
        }
        // Re-enabling the scroll ends the spin state that OnEnable checks.
        scroll.enabled = true;
    }

    public void PressedUnlockBowBtn()
    {
        // Nothing happens when gold is below the current page's price.
        if (GameController.instance.gold >= valueAccessory[curContent])
        {
            infoObj.SetActive(false);
            // The negated price goes to UIManager's coin effect, which is started on UIManager, so
            // it keeps running if this panel is disabled while UIManager stays active.
            UIManager.instance.StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(- valueAccessory[curContent], false));
            if (listAccessoryLockeds.Count > 1)
            {
                // The integer Random.Range excludes its upper bound, so with 4 items rdAccessory
                // is 8 to 11, two to three full laps before the stop; a single item stops on the
                // first step.
                rdAccessory = Random.Range(listAccessoryLockeds.Count * 2, listAccessoryLockeds.Count * 3);
            }
            else
            {
                rdAccessory = 0;
            }
            // Disabling the scroll keeps the page, and with it the list, fixed while the spin
            // runs.
            scroll.enabled = false;
            unlock.SetActive(false);
            if (!isOutfit)
            {
                for (int i = 0; i < listAccessoryLockeds.Count; i++)
                {
                    listAccessoryLockeds[i].GetComponent<BowUI>().SetColorBeforeRandom();
                }
            }
            // Kills any flash still running on the highlight and resets it to white before the new
            // spin.
            randomSpin.GetComponent<Image>().DOKill();
            randomSpin.GetComponent<Image>().color = Color.white;
            // isRandomAccessory is set only after UnlockBow's 0.3 s delay, so the highlight starts
            // moving after that pause.
            UIManager.instance.StartCoroutine(UnlockBow());
        }
    }

    public IEnumerator UnlockBow()
    {
        yield return new WaitForSeconds(0.3f);
        isRandomAccessory = true;
    }

    // Automatically scrolling to the nearest side
    public void AutoScroll(float posMouseUpX)
    {
        // Snapping runs only when the content x is at or below zero or at least five page widths;
        // between those values the call does nothing.
        if (contentScroll.anchoredPosition.x >= sizeX * 5 || contentScroll.anchoredPosition.x <= 0)
        {
            // With sizeX 600 and content x -700, curContent is 1 and xMouseMove is 100, that is,
            // 100 units past the start of page 1.
            int xMouseMove = (int)Mathf.Abs(contentScroll.anchoredPosition.x) % sizeX;
            curContent = (int)Mathf.Abs(contentScroll.anchoredPosition.x) / sizeX;
            // A release left of the drag start pulls toward higher pages: moving on needs only 1/8
            // of a page (75 of 600), and a shorter pull goes back.
            if (posMouseUpX - startPosXScroll < 0)
            {
                if (xMouseMove >= sizeX * 0.125f)
                {
                    if (curContent >= scrollHorizontal.Length - 1)
                    {
                        // On the last page this returns before any tween or indicator update, so
                        // the content stays where it was released.
                        return;
                    }
                    curContent++;
                    // Duration is 0.5 s per half page of travel: from offset 100 of 600, the
                    // remaining 500 units take 0.5 * 500 / 300 ≈ 0.83 s.
                    contentScroll.DOAnchorPos(new Vector2(-sizeX * curContent, contentScroll.anchoredPosition.y), 0.5f * (Mathf.Abs(sizeX - xMouseMove) / (sizeX / 2f)))
                     .SetEase(Ease.Linear);
                    SetValueContentScroll();
                }
                else
                {
                    // Snapping back 100 units takes 0.5 * 100 / 300 ≈ 0.17 s.
                    contentScroll.DOAnchorPos(new Vector2(-sizeX * curContent, contentScroll.anchoredPosition.y), 0.5f * (xMouseMove / (sizeX / 2f)))
                     .SetEase(Ease.Linear);
                }
            }
            else
            {
                // A rightward release moves on only when 7/8 of a page (525 of 600) is already
                // covered; otherwise it settles on page curContent.
                if (xMouseMove >= sizeX * 0.875f)
                {
                    curContent++;
                    contentScroll.DOAnchorPos(new Vector2(-sizeX * curContent, contentScroll.anchoredPosition.y), 0.5f * (Mathf.Abs(sizeX - xMouseMove) / (sizeX / 2f)))
                     .SetEase(Ease.Linear);
                }
                else
                {
                    contentScroll.DOAnchorPos(new Vector2(-sizeX * curContent, contentScroll.anchoredPosition.y), 0.5f * (xMouseMove / (sizeX / 2f)))
                     .SetEase(Ease.Linear);
                    SetValueContentScroll();
                }
            }

            // Only the indicator for curContent gets the isContent colour.
            for (int i = 0; i < scrollHorizontal.Length; i++)
            {
                if (i == curContent)
                {
                    scrollHorizontal[i].color = isContent;
                }
                else
                {
                    scrollHorizontal[i].color = notContent;
                }
            }
        }
    }

    public void SetValueContentScroll()
    {
        // Skipped during a spin so that listAccessoryLockeds keeps the indices the spin and the
        // grant use.
        if (!isRandomAccessory)
        {
            if (!isOutfit)
            {
                listAccessoryLockeds.Clear();
                int curCount = 0;
                for (int i = 0; i < UIManager.instance.bowUI.Count; i++)
                {
                    // Bow IDs on a page run from curContent*6 to curContent*6+5, so page 1 takes
                    // IDs 6 to 11.
                    if (UIManager.instance.bowUI[i].ID >= (curContent) * 6)
                    {
                        if (UIManager.instance.bowUI[i].ID < (curContent + 1) * 6)
                        {
                            listAccessoryLockeds.Add(UIManager.instance.bowUI[i].gameObject);
                            curCount++;
                        }
                        else
                        {
                            // The break at the first ID past the page expects bowUI in ascending
                            // ID order; entries after it are not checked.
                            break;
                        }
                    }
                }

                // With no items on the page the unlock button is hidden; SetUnlockBtn below only
                // restyles it and does not show it again.
                if (curCount > 0)
                {
                    unlock.SetActive(true);
                    valueUnlock.text = valueAccessory[curContent] + "";
                }
                else
                {
                    unlock.SetActive(false);
                }
            }
            else
            {
                listAccessoryLockeds.Clear();
                int curCount = 0;
                for (int i = 0; i < UIManager.instance.outfitLockeds.Count; i++)
                {
                    // Outfit IDs are one higher than bow IDs: page 0 takes 1 to 6 and page 1 takes
                    // 7 to 12, again expecting ascending order for the break.
                    if (UIManager.instance.outfitLockeds[i].ID > (curContent) * 6)
                    {
                        if (UIManager.instance.outfitLockeds[i].ID <= (curContent + 1) * 6)
                        {
                            listAccessoryLockeds.Add(UIManager.instance.outfitLockeds[i].gameObject);
                            curCount++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (curCount > 0)
                {
                    unlock.SetActive(true);
                    valueUnlock.text = valueAccessory[curContent] + "";
                }
                else
                {
                    unlock.SetActive(false);
                }
            }

            SetUnlockBtn();
        }
    }

    public void SetUnlockBtn()
    {
        // A price of zero hides the button whatever the gold.
        if (valueAccessory[curContent] == 0)
        {
            unlock.gameObject.SetActive(false);
            return;
        }

        if (GameController.instance.gold < valueAccessory[curContent])
        {
            // With too little gold the button fades to 0.15 alpha, stops taking clicks and has its
            // animator off; the scale is the same in both branches.
            unlock.transform.localScale = new Vector3(1, 0.8f, 1f);
            unlock.GetComponent<Image>().color = new Color(1, 1, 1, 0.15f);
            unlock.GetComponent<Image>().raycastTarget = false;
            unlock.GetComponent<Animator>().enabled = false;
        }
        else
        {
            unlock.transform.localScale = new Vector3(1, 0.8f, 1f);
            unlock.GetComponent<Image>().color = Color.white;
            unlock.GetComponent<Image>().raycastTarget = true;
            unlock.GetComponent<Animator>().enabled = true;
            // Play on layer 0 at normalized time 0 restarts the animation each time the button is
            // set up as affordable.
            unlock.GetComponent<Animator>().Play(0, 0, 0);
        }
    }

    public void OnValueScrollChanged()
    {
        // Only the first change of a drag plays the sound and records the start x; later changes
        // leave startPosXScroll alone until isClick is cleared.
        if (!isClick)
        {
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.scroll);
            startPosXScroll = Input.mousePosition.x;
        }

        isClick = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        mousePos = eventData.position;
        // When the raycast hits nothing, isClickBtn keeps its previous value.
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            GameObject curSelect = eventData.pointerCurrentRaycast.gameObject;

            if (curSelect.CompareTag("HetTenDep"))
            {
                isClickBtn = true;
                // The hit object's parent is the item; it shrinks to 0.9 as press feedback until
                // OnPointerUp.
                curUiClicked = curSelect.transform.parent.GetComponent<RectTransform>();
                curUiClicked.localScale = new Vector3(0.9f, 0.9f, 1);
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButtonInfoScroll);
            }
            else if (curSelect.CompareTag("Info"))
            {
                isClickBtn = true;
                curSelect.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                // Uses curUIOfInfo from an earlier item tap.
                curUIOfInfo.localScale = new Vector3(0.9f, 0.9f, 1);
                isInfoObjActive = true;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.scroll);
            }
            else
            {
                isClickBtn = false;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (curUiClicked != null)
        {
            curUiClicked.localScale = Vector3.one;
        }

        // Restores infoObj and the opened item only while an Info press is pending.
        if (isInfoObjActive)
        {
            infoObj.transform.localScale = Vector3.one;
            curUIOfInfo.localScale = Vector3.one;
        }
    }
}
