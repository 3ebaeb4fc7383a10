/*
 * Runs two day-based reward systems whose progress lives in PlayerPrefs. For a five-step login
 * bonus, OnStart waits briefly and calls UpdateDateData, which advances the saved Day count once
 * per new calendar day and opens the panel; GetGiftDaily then shows tiered gold or, from step
 * five, a bow. For a seven-slot mission board, Start calls UpdateDateDataDailyMission to advance
 * DayMission, reset the daily counters and, after the first week, draw a random weekly set through
 * SetNewMission. The board methods store one state per mission (0 unmet, 1 met, 2 claimed) in
 * Day1..Day7 and total the claimed scores toward a 1000-point reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using System;

/// <summary>
/// A single MonoBehaviour holds both features. Nearly all progress is kept in PlayerPrefs keys, so
/// the few instance fields (rdBowDailyBonus, curScoreReward, curMissionDay and the two elapsed-day
/// counts) hold values for the current session only. The methods that set those fields must run
/// before the ones that read them.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Set by the first Awake to run. A later instance leaves it pointing at the first one, and the
    /// later instance is not destroyed.
    /// </summary>
    public static DailyBonusManager instance;
    [HideInInspector]
    public int lastOpenedDays;
    /// <summary>
    /// The login-bonus panel. UpdateDateData opens it and GetGiftDaily closes it.
    /// </summary>
    public GameObject dailyBonusPanel;
    /// <summary>
    /// The tint for past and future steps. selectedColor marks only the step earned on this launch.
    /// </summary>
    public Color defaultColor;
    public Color selectedColor;
    /// <summary>
    /// Five gift icons, one per login step, indexed 0..4. UpdateDateData writes all five, so the
    /// array needs at least five entries.
    /// </summary>
    public Image[] gift;
    /// <summary>
    /// Tick marks indexed like gift. They are shown for the current step and every earlier step,
    /// and hidden for later steps.
    /// </summary>
    public Image[] check;
    /// <summary>
    /// Holder for the previewed bow model. While it is active, GetGiftDaily grants a bow rather
    /// than coins once step five is reached.
    /// </summary>
    public GameObject bowDailyBonus;
    /// <summary>
    /// The coin view of the step-five reward. When it is active, GetGiftDaily shows a flat coin
    /// amount instead of granting the bow.
    /// </summary>
    public GameObject coinDailyBonus;
    /// <summary>
    /// Index into UIManager.bowUI of the bow previewed on the panel. UpdateDateData draws it in the
    /// range 1..5 and GetGiftDaily reads it when it grants the bow. It is not saved, so both calls
    /// must happen in the same session.
    /// </summary>
    private int rdBowDailyBonus;
    [SerializeField]
    private int[] goldBonus;
    /// <summary>
    /// Dismiss button for the login panel. OnStartDaily hides it right after the panel opens, and
    /// EndDailyBonus shows it again half a second later.
    /// </summary>
    public GameObject okBtn;

    /// <summary>
    /// Keeps the first instance as the singleton. Doing this in Awake makes the field available
    /// before any Start runs, including this object's own Start.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    #endregion

    #region DailyMission

    [Header("DailyMission")]
    public ScriptableObjectMission scriptableObjectMission;
    /// <summary>
    /// The table used from day 8 on. weekMissions is indexed by mission position 0..5, and each
    /// position offers several contentWeekMissions variants. SetNewMission draws the variant for
    /// each slot and position and saves it in Day1Week..Day7Week.
    /// </summary>
    public ScriptableObjectWeekMission scriptableObjectWeekMission;
    /// <summary>
    /// Skeleton on the mission board. It loops the in-time animation when the 1000-point reward is
    /// available and idle otherwise.
    /// </summary>
    public SkeletonGraphic skeletonGraphicDailyMissionPanel;
    /// <summary>
    /// Skeleton on the reward panel. PressedRewardButton plays its in-time animation once.
    /// </summary>
    public SkeletonGraphic skeletonGraphicGetGiftPanel;
    public GameObject GetGiftDailyMissionPanel;
    public GameObject dailyMissionPanel;
    /// <summary>
    /// Icon reference for the mission feature on the home screen. haveGiftMission below is its
    /// ready-to-claim marker.
    /// </summary>
    public GameObject iconDailyMission;
    /// <summary>
    /// Week progress bar. LoadDataMissionCurDay fills it from the day counter.
    /// </summary>
    public Image progressDay;
    /// <summary>
    /// Home-screen marker. UpdateMissionIconOnHome shows it whenever some slot has a mission that
    /// can be claimed.
    /// </summary>
    public GameObject haveGiftMission;
    /// <summary>
    /// Info popup shown only while the weekly reward is pressed and held.
    /// </summary>
    public GameObject infoGiftCompleteMission;
    /// <summary>
    /// Base color for the locked reward button. It is applied at half alpha whenever the reward
    /// cannot be taken.
    /// </summary>
    public Color lockGift;
    public Color unlockGift;
    /// <summary>
    /// The per-position UI arrays below (lockMission, unLockMission, btnGetGiftMission,
    /// contentMission, contentGoldMission) are indexed 0..5 and set together from the stored state.
    /// State 0 shows lockMission, states 1 and 2 show unLockMission, and btnGetGiftMission is
    /// hidden only in state 1, the met-but-unclaimed state.
    /// </summary>
    public GameObject[] lockMission;
    public GameObject[] unLockMission;
    /// <summary>
    /// One cover per slot 0..6. UpdateDateDataDailyMission makes it active for every slot after
    /// today's.
    /// </summary>
    public GameObject[] notDay;
    /// <summary>
    /// One badge per slot 0..6. SetNotiImageGiftMission shows it when that slot has any mission in
    /// state 1.
    /// </summary>
    public GameObject[] notiGiftMission;
    public Image[] btnGetGiftMission;
    /// <summary>
    /// Mission texts. Today's slot gets a counter appended in Unity rich-text color tags: green
    /// once the state is 1 or 2, red while it is 0.
    /// </summary>
    public Text[] contentMission;
    public Text[] contentGoldMission;
    /// <summary>
    /// Bar and label for the running score out of 1000. LoadScoreReward sums them from claimed
    /// missions, and SetAnimProgressReward animates them after a claim.
    /// </summary>
    public Image progressReward;
    public Text progressRewardTxt;
    /// <summary>
    /// The 1000-point reward button. It stays dimmed, with raycasts off, until the score reaches
    /// 1000 while IsRewarded is 0.
    /// </summary>
    public Image rewardBtn;
    [HideInInspector]
    public int lastOpenedDaysMission;
    /// <summary>
    /// Score total used for the reward threshold. LoadScoreReward recomputes it from storage and
    /// PressedGetGoldMission adds to it. LoadScoreReward must therefore run first for a claim to
    /// start from the stored total, and PressedBtnMissionMainPanel does this.
    /// </summary>
    private int curScoreReward;
    /// <summary>
    /// Slot 0..6 most recently loaded by LoadDataMission or LoadDataMissionCurDay.
    /// PressedGetGoldMission writes each claim into this slot's array.
    /// </summary>
    private int curMissionDay;

    /// <summary>
    /// Advances the mission calendar at scene start. This is independent of the login bonus, which
    /// waits for OnStart.
    /// </summary>
    private void Start()
    {
        UpdateDateDataDailyMission();
    }

    /// <summary>
    /// Public entry point for the delayed login-bonus check. Nothing in this class calls it.
    /// </summary>
    public void OnStart()
    {
        StartCoroutine(OnStartDaily());
    }

    public IEnumerator OnStartDaily()
    {
        yield return new WaitForSeconds(0.5f);
        // After a half-second delay, UpdateDateData runs only while fewer than five steps have
        // been earned. Once Day reaches 5 the bonus panel is never opened again.
        if (PlayerPrefs.GetInt("Day") < 5)
        {
            UpdateDateData();
            // This runs after UpdateDateData has returned and may already have started
            // EndDailyBonus. The button is hidden now and reappears 0.5 s later. On the path that
            // goes straight home, it simply stays hidden.
            okBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Decides whether a new login step is due. On a new calendar day it advances Day, saves
    /// today's date, builds the bow preview, marks the five steps and opens the panel. Otherwise it
    /// routes the player on at once, to the blacklist panel or the home screen, without showing the
    /// panel.
    /// </summary>
    public void UpdateDateData()
    {
        // First run ever: the flag is set and one elapsed day is assumed. This way the first
        // launch earns step one without needing a saved date.
        if (PlayerPrefs.GetInt("IsFirstGetGift") == 0)
        {
            PlayerPrefs.SetInt("IsFirstGetGift", 1);
            lastOpenedDays = 1;
        }
        else
        {
            // The default of today's date gives zero days when no date was saved. The date is
            // written and parsed as a string in the current culture's format.
            DateTime lastDay = DateTime.Parse(PlayerPrefs.GetString("LastOpenDay", DateTime.Now.Date.ToString()));
            DateTime currentDay = DateTime.Now.Date;
            // This is the difference of two midnights, so it counts calendar days. A date saved
            // yesterday at 23:59 and read today at 00:01 gives 1.
            lastOpenedDays = (currentDay - lastDay).Days;
        }
        // The panel path runs only after at least one calendar day. The same-day path never
        // touches Day or the saved date, so relaunching on the same day cannot earn a second step.
        if (lastOpenedDays >= 1)
        {
            // Removes the preview left from an earlier showing so only one bow model sits under
            // the holder. Unity destroys it at the end of the frame.
            if (bowDailyBonus.transform.childCount > 0)
            {
                Destroy(bowDailyBonus.transform.GetChild(0).gameObject);
            }
            // Unity's integer Range excludes its upper bound, so the preview bow is one of bowUI
            // entries 1..5.
            rdBowDailyBonus = UnityEngine.Random.Range(1, 6);
            coinDailyBonus.SetActive(false);
            bowDailyBonus.SetActive(true);
            // Spawns that bow's character object under the holder as the visual preview. The
            // actual grant happens later, in GetGiftDaily.
            Instantiate(UIManager.instance.bowUI[rdBowDailyBonus].character, bowDailyBonus.transform);
            dailyBonusPanel.SetActive(true);
            // Day counts login steps taken: 0 before the first, 1 after it. It advances by one per
            // qualifying launch however many days have passed, so missed days do not skip steps.
            PlayerPrefs.SetInt("Day", PlayerPrefs.GetInt("Day") + 1);
            PlayerPrefs.SetString("LastOpenDay", DateTime.Now.Date.ToString());
            // Marks the five steps for the new Day value d. Indices below d-1 are past (tick,
            // default tint), index d-1 is today's (tick, selected tint), and later indices are
            // future (no tick). With d = 3, steps 0 and 1 are past, step 2 is current, and steps 3
            // and 4 are future.
            for (int i = 0; i < 5; i++)
            {
                if (i < PlayerPrefs.GetInt("Day") - 1)
                {
                    gift[i].color = defaultColor;
                    check[i].gameObject.SetActive(true);
                }
                else if (i == PlayerPrefs.GetInt("Day") - 1)
                {
                    check[i].gameObject.SetActive(true);
                    gift[i].color = selectedColor;
                }
                else
                {
                    check[i].gameObject.SetActive(false);
                    gift[i].color = defaultColor;
                }
            }
            // Reveals the dismiss button only after a delay, so the panel cannot be closed the
            // instant it appears.
            StartCoroutine(EndDailyBonus());
        }
        else
        {
            // No step is due today. The routing is the same as in CompleteDailyBonus: the
            // blacklist completion panel past endLv, otherwise the outfit list refresh and the
            // home screen.
            if (GameController.instance.level > GameController.instance.endLv)
            {
                UIManager.instance.OnCompleteBlackListPanel(true);
            }
            else
            {
                UIManager.instance.UpdateListOutfitUnlockeds();
                UIManager.instance.OnHome();
            }
        }
    }

    /// <summary>
    /// Shows okBtn after 0.5 s. It is started only from the path that opens the panel.
    /// </summary>
    public IEnumerator EndDailyBonus()
    {
        yield return new WaitForSeconds(0.5f);
        okBtn.SetActive(true);
    }

    /// <summary>
    /// Button handler for the step UpdateDateData just recorded. Steps 1 to 4 show gold. Because
    /// OnStartDaily stops once Day reaches 5, the fifth step is the last one; it shows 200 or 400
    /// coins if the coin view is active, or otherwise opens the unlock for the previewed bow. The
    /// method then closes the panel and schedules the route to the next screen.
    /// </summary>
    public void GetGiftDaily()
    {
        if (PlayerPrefs.GetInt("Day") < 5)
        {
            // Tiers are checked from master down to VIP and the first match wins, so a player with
            // several flags gets the largest multiplier. With a base of 100: master shows +200,
            // pro +150, VIP +130, none +100.
            if (GameController.instance.isMasterAccess == 1)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + goldBonus[PlayerPrefs.GetInt("Day") - 1] * 2;
            }
            else if (GameController.instance.isProAccess == 1)
            {
                // The cast truncates toward zero. A base of 75 gives 112.5, shown as +112.
                UIManager.instance.goldAddEffectGoldGift.text = "+" + (int)(goldBonus[PlayerPrefs.GetInt("Day") - 1] * 1.5f);
            }
            else if (GameController.instance.isVipAccess == 1)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + (int)(goldBonus[PlayerPrefs.GetInt("Day") - 1] * 1.3f);
            }
            else
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + goldBonus[PlayerPrefs.GetInt("Day") - 1];
            }
            // Sound and effect start together with the text, so the amount is visible while the
            // gold effect plays.
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            UIManager.instance.EffectGoldGiftPanel.SetActive(true);
            UIManager.instance.effectGoldGoldGift.Play();
        }
        else if (coinDailyBonus.activeSelf)
        {
            // Coin view at step five: a flat 200, or 400 for any non-zero VIP flag. The master and
            // pro flags play no part on this branch.
            if (GameController.instance.isVipAccess == 0)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + 200;
            }
            else
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + 400;
            }
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            UIManager.instance.EffectGoldGiftPanel.SetActive(true);
            UIManager.instance.effectGoldGoldGift.Play();
        }
        else
        {
            // Uses the index drawn in UpdateDateData. Because rdBowDailyBonus is not saved, this
            // branch needs the panel to have been built earlier in the same session.
            UIManager.instance.GetBowUnlockBowStorePanel(UIManager.instance.bowUI[rdBowDailyBonus]);
        }
        // The panel closes at once while the effect plays. CompleteDailyBonus moves on 2.25 s
        // later.
        dailyBonusPanel.SetActive(false);
        StartCoroutine(CompleteDailyBonus());
    }

    /// <summary>
    /// Routes after the reward effect. Past endLv, the blacklist completion panel opens. Otherwise
    /// the unlocked-outfit list is refreshed before the home screen is shown.
    /// </summary>
    public IEnumerator CompleteDailyBonus()
    {
        yield return new WaitForSeconds(2.25f);
        if (GameController.instance.level > GameController.instance.endLv)
        {
            UIManager.instance.OnCompleteBlackListPanel(true);
        }
        else
        {
            UIManager.instance.UpdateListOutfitUnlockeds();
            UIManager.instance.OnHome();
        }
    }

    /// <summary>
    /// Advances the mission board by one step per new calendar day. When a week boundary is crossed
    /// it starts a new random weekly set. It then updates the slot covers, resets or restores the
    /// daily counters, and syncs the watch-ads icons. Start calls it before any mission panel can
    /// be opened.
    /// </summary>
    public void UpdateDateDataDailyMission()
    {
        // First run: the day counter is set to 0 and seven slot arrays of six zero states are
        // written. One elapsed day is assumed so that the code below moves the counter to 1.
        if (PlayerPrefs.GetInt("IsFirstMission") == 0)
        {
            PlayerPrefs.SetInt("DayMission", 0);
            int[] arrMission = new int[6];
            PlayerPrefsX.SetIntArray("Day1", arrMission);
            PlayerPrefsX.SetIntArray("Day2", arrMission);
            PlayerPrefsX.SetIntArray("Day3", arrMission);
            PlayerPrefsX.SetIntArray("Day4", arrMission);
            PlayerPrefsX.SetIntArray("Day5", arrMission);
            PlayerPrefsX.SetIntArray("Day6", arrMission);
            PlayerPrefsX.SetIntArray("Day7", arrMission);
            PlayerPrefs.SetInt("IsFirstMission", 1);
            lastOpenedDaysMission = 1;
        }
        else
        {
            // Same calendar-day difference as the login bonus, but using its own saved date, so
            // the two features advance independently.
            DateTime lastDay = DateTime.Parse(PlayerPrefs.GetString("LastOpenDayMission", DateTime.Now.Date.ToString()));
            DateTime currentDay = DateTime.Now.Date;
            lastOpenedDaysMission = (currentDay - lastDay).Days;
        }
        // The mission day count. It is 1 after the first launch and grows by one per qualifying
        // launch, never by the number of days missed.
        int curDay = PlayerPrefs.GetInt("DayMission");
        if (lastOpenedDaysMission >= 1)
        {
            curDay++;
            PlayerPrefs.SetInt("DayMission", curDay);
            PlayerPrefs.SetString("LastOpenDayMission", DateTime.Now.Date.ToString());
            // Week boundaries after the first week: days 8, 15, 22 and so on each draw a fresh
            // weekly set. Day 1 is excluded because the first week uses the fixed table.
            if (curDay % 7 == 1 && curDay > 7)
            {
                SetNewMission();
            }
        }
        int[] day1Week = PlayerPrefsX.GetIntArray("Day1Week");
        // An empty saved array means no weekly set exists. If the counter is already past 8
        // without one, it is pulled back to 8 and a set is generated, so later lookups of
        // Day1Week..Day7Week find data.
        if (day1Week.Length == 0 && curDay > 8)
        {
            curDay = 8;
            PlayerPrefs.SetInt("DayMission", curDay);
            PlayerPrefs.SetString("LastOpenDayMission", DateTime.Now.Date.ToString());
            SetNewMission();
        }
        // When this is 1, multiples of 7 map to the last slot instead of slot 0. The slot index is
        // curDay % 7 + weekEnd * 7 - 1: for example, day 7 gives 6, day 14 gives 6, and day 8 gives
        // 0.
        int weekEnd;
        if (curDay % 7 == 0)
        {
            weekEnd = 1;
        }
        else
        {
            weekEnd = 0;
        }
        // Covers every slot after today's. With day 10 the slot index is 2, so covers 0..2 are
        // hidden and 3..6 are shown. With day 14 the index is 6, so no cover is shown.
        for (int i = 0; i < 7; i++)
        {
            if (i <= curDay % 7 + weekEnd * 7 - 1)
            {
                notDay[i].SetActive(false);
            }
            else
            {
                notDay[i].SetActive(true);
            }
        }
        // New day: zeroes every counter the missions measure, the watch-ads tallies and the
        // free-refresh flag. It also clears the saved bow list for the watch-ads bonus panel and
        // then shows that panel.
        if (lastOpenedDaysMission >= 1)
        {
            PlayerPrefs.SetInt("PlayMode2PlayerNTime", 0);
            PlayerPrefs.SetInt("PlayModeCampainNTime", 0);
            PlayerPrefs.SetInt("ShareGameNTime", 0);
            PlayerPrefs.SetInt("UseNHeal", 0);
            PlayerPrefs.SetInt("UseNShield", 0);
            PlayerPrefs.SetInt("WinAbsoluteNTime", 0);
            PlayerPrefs.SetInt("CountPassLevel", 0);
            PlayerPrefs.SetInt("WatchAds", 0);
            PlayerPrefs.SetInt("CountWatchAdsBonus", 0);
            PlayerPrefs.SetInt("IsWatchAdsVideo", 0);
            PlayerPrefs.SetInt("IsFreeRefresh", 0);
            int[] arrMission = new int[] { };
            PlayerPrefsX.SetIntArray("IDBowBonusWatAdsBonusPanel", arrMission);
            UIManager.instance.ShowWatchAdsBonusPanel();
        }
        else
        {
            // Same-day relaunch. The recompense screen opens at most once, and only past level 1.
            // The flag is set even when the level check fails, so a player still on level 1 never
            // sees it.
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                UIManager.instance.OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
            // Restores the watch-ads bonus bow list saved earlier today. On the new-day path
            // above, the saved list is emptied instead.
            UIManager.instance.idBowBonusWatAdsBonusPanel = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");
        }
        // Keeps the in-memory ad count in step with PlayerPrefs, which was zeroed above on a new
        // day, and the watch-ads icons with it: UIManager.Start chose them before this count was read.
        GameController.instance.countWatchAdsBonus = PlayerPrefs.GetInt("CountWatchAdsBonus");
        UIManager.instance.watchAdsBonusIcon.SetActive(GameController.instance.countWatchAdsBonus < 5);
        UIManager.instance.watchAdsBonusIconLosePanel.SetActive(GameController.instance.countWatchAdsBonus < 5);
        UIManager.instance.watchAdsBonusIconWinPanel.SetActive(GameController.instance.countWatchAdsBonus < 5);
    }

    /// <summary>
    /// Opens the mission board on today's slot. It first totals the claimed score so curScoreReward
    /// is ready for claims, then evaluates and shows today's missions through
    /// LoadDataMissionCurDay.
    /// </summary>
    public void PressedBtnMissionMainPanel()
    {
        dailyMissionPanel.SetActive(true);
        LoadScoreReward();
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekEnd;
        if (curDay % 7 == 0)
        {
            weekEnd = 1;
        }
        else
        {
            weekEnd = 0;
        }
        // Both expressions give the same slot for days 1..7. After that, day 9 gives slot 1 and
        // day 14 gives slot 6.
        if (curDay <= 7)
        {
            LoadDataMissionCurDay(curDay - 1);
        }
        else
        {
            LoadDataMissionCurDay(curDay % 7 + weekEnd * 7 - 1);
        }
    }

    public void PressedBackBtnDailyMissionPanel()
    {
        dailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Press-and-hold preview of the weekly reward. OnPointerUpGiftMission7Day hides it on release.
    /// </summary>
    public void OnPointerDownGiftMission7Day()
    {
        infoGiftCompleteMission.SetActive(true);
    }

    public void OnPointerUpGiftMission7Day()
    {
        infoGiftCompleteMission.SetActive(false);
    }

    /// <summary>
    /// Claim handler for the given mission position in the slot last loaded. It stores state 2 in
    /// that slot's saved array, adds the mission's score to curScoreReward and animates the bar,
    /// and shows the gold amount. It then refreshes the slot's badge and returns to the home
    /// screen.
    /// </summary>
    public void PressedGetGoldMission(int mission)
    {
        // Switches the mission to the claimed look at once. This is the same look the loaders give
        // state 2.
        btnGetGiftMission[mission].gameObject.SetActive(true);
        int[] arrMission = new int[6];
        // Slot 6 and any larger value fall through to Day7 via the default case. The
        // read-modify-write leaves the other five states of the slot as they were stored.
        switch (curMissionDay)
        {
            case 0:
                arrMission = PlayerPrefsX.GetIntArray("Day1");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day1", arrMission);
                break;
            case 1:
                arrMission = PlayerPrefsX.GetIntArray("Day2");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day2", arrMission);
                break;
            case 2:
                arrMission = PlayerPrefsX.GetIntArray("Day3");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day3", arrMission);
                break;
            case 3:
                arrMission = PlayerPrefsX.GetIntArray("Day4");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day4", arrMission);
                break;
            case 4:
                arrMission = PlayerPrefsX.GetIntArray("Day5");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day5", arrMission);
                break;
            case 5:
                arrMission = PlayerPrefsX.GetIntArray("Day6");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day6", arrMission);
                break;
            default:
                arrMission = PlayerPrefsX.GetIntArray("Day7");
                arrMission[mission] = 2;
                PlayerPrefsX.SetIntArray("Day7", arrMission);
                break;
        }
        // The bar animates from the old total to the new one. With 300 before and a 50-point
        // mission, it animates from 300 to 350.
        int prevScoreReward = curScoreReward;
        int curDay = PlayerPrefs.GetInt("DayMission");
        // In the first week, score and gold come from the fixed table at [slot][position]. In
        // later weeks they come from the variant saved for this slot and position.
        if (curDay <= 7)
        {
            curScoreReward += scriptableObjectMission.dataMissions[curMissionDay].mission[mission].score;
            StartCoroutine(SetAnimProgressReward(curScoreReward, prevScoreReward));
            UIManager.instance.goldAddEffectGoldGift.text = "+" + scriptableObjectMission.dataMissions[curMissionDay].mission[mission].gold;
        }
        else
        {
            int typeContentMission = 0;
            // Picks the saved content type for the shown day's slot (1..7). That type indexes
            // contentWeekMissions for this slot.
            switch (curMissionDay + 1)
            {
                case 1:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day1Week")[mission];
                    break;
                case 2:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day2Week")[mission];
                    break;
                case 3:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day3Week")[mission];
                    break;
                case 4:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day4Week")[mission];
                    break;
                case 5:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day5Week")[mission];
                    break;
                case 6:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day6Week")[mission];
                    break;
                case 7:
                    typeContentMission = PlayerPrefsX.GetIntArray("Day7Week")[mission];
                    break;
            }
            // A slot number outside 1..7 leaves the variant at 0. Score and gold here come from
            // the same saved variant that the loaders display for this slot.
            curScoreReward += scriptableObjectWeekMission.weekMissions[mission].contentWeekMissions[typeContentMission].score;
            StartCoroutine(SetAnimProgressReward(curScoreReward, prevScoreReward));
            UIManager.instance.goldAddEffectGoldGift.text = "+" + scriptableObjectWeekMission.weekMissions[mission].contentWeekMissions[typeContentMission].gold;
        }
        // Only the displayed slot's badge is refreshed. It goes off when no other mission in that
        // slot is still in state 1.
        SetNotiImageGiftMission(curMissionDay);
        UIManager.instance.EffectGoldGiftPanel.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        UIManager.instance.effectGoldGoldGift.Play();
        // Refreshes the outfit list and goes home. The bar animation coroutine started above keeps
        // running on this component.
        UIManager.instance.UpdateListOutfitUnlockeds();
        UIManager.instance.OnHome();
    }

    /// <summary>
    /// Display-only view of any slot. It fills texts, gold and state looks from storage and never
    /// writes back. For today's slot it shows live counters but moves no state from 0 to 1;
    /// LoadDataMissionCurDay does that.
    /// </summary>
    public void LoadDataMission(int day)
    {
        // Remembered so that a following PressedGetGoldMission writes to this slot.
        curMissionDay = day;
        int[] arrMission = new int[6];
        switch (day)
        {
            case 0:
                arrMission = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                arrMission = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                arrMission = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                arrMission = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                arrMission = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                arrMission = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                arrMission = PlayerPrefsX.GetIntArray("Day7");
                break;
        }
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekEnd;
        if (curDay % 7 == 0)
        {
            weekEnd = 1;
        }
        else
        {
            weekEnd = 0;
        }
        if (curDay <= 7)
        {
            // A past or future slot of the first week gets plain mission text in the saved
            // language, with no progress counter.
            if (day != curDay - 1)
            {
                for (int i = 0; i < arrMission.Length; i++)
                {
                    // The saved Language value indexes each mission's text array, so every mission
                    // needs a string at each language index in use.
                    contentMission[i].text = scriptableObjectMission.dataMissions[day].mission[i].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[i].text = "" + scriptableObjectMission.dataMissions[day].mission[i].gold;
                    // Maps the stored state to its look. Any value outside 0..2 leaves the three
                    // objects as they were.
                    switch (arrMission[i])
                    {
                        case 0:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(true);
                            unLockMission[i].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[i].gameObject.SetActive(false);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < arrMission.Length; i++)
                {
                    string mission = scriptableObjectMission.dataMissions[day].mission[i].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[i].text = "" + scriptableObjectMission.dataMissions[day].mission[i].gold;
                    // Today's slot in the first week: each text gets a counter of the live value
                    // against the goal. Only the color depends on the stored state; the state
                    // itself is not re-evaluated here.
                    switch (scriptableObjectMission.dataMissions[day].mission[i].dailyMission)
                    {
                        case DailyMission.BuyVipPack:
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.Earngold:
                            if (arrMission[i] > 0)
                            {
                                // Earn-gold missions compare against maxGold, which is also the
                                // value shown in the counter.
                                contentMission[i].text = mission + "<color=green>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.PlayMode2PlayerNTime:
                            int playMode2PlayerNTime = PlayerPrefs.GetInt("PlayMode2PlayerNTime");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + playMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + playMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.PlayModeCampainNTime:
                            int playModeCampainNTime = PlayerPrefs.GetInt("PlayModeCampainNTime");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + playModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + playModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.ReachLevel:
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.ShareGameNTime:
                            int shareGameNTime = PlayerPrefs.GetInt("ShareGameNTime");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + shareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + shareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        // Single-unlock missions show 1/1 or 0/1 from the stored state alone, with
                        // no lookup in the unlocked list.
                        case DailyMission.UnlockBow:
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.UnlockNBow:
                            // The counter here is the plain number of unlocked-bow entries.
                            // LoadDataMissionCurDay adds a bonus for bow levels before comparing,
                            // so the two views can show different numbers.
                            int unlockNBow = UIManager.instance.bowUnlockeds.Count;
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + unlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + unlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UnlockNOutfit:
                            int unlockNoutfit = UIManager.instance.outfitUnlockeds.Count;
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + unlockNoutfit + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + unlockNoutfit + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UnlockOutfit:
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.UseNHeal:
                            int useNHeal = PlayerPrefs.GetInt("UseNHeal");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + useNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + useNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UseNShield:
                            int useNShield = PlayerPrefs.GetInt("UseNShield");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + useNShield + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + useNShield + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WinAbsoluteNTime:
                            int winAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + winAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + winAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.CompleteAllMission:
                            // While this mission is still 0, this counts the met or claimed
                            // missions among the first five positions. Once it is 1 or 2, the text
                            // shows 5/5 regardless.
                            int countCompleteMission = 0;
                            if (arrMission[i] == 0)
                            {
                                for (int j = 0; j < arrMission.Length - 1; j++)
                                {
                                    if (arrMission[j] > 0)
                                    {
                                        countCompleteMission++;
                                    }
                                }
                            }
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(5/5)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + countCompleteMission + "/" + 5 + ")</color>";
                            }
                            break;
                    }
                    switch (arrMission[i])
                    {
                        case 0:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(true);
                            unLockMission[i].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[i].gameObject.SetActive(false);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                    }
                }
            }
        }
        else
        {
            // CountMission holds one bow index per slot, drawn by SetNewMission for position 1. It
            // names the bow in that position's text and serves as the goal for weekly bow-unlock
            // missions.
            int[] arrWeekMission = PlayerPrefsX.GetIntArray("CountMission");
            // Day 8 onward: any slot except today's shows plain text. Position 1 names the slot's
            // bow, and position 5 ends with the slot number 1..7.
            if (day != curDay % 7 + weekEnd * 7 - 1)
            {
                for (int i = 0; i < arrMission.Length; i++)
                {
                    // Each position reads its own variant from the slot's Day*Week array. Slot
                    // values outside 0..6 leave the variant at 0.
                    int typeContentMission = 0;
                    switch (day)
                    {
                        case 0:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day1Week")[i];
                            break;
                        case 1:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day2Week")[i];
                            break;
                        case 2:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day3Week")[i];
                            break;
                        case 3:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day4Week")[i];
                            break;
                        case 4:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day5Week")[i];
                            break;
                        case 5:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day6Week")[i];
                            break;
                        case 6:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day7Week")[i];
                            break;
                    }
                    if (i == 1)
                    {
                        // If the saved bow index for this slot is 14, the text ends with the name
                        // of bowUI entry 14 followed by the word bow.
                        contentMission[i].text = scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].mission[PlayerPrefs.GetInt("Language")] + " " + UIManager.instance.bowUI[arrWeekMission[day]].nameBow + " bow";
                    }
                    else if (i == 5)
                    {
                        // day + 1 turns slot 0..6 into the day number shown to the player.
                        contentMission[i].text = scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].mission[PlayerPrefs.GetInt("Language")] + " " + (day + 1);
                    }
                    else
                    {
                        contentMission[i].text = scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].mission[PlayerPrefs.GetInt("Language")];
                    }
                    contentGoldMission[i].text = "" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].gold;
                    switch (arrMission[i])
                    {
                        case 0:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(true);
                            unLockMission[i].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[i].gameObject.SetActive(false);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < arrMission.Length; i++)
                {
                    int typeContentMission = 0;
                    switch (day)
                    {
                        case 0:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day1Week")[i];
                            break;
                        case 1:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day2Week")[i];
                            break;
                        case 2:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day3Week")[i];
                            break;
                        case 3:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day4Week")[i];
                            break;
                        case 4:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day5Week")[i];
                            break;
                        case 5:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day6Week")[i];
                            break;
                        case 6:
                            typeContentMission = PlayerPrefsX.GetIntArray("Day7Week")[i];
                            break;
                    }
                    string mission = scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[i].text = "" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].gold;
                    // Today's slot after the first week handles only the weekly mission types. Any
                    // other type leaves the text as it was, while the state look below is still
                    // set.
                    switch (scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].dailyMission)
                    {
                        case DailyMission.PassNLevel:
                            int passNLevel = PlayerPrefs.GetInt("CountPassLevel");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + passNLevel + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + passNLevel + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WatchAdsNTimes:
                            int watchAds = PlayerPrefs.GetInt("WatchAds");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + watchAds + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + watchAds + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            break;
                        // The bow to unlock is the slot's saved index in CountMission, not the
                        // variant's goal count.
                        case DailyMission.UnlockBow:
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + " " + UIManager.instance.bowUI[arrWeekMission[day]].nameBow + " bow<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + " " + UIManager.instance.bowUI[arrWeekMission[day]].nameBow + " bow<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.UseNHeal:
                            int useNHeal = PlayerPrefs.GetInt("UseNHeal");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + useNHeal + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + useNHeal + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UseNShield:
                            int useNShield = PlayerPrefs.GetInt("UseNShield");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + useNShield + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + useNShield + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WinAbsoluteNTime:
                            int winAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                            if (arrMission[i] > 0)
                            {
                                contentMission[i].text = mission + "<color=green>(" + winAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + "<color=red>(" + winAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.CompleteAllMission:
                            int countCompleteMission = 0;
                            if (arrMission[i] == 0)
                            {
                                for (int j = 0; j < arrMission.Length - 1; j++)
                                {
                                    if (arrMission[j] > 0)
                                    {
                                        countCompleteMission++;
                                    }
                                }
                            }
                            if (arrMission[i] > 0)
                            {
                                // The slot number shown here matches the one the non-current view
                                // appends for position 5.
                                contentMission[i].text = mission + " " + (day + 1) + "<color=green>(5/5)</color>";
                            }
                            else
                            {
                                contentMission[i].text = mission + " " + (day + 1) + "<color=red>(" + countCompleteMission + "/" + 5 + ")</color>";
                            }
                            break;
                    }
                    switch (arrMission[i])
                    {
                        case 0:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(true);
                            unLockMission[i].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[i].gameObject.SetActive(false);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[i].gameObject.SetActive(true);
                            lockMission[i].SetActive(false);
                            unLockMission[i].SetActive(true);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Evaluates and shows one slot, normally today's. Each mission still in state 0 whose goal is
    /// now met becomes 1, and its text shows the counter. The array is saved only if something
    /// changed. The method then sets the week progress bar from the day counter and refreshes all
    /// seven badges.
    /// </summary>
    public void LoadDataMissionCurDay(int day)
    {
        curMissionDay = day;
        int[] arrMission = new int[6];
        // Set whenever a state moves from 0 to 1, so unchanged slots are not rewritten.
        bool isChange = false;
        switch (day)
        {
            case 0:
                arrMission = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                arrMission = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                arrMission = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                arrMission = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                arrMission = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                arrMission = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                arrMission = PlayerPrefsX.GetIntArray("Day7");
                break;
        }
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekEnd;
        if (curDay % 7 == 0)
        {
            weekEnd = 1;
        }
        else
        {
            weekEnd = 0;
        }
        // First week: goals come from the fixed table. Each case checks only while the state is 0,
        // so a met or claimed mission never falls back when a counter is reset on a new day.
        if (curDay <= 7)
        {
            for (int i = 0; i < arrMission.Length; i++)
            {
                string mission = scriptableObjectMission.dataMissions[day].mission[i].mission[PlayerPrefs.GetInt("Language")];
                contentGoldMission[i].text = "" + scriptableObjectMission.dataMissions[day].mission[i].gold;
                switch (scriptableObjectMission.dataMissions[day].mission[i].dailyMission)
                {
                    // Met once the saved IsVipAccess flag is exactly 1.
                    case DailyMission.BuyVipPack:
                        if (arrMission[i] == 0)
                        {
                            if (PlayerPrefs.GetInt("IsVipAccess") == 1)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(1/1)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(0/1)</color>";
                        }
                        break;
                    // Compared with maxGold, which is also the value shown in the counter.
                    case DailyMission.Earngold:
                        if (arrMission[i] == 0)
                        {
                            if (GameController.instance.maxGold >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    // Counters like this one are zeroed by UpdateDateDataDailyMission on each new
                    // day, so the goal must be reached within one day.
                    case DailyMission.PlayMode2PlayerNTime:
                        int playMode2PlayerNTime = PlayerPrefs.GetInt("PlayMode2PlayerNTime");
                        if (arrMission[i] == 0)
                        {
                            if (playMode2PlayerNTime >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + playMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + playMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.PlayModeCampainNTime:
                        int playModeCampainNTime = PlayerPrefs.GetInt("PlayModeCampainNTime");
                        if (arrMission[i] == 0)
                        {
                            if (playModeCampainNTime >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + playModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + playModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    // Reach-level missions compare the current level with the goal count and have
                    // no daily reset.
                    case DailyMission.ReachLevel:
                        if (arrMission[i] == 0)
                        {
                            if (GameController.instance.level >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.ShareGameNTime:
                        int shareGameNTime = PlayerPrefs.GetInt("ShareGameNTime");
                        if (arrMission[i] == 0)
                        {
                            if (shareGameNTime >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                            {
                                arrMission[i] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + shareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + shareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    // countMission holds a bow index here. The mission is met when that index
                    // appears anywhere in the unlocked list.
                    case DailyMission.UnlockBow:
                        if (arrMission[i] == 0)
                        {
                            for (int j = 0; j < UIManager.instance.bowUnlockeds.Count; j++)
                            {
                                if (UIManager.instance.bowUnlockeds[j] == scriptableObjectMission.dataMissions[day].mission[i].countMission)
                                {
                                    arrMission[i] = 1;
                                    isChange = true;
                                    break;
                                }
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(1/1)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(0/1)</color>";
                        }
                        break;
                    case DailyMission.UnlockNBow:
                        int unlockNBow = UIManager.instance.bowUnlockeds.Count;
                        // Each bow level L from 1 to 6 adds 3L to the count, and other values add
                        // nothing. With 4 list entries and levels {2, 0, 1}, the count is 4 + 6 +
                        // 0 + 3 = 13.
                        for (int j = 0; j < UpgradeManager.instance.bowLevel.Length; j++)
                        {
                            switch (UpgradeManager.instance.bowLevel[j])
                            {
                                case 1:
                                    unlockNBow += 3;
                                    break;
                                case 2:
                                    unlockNBow += 6;
                                    break;
                                case 3:
                                    unlockNBow += 9;
                                    break;
                                case 4:
                                    unlockNBow += 12;
                                    break;
                                case 5:
                                    unlockNBow += 15;
                                    break;
                                case 6:
                                    unlockNBow += 18;
                                    break;
                            }
                        }
                        if (arrMission[i] == 0 && unlockNBow >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + unlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + unlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.UnlockNOutfit:
                        // Met when the unlocked outfit list has at least the goal number of
                        // entries.
                        int unlockNoutfit = UIManager.instance.outfitUnlockeds.Count;
                        if (arrMission[i] == 0 && unlockNoutfit >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + unlockNoutfit + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + unlockNoutfit + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.UnlockOutfit:
                        // Same lookup as the bow case, against the unlocked outfit list, with
                        // countMission holding an outfit index.
                        if (arrMission[i] == 0)
                        {
                            for (int j = 0; j < UIManager.instance.outfitUnlockeds.Count; j++)
                            {
                                if (UIManager.instance.outfitUnlockeds[j] == scriptableObjectMission.dataMissions[day].mission[i].countMission)
                                {
                                    arrMission[i] = 1;
                                    isChange = true;
                                    break;
                                }
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(1/1)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(0/1)</color>";
                        }
                        break;
                    case DailyMission.UseNHeal:
                        int useNHeal = PlayerPrefs.GetInt("UseNHeal");
                        if (arrMission[i] == 0 && useNHeal >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + useNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + useNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.UseNShield:
                        int useNShield = PlayerPrefs.GetInt("UseNShield");
                        if (arrMission[i] == 0 && useNShield >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + useNShield + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + useNShield + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.WinAbsoluteNTime:
                        int winAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                        if (arrMission[i] == 0 && winAbsoluteNTime >= scriptableObjectMission.dataMissions[day].mission[i].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + winAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + winAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[i].countMission + ")</color>";
                        }
                        break;
                    // Counts positions 0..4 whose state is 1 or 2. When all five qualify, index 5,
                    // the last position, becomes met. Because the loop runs in position order,
                    // changes made earlier in this same pass are already counted.
                    case DailyMission.CompleteAllMission:
                        int countCompleteMission = 0;
                        if (arrMission[i] == 0)
                        {
                            for (int j = 0; j < arrMission.Length - 1; j++)
                            {
                                if (arrMission[j] > 0)
                                {
                                    countCompleteMission++;
                                }
                            }
                            if (countCompleteMission == 5)
                            {
                                arrMission[5] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(5/5)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + countCompleteMission + "/" + 5 + ")</color>";
                        }
                        break;
                }
                switch (arrMission[i])
                {
                    case 0:
                        btnGetGiftMission[i].gameObject.SetActive(true);
                        lockMission[i].SetActive(true);
                        unLockMission[i].SetActive(false);
                        break;
                    case 1:
                        btnGetGiftMission[i].gameObject.SetActive(false);
                        lockMission[i].SetActive(false);
                        unLockMission[i].SetActive(true);
                        break;
                    case 2:
                        btnGetGiftMission[i].gameObject.SetActive(true);
                        lockMission[i].SetActive(false);
                        unLockMission[i].SetActive(true);
                        break;
                }
            }
        }
        else
        {
            // Day 8 onward: each position's variant comes from this slot's Day*Week array, and bow
            // goals come from the slot's entry in CountMission.
            int[] arrDay = new int[6];
            int[] arrWeekMission = PlayerPrefsX.GetIntArray("CountMission");
            for (int i = 0; i < arrMission.Length; i++)
            {
                int typeContentMission = 0;
                switch (day)
                {
                    case 0:
                        arrDay = PlayerPrefsX.GetIntArray("Day1Week");
                        break;
                    case 1:
                        arrDay = PlayerPrefsX.GetIntArray("Day2Week");
                        break;
                    case 2:
                        arrDay = PlayerPrefsX.GetIntArray("Day3Week");
                        break;
                    case 3:
                        arrDay = PlayerPrefsX.GetIntArray("Day4Week");
                        break;
                    case 4:
                        arrDay = PlayerPrefsX.GetIntArray("Day5Week");
                        break;
                    case 5:
                        arrDay = PlayerPrefsX.GetIntArray("Day6Week");
                        break;
                    case 6:
                        arrDay = PlayerPrefsX.GetIntArray("Day7Week");
                        break;
                }
                // The variant selects both the mission type and its goal count from
                // weekMissions[i].
                typeContentMission = arrDay[i];
                string mission = scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].mission[PlayerPrefs.GetInt("Language")];
                contentGoldMission[i].text = "" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].gold;
                switch (scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].dailyMission)
                {
                    case DailyMission.PassNLevel:
                        int passNLevel = PlayerPrefs.GetInt("CountPassLevel");
                        // The pass-level counter is zeroed on each new day, so only levels passed
                        // today count.
                        if (arrMission[i] == 0 && passNLevel >= scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + passNLevel + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + passNLevel + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        break;
                    // The watch-ads counter is zeroed on each new day, like the other daily
                    // counters.
                    case DailyMission.WatchAdsNTimes:
                        int watchAds = PlayerPrefs.GetInt("WatchAds");
                        if (arrMission[i] == 0 && watchAds >= scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + watchAds + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + watchAds + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.UnlockBow:
                        if (arrMission[i] == 0)
                        {
                            for (int j = 0; j < UIManager.instance.bowUnlockeds.Count; j++)
                            {
                                // Matches the slot's saved bow index against the unlocked list.
                                if (UIManager.instance.bowUnlockeds[j] == arrWeekMission[day])
                                {
                                    arrMission[i] = 1;
                                    isChange = true;
                                    break;
                                }
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + " " + UIManager.instance.bowUI[arrWeekMission[day]].nameBow + " bow<color=green>(1/1)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + " " + UIManager.instance.bowUI[arrWeekMission[day]].nameBow + " bow<color=red>(0/1)</color>";
                        }
                        break;
                    case DailyMission.UseNHeal:
                        int useNHeal = PlayerPrefs.GetInt("UseNHeal");
                        if (arrMission[i] == 0 && useNHeal >= scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + useNHeal + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + useNHeal + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.UseNShield:
                        int useNShield = PlayerPrefs.GetInt("UseNShield");
                        if (arrMission[i] == 0 && useNShield >= scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + useNShield + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + useNShield + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        break;
                    case DailyMission.WinAbsoluteNTime:
                        int winAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                        if (arrMission[i] == 0 && winAbsoluteNTime >= scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission)
                        {
                            arrMission[i] = 1;
                            isChange = true;
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + "<color=green>(" + winAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + "<color=red>(" + winAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[typeContentMission].countMission + ")</color>";
                        }
                        break;
                    // Same five-of-five rule as the first week. The label also carries the slot's
                    // day number.
                    case DailyMission.CompleteAllMission:
                        int countCompleteMission = 0;
                        if (arrMission[i] == 0)
                        {
                            for (int j = 0; j < arrMission.Length - 1; j++)
                            {
                                if (arrMission[j] > 0)
                                {
                                    countCompleteMission++;
                                }
                            }
                            if (countCompleteMission == 5)
                            {
                                arrMission[5] = 1;
                                isChange = true;
                            }
                        }
                        if (arrMission[i] > 0)
                        {
                            contentMission[i].text = mission + " " + (day + 1) + "<color=green>(5/5)</color>";
                        }
                        else
                        {
                            contentMission[i].text = mission + " " + (day + 1) + "<color=red>(" + countCompleteMission + "/" + 5 + ")</color>";
                        }
                        break;
                }
                switch (arrMission[i])
                {
                    case 0:
                        btnGetGiftMission[i].gameObject.SetActive(true);
                        lockMission[i].SetActive(true);
                        unLockMission[i].SetActive(false);
                        break;
                    case 1:
                        btnGetGiftMission[i].gameObject.SetActive(false);
                        lockMission[i].SetActive(false);
                        unLockMission[i].SetActive(true);
                        break;
                    case 2:
                        btnGetGiftMission[i].gameObject.SetActive(true);
                        lockMission[i].SetActive(false);
                        unLockMission[i].SetActive(true);
                        break;
                }
            }
        }
        // Writes back to the same key the slot was read from. Slot 6 and above share Day7, as in
        // the read.
        if (isChange)
        {
            switch (day)
            {
                case 0:
                    PlayerPrefsX.SetIntArray("Day1", arrMission);
                    break;
                case 1:
                    PlayerPrefsX.SetIntArray("Day2", arrMission);
                    break;
                case 2:
                    PlayerPrefsX.SetIntArray("Day3", arrMission);
                    break;
                case 3:
                    PlayerPrefsX.SetIntArray("Day4", arrMission);
                    break;
                case 4:
                    PlayerPrefsX.SetIntArray("Day5", arrMission);
                    break;
                case 5:
                    PlayerPrefsX.SetIntArray("Day6", arrMission);
                    break;
                default:
                    PlayerPrefsX.SetIntArray("Day7", arrMission);
                    break;
            }
        }
        // Week progress follows the day counter, not the slot shown: the slot index over 6. Day 10
        // gives 2 / 6, about 0.33, and day 7 or 14 gives 1.
        progressDay.fillAmount = (curDay % 7 + weekEnd * 7 - 1) / 6f;
        // All seven badges are refreshed from storage after today's changes have been saved above.
        for (int i = 0; i < 7; i++)
        {
            SetNotiImageGiftMission(i);
        }
    }

    /// <summary>
    /// Shows a slot's badge when any of its six missions is in state 1, met but unclaimed, and
    /// hides it otherwise. It reads storage only, so a goal met since the last evaluation does not
    /// light the badge until the slot is evaluated.
    /// </summary>
    public void SetNotiImageGiftMission(int day)
    {
        int[] arrMission = new int[6];
        int curDay = PlayerPrefs.GetInt("DayMission");
        switch (day)
        {
            case 0:
                arrMission = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                arrMission = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                arrMission = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                arrMission = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                arrMission = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                arrMission = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                arrMission = PlayerPrefsX.GetIntArray("Day7");
                break;
        }
        int checkNoti = 0;
        // Returns at the first state 1. Reaching the end means none of the six is 1, so checkNoti
        // is 6 and the badge is hidden. The fixed bound of 6 expects each saved array to hold six
        // entries.
        for (int i = 0; i < 6; i++)
        {
            if (arrMission[i] == 1)
            {
                notiGiftMission[day].SetActive(true);
                return;
            }
            else
            {
                checkNoti++;
            }
        }
        if (checkNoti == 6)
        {
            notiGiftMission[day].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the home-screen marker when any slot has a mission ready to claim. Today's slot is
    /// evaluated against live counters in memory, as in LoadDataMissionCurDay but without saving.
    /// Other slots count only states already stored as 1. The first hit returns with the marker
    /// shown; if none is found, the marker is hidden.
    /// </summary>
    public void UpdateMissionIconOnHome()
    {
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekEnd;
        if (curDay % 7 == 0)
        {
            weekEnd = 1;
        }
        else
        {
            weekEnd = 0;
        }
        if (curDay <= 7)
        {
            for (int i = 0; i < 7; i++)
            {
                int[] arrMission = new int[6];
                switch (i)
                {
                    case 0:
                        arrMission = PlayerPrefsX.GetIntArray("Day1");
                        break;
                    case 1:
                        arrMission = PlayerPrefsX.GetIntArray("Day2");
                        break;
                    case 2:
                        arrMission = PlayerPrefsX.GetIntArray("Day3");
                        break;
                    case 3:
                        arrMission = PlayerPrefsX.GetIntArray("Day4");
                        break;
                    case 4:
                        arrMission = PlayerPrefsX.GetIntArray("Day5");
                        break;
                    case 5:
                        arrMission = PlayerPrefsX.GetIntArray("Day6");
                        break;
                    default:
                        arrMission = PlayerPrefsX.GetIntArray("Day7");
                        break;
                }
                // Only today's slot is re-evaluated, so a goal met today lights the marker before
                // the board has been opened and the state saved.
                if (i == curDay - 1)
                {
                    for (int j = 0; j < arrMission.Length; j++)
                    {
                        // Each position is evaluated and then tested before the next one, so a
                        // newly met position returns at once.
                        if (arrMission[j] == 0)
                        {
                            switch (scriptableObjectMission.dataMissions[i].mission[j].dailyMission)
                            {
                                case DailyMission.BuyVipPack:
                                    if (PlayerPrefs.GetInt("IsVipAccess") == 1)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.Earngold:
                                    if (GameController.instance.maxGold >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.PlayMode2PlayerNTime:
                                    if (PlayerPrefs.GetInt("PlayMode2PlayerNTime") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.PlayModeCampainNTime:
                                    if (PlayerPrefs.GetInt("PlayModeCampainNTime") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.ReachLevel:
                                    if (GameController.instance.level >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.ShareGameNTime:
                                    if (PlayerPrefs.GetInt("ShareGameNTime") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockBow:
                                    for (int k = 0; k < UIManager.instance.bowUnlockeds.Count; k++)
                                    {
                                        if (UIManager.instance.bowUnlockeds[k] == scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                        {
                                            arrMission[j] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                // Uses the same level bonus as LoadDataMissionCurDay, so the
                                // marker and the board agree on this count.
                                case DailyMission.UnlockNBow:
                                    int unlockNBow = UIManager.instance.bowUnlockeds.Count;
                                    for (int j2 = 0; j2 < UpgradeManager.instance.bowLevel.Length; j2++)
                                    {
                                        switch (UpgradeManager.instance.bowLevel[j2])
                                        {
                                            case 1:
                                                unlockNBow += 3;
                                                break;
                                            case 2:
                                                unlockNBow += 6;
                                                break;
                                            case 3:
                                                unlockNBow += 9;
                                                break;
                                            case 4:
                                                unlockNBow += 12;
                                                break;
                                            case 5:
                                                unlockNBow += 15;
                                                break;
                                            case 6:
                                                unlockNBow += 18;
                                                break;
                                        }
                                    }
                                    if (unlockNBow >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockNOutfit:
                                    if (UIManager.instance.outfitUnlockeds.Count >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockOutfit:
                                    for (int k = 0; k < UIManager.instance.outfitUnlockeds.Count; k++)
                                    {
                                        if (UIManager.instance.outfitUnlockeds[k] == scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                        {
                                            arrMission[j] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                case DailyMission.UseNHeal:
                                    if (PlayerPrefs.GetInt("UseNHeal") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.UseNShield:
                                    if (PlayerPrefs.GetInt("UseNShield") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.WinAbsoluteNTime:
                                    if (PlayerPrefs.GetInt("WinAbsoluteNTime") >= scriptableObjectMission.dataMissions[i].mission[j].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                // Any earlier position at 1 would already have returned. At this
                                // point the count therefore finds only claimed missions, and five
                                // claimed ones give a hit here.
                                case DailyMission.CompleteAllMission:
                                    int countCompleteMission = 0;
                                    for (int j2 = 0; j2 < arrMission.Length - 1; j2++)
                                    {
                                        if (arrMission[j2] > 0)
                                        {
                                            countCompleteMission++;
                                        }
                                    }
                                    if (countCompleteMission == 5)
                                    {
                                        arrMission[5] = 1;
                                    }
                                    break;
                            }
                        }
                        if (arrMission[j] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
                else
                {
                    // Slots other than today's count only stored states.
                    for (int j = 0; j < arrMission.Length; j++)
                    {
                        if (arrMission[j] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            int[] arrDay;
            int[] arrWeekMission = PlayerPrefsX.GetIntArray("CountMission");
            for (int i = 0; i < 7; i++)
            {
                int[] arrMission = new int[6];
                switch (i)
                {
                    case 0:
                        arrMission = PlayerPrefsX.GetIntArray("Day1");
                        break;
                    case 1:
                        arrMission = PlayerPrefsX.GetIntArray("Day2");
                        break;
                    case 2:
                        arrMission = PlayerPrefsX.GetIntArray("Day3");
                        break;
                    case 3:
                        arrMission = PlayerPrefsX.GetIntArray("Day4");
                        break;
                    case 4:
                        arrMission = PlayerPrefsX.GetIntArray("Day5");
                        break;
                    case 5:
                        arrMission = PlayerPrefsX.GetIntArray("Day6");
                        break;
                    case 6:
                        arrMission = PlayerPrefsX.GetIntArray("Day7");
                        break;
                }
                // Day 8 onward: same slot formula as elsewhere. The variant for each position is
                // read from that slot's Day*Week array.
                if (i == curDay % 7 + weekEnd * 7 - 1)
                {
                    int typeContentMission = 0;
                    arrDay = new int[6];
                    switch (i)
                    {
                        case 0:
                            arrDay = PlayerPrefsX.GetIntArray("Day1Week");
                            break;
                        case 1:
                            arrDay = PlayerPrefsX.GetIntArray("Day2Week");
                            break;
                        case 2:
                            arrDay = PlayerPrefsX.GetIntArray("Day3Week");
                            break;
                        case 3:
                            arrDay = PlayerPrefsX.GetIntArray("Day4Week");
                            break;
                        case 4:
                            arrDay = PlayerPrefsX.GetIntArray("Day5Week");
                            break;
                        case 5:
                            arrDay = PlayerPrefsX.GetIntArray("Day6Week");
                            break;
                        case 6:
                            arrDay = PlayerPrefsX.GetIntArray("Day7Week");
                            break;
                    }
                    for (int j = 0; j < arrMission.Length; j++)
                    {
                        typeContentMission = arrDay[j];
                        if (arrMission[j] == 0)
                        {
                            switch (scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].dailyMission)
                            {
                                case DailyMission.PassNLevel:
                                    if (PlayerPrefs.GetInt("CountPassLevel") >= scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.WatchAdsNTimes:
                                    if (PlayerPrefs.GetInt("WatchAds") >= scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                // Compares against the slot's bow index in CountMission, indexed
                                // by slot i.
                                case DailyMission.UnlockBow:
                                    for (int k = 0; k < UIManager.instance.bowUnlockeds.Count; k++)
                                    {
                                        if (UIManager.instance.bowUnlockeds[k] == arrWeekMission[i])
                                        {
                                            arrMission[j] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                case DailyMission.UseNHeal:
                                    if (PlayerPrefs.GetInt("UseNHeal") >= scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.UseNShield:
                                    if (PlayerPrefs.GetInt("UseNShield") >= scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.WinAbsoluteNTime:
                                    if (PlayerPrefs.GetInt("WinAbsoluteNTime") >= scriptableObjectWeekMission.weekMissions[j].contentWeekMissions[typeContentMission].countMission)
                                    {
                                        arrMission[j] = 1;
                                    }
                                    break;
                                case DailyMission.CompleteAllMission:
                                    int countCompleteMission = 0;
                                    for (int j2 = 0; j2 < arrMission.Length - 1; j2++)
                                    {
                                        if (arrMission[j2] > 0)
                                        {
                                            countCompleteMission++;
                                        }
                                    }
                                    if (countCompleteMission == 5)
                                    {
                                        arrMission[5] = 1;
                                    }
                                    break;
                            }
                        }
                        if (arrMission[j] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < arrMission.Length; j++)
                    {
                        if (arrMission[j] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }
        // Reached only when no slot has a claimable mission.
        haveGiftMission.SetActive(false);
    }

    /// <summary>
    /// Recomputes the total reward score from storage. Every mission in state 2 across the seven
    /// slots adds its score, from the fixed table in the first week or from the saved variant after
    /// it. It then updates the bar and label out of 1000 and sets the reward button and animation.
    /// </summary>
    public void LoadScoreReward()
    {
        int sumScoreReward = 0;
        int curDay = PlayerPrefs.GetInt("DayMission");
        int[] arrMission = PlayerPrefsX.GetIntArray("Day1");
        // The weekly variant arrays are read every time but indexed only after day 7, once
        // SetNewMission has written them.
        int[] arrMissionWeek = PlayerPrefsX.GetIntArray("Day1Week");
        int missionWeek = 0;
        for (int i = 0; i < arrMission.Length; i++)
        {
            // Only claimed missions (state 2) count. Met but unclaimed missions add nothing until
            // they are claimed.
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    // The slot number is fixed per block. This block covers slot 0 and the
                    // following blocks cover slots 1 to 6.
                    sumScoreReward += scriptableObjectMission.dataMissions[0].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day2");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day2Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[1].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day3");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day3Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[2].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day4");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day4Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[3].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day5");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day5Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[4].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day6");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day6Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[5].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        arrMission = PlayerPrefsX.GetIntArray("Day7");
        arrMissionWeek = PlayerPrefsX.GetIntArray("Day7Week");
        for (int i = 0; i < arrMission.Length; i++)
        {
            if (arrMission[i] > 1)
            {
                if (curDay <= 7)
                {
                    sumScoreReward += scriptableObjectMission.dataMissions[6].mission[i].score;
                }
                else
                {
                    missionWeek = arrMissionWeek[i];
                    sumScoreReward += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[missionWeek].score;
                }
            }
        }
        // 650 claimed points show 650/1000 and fill the bar to 0.65.
        progressRewardTxt.text = sumScoreReward + "/1000";
        curScoreReward = sumScoreReward;
        progressReward.fillAmount = sumScoreReward / 1000f;
        // IsRewarded is set on claim and cleared by SetNewMission, so the reward can be unlocked
        // once per weekly set. At 1000 or more, the button is enabled, the board's skeleton loops
        // in-time, and CanReward is saved as 1.
        if (PlayerPrefs.GetInt("IsRewarded") == 0)
        {
            if (curScoreReward >= 1000)
            {
                rewardBtn.color = Color.white;
                rewardBtn.raycastTarget = true;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "in-time", true);
                PlayerPrefs.SetInt("CanReward", 1);
            }
            else
            {
                // Locked look: lockGift's color at half alpha, with raycasts off so the button
                // receives no taps.
                rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
                rewardBtn.raycastTarget = false;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            }
        }
        else
        {
            // Once the reward has been taken, the button stays locked whatever the score, until
            // SetNewMission clears IsRewarded.
            rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
            skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            rewardBtn.raycastTarget = false;
        }
    }

    /// <summary>
    /// Waits 2 s, then moves the bar and label from prevProgress toward curProgress in ten steps
    /// 0.02 s apart. It finally sets the reward button the same way LoadScoreReward does. The
    /// caller updates curScoreReward before starting it, because the final check reads that field
    /// rather than curProgress.
    /// </summary>
    public IEnumerator SetAnimProgressReward(int curProgress, int prevProgress)
    {
        yield return new WaitForSeconds(2f);
        // After the delay, the bar is set back to the old value and then climbs from there.
        progressReward.fillAmount = prevProgress / 1000f;
        int startProgress = prevProgress;
        progressRewardTxt.text = startProgress + "/1000";
        // The label step is (curProgress - startProgress) / 10 with integer division. From 300 to
        // 350 the step is 5, so the label reads 305, 310, up to 350, and the fill rises by 0.005
        // each step.
        int count = 10;
        for (int i = 0; i < count; i++)
        {
            // Clamps so the label never passes curProgress.
            if (prevProgress + (curProgress - startProgress) / count > curProgress)
            {
                prevProgress = curProgress;
            }
            else
            {
                prevProgress += (curProgress - startProgress) / count;
            }
            progressRewardTxt.text = prevProgress + "/1000";
            // Caps the fill at curProgress / 1000 when the next step would reach past it.
            if (progressReward.fillAmount + (curProgress - prevProgress) / 1000f / count > curProgress / 1000f)
            {
                progressReward.fillAmount = curProgress / 1000f;
            }
            else
            {
                progressReward.fillAmount += (curProgress - startProgress) / 1000f / count;
            }
            yield return new WaitForSeconds(0.02f);
        }
        // The final state mirrors LoadScoreReward, so reaching 1000 through a claim enables the
        // button without reopening the board.
        if (PlayerPrefs.GetInt("IsRewarded") == 0)
        {
            if (curScoreReward >= 1000)
            {
                rewardBtn.color = Color.white;
                rewardBtn.raycastTarget = true;
                PlayerPrefs.SetInt("CanReward", 1);
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "in-time", true);
            }
            else
            {
                rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
                rewardBtn.raycastTarget = false;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            }
        }
        else
        {
            rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
            rewardBtn.raycastTarget = false;
            skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
        }
    }

    /// <summary>
    /// Opens the reward panel, plays its in-time animation once and hides the board. The claim
    /// itself happens in PressedClaimGiftDailyMission.
    /// </summary>
    public void PressedRewardButton()
    {
        GetGiftDailyMissionPanel.SetActive(true);
        skeletonGraphicGetGiftPanel.AnimationState.SetAnimation(0, "in-time", false);
        dailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Grants the 1000-point reward: 15 heals and 15 shields, saved at once, a 5000-coin effect,
    /// bow 34 equipped and saved, and three copies of bow 34. Setting IsRewarded to 1 keeps the
    /// button locked until SetNewMission clears it.
    /// </summary>
    public void PressedClaimGiftDailyMission()
    {
        GameController.instance.heal += 15;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
        GameController.instance.shield += 15;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
        // The coin amount goes through UIManager's effect coroutine, started on this component.
        StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(5000, true));
        GameController.instance.currentBow = 34;
        PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
        PlayerPrefs.SetInt("IsRewarded", 1);
        // Each pass adds one list entry and one piece, so the list gains three entries of 34 and
        // bowPiece[34] rises by 3. Those entries count toward bow-count missions, which use the
        // list length.
        for (int i = 0; i < 3; i++)
        {
            UIManager.instance.bowUnlockeds.Add(34);
            UpgradeManager.instance.bowPiece[34]++;
        }
        // Saves the whole unlocked list so the added entries persist.
        PlayerPrefsX.SetIntArray("BowUnlocked", UIManager.instance.bowUnlockeds.ToArray());
        rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
        rewardBtn.raycastTarget = false;
        GetGiftDailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Starts a new weekly set. It clears the reward flags and zeroes all seven slot arrays. For
    /// each slot it draws a content variant for each of the six positions and, for position 1, a
    /// bow index from a pool chosen by that variant. The results go to Day1Week..Day7Week and
    /// CountMission.
    /// </summary>
    public void SetNewMission()
    {
        Debug.Log("Set New Mission");
        // Clearing IsRewarded lets LoadScoreReward unlock the reward again. IsRewarded300Point is
        // cleared alongside it.
        PlayerPrefs.SetInt("IsRewarded", 0);
        PlayerPrefs.SetInt("IsRewarded300Point", 0);
        // One zero array is written to all seven keys, dropping every state, claimed or not, so
        // LoadScoreReward starts again from 0.
        int[] arrMission = new int[6];
        PlayerPrefsX.SetIntArray("Day1", arrMission);
        PlayerPrefsX.SetIntArray("Day2", arrMission);
        PlayerPrefsX.SetIntArray("Day3", arrMission);
        PlayerPrefsX.SetIntArray("Day4", arrMission);
        PlayerPrefsX.SetIntArray("Day5", arrMission);
        PlayerPrefsX.SetIntArray("Day6", arrMission);
        PlayerPrefsX.SetIntArray("Day7", arrMission);
        // countMission holds one bow index per slot. A slot whose position-1 variant is outside
        // 0..4 keeps 0.
        int[] countMission = new int[7];
        int[] arrTypeContentMission = new int[6];

        // Bow pools by variant: variant 0 uses bows 1..5, 1 uses 6..11, 2 uses 12..17, 3 uses
        // 18..23 and 4 uses 24..29. Picks are with replacement, so two slots can get the same bow.
        List<int> bowMission0 = new List<int>();
        for (int i = 1; i < 6; i++)
        {
            bowMission0.Add(i);
        }
        List<int> bowMission1 = new List<int>();
        for (int i = 6; i < 12; i++)
        {
            bowMission1.Add(i);
        }
        List<int> bowMission2 = new List<int>();
        for (int i = 12; i < 18; i++)
        {
            bowMission2.Add(i);
        }
        List<int> bowMission3 = new List<int>();
        for (int i = 18; i < 24; i++)
        {
            bowMission3.Add(i);
        }
        List<int> bowMission4 = new List<int>();
        for (int i = 24; i < 30; i++)
        {
            bowMission4.Add(i);
        }
        for (int k = 0; k < 7; k++)
        {
            for (int i = 0; i < 6; i++)
            {
                int rd = 0;
                // Unity's integer Range excludes its upper bound, so the variant is a valid index
                // into that position's list.
                arrTypeContentMission[i] = UnityEngine.Random.Range(0, scriptableObjectWeekMission.weekMissions[i].contentWeekMissions.Count);
                // Only position 1 draws a bow. Its variant value picks the pool, so the variant
                // order in weekMissions[1] decides which bow range each variant asks for.
                if (i == 1)
                {
                    switch (arrTypeContentMission[i])
                    {
                        case 0:
                            rd = UnityEngine.Random.Range(0, bowMission0.Count);
                            countMission[k] = bowMission0[rd];
                            break;
                        case 1:
                            rd = UnityEngine.Random.Range(0, bowMission1.Count);
                            countMission[k] = bowMission1[rd];
                            break;
                        case 2:
                            rd = UnityEngine.Random.Range(0, bowMission2.Count);
                            countMission[k] = bowMission2[rd];
                            break;
                        case 3:
                            rd = UnityEngine.Random.Range(0, bowMission3.Count);
                            countMission[k] = bowMission3[rd];
                            break;
                        case 4:
                            rd = UnityEngine.Random.Range(0, bowMission4.Count);
                            countMission[k] = bowMission4[rd];
                            break;
                    }
                }
            }
            // arrTypeContentMission is refilled for every slot and saved under that slot's key
            // before the next slot overwrites it.
            switch (k)
            {
                case 0:
                    PlayerPrefsX.SetIntArray("Day1Week", arrTypeContentMission);
                    break;
                case 1:
                    PlayerPrefsX.SetIntArray("Day2Week", arrTypeContentMission);
                    break;
                case 2:
                    PlayerPrefsX.SetIntArray("Day3Week", arrTypeContentMission);
                    break;
                case 3:
                    PlayerPrefsX.SetIntArray("Day4Week", arrTypeContentMission);
                    break;
                case 4:
                    PlayerPrefsX.SetIntArray("Day5Week", arrTypeContentMission);
                    break;
                case 5:
                    PlayerPrefsX.SetIntArray("Day6Week", arrTypeContentMission);
                    break;
                case 6:
                    PlayerPrefsX.SetIntArray("Day7Week", arrTypeContentMission);
                    break;
            }
        }
        // Saved once all seven slots are drawn. LoadDataMission, LoadDataMissionCurDay and
        // UpdateMissionIconOnHome read it by slot index.
        PlayerPrefsX.SetIntArray("CountMission", countMission);
    }
    #endregion
}
