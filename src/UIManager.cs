/*
 * Runs the menu, store, reward and end-of-match screens of a bow game as one scene-wide singleton.
 * It reads and writes player progress through PlayerPrefs, PlayerPrefsX and the GameController,
 * UpgradeManager and Manager singletons. Start rebuilds the unlocked bow and outfit lists and the
 * boss roster from saved arrays, refreshes texts and icons, and then calls OnHome to compute the
 * menu progress bars and badges. Button handlers switch screens by toggling GameObjects. Paid or
 * ad-gated actions pass a UnityEvent or UnityStringEvent callback to BridgeController, so their
 * rewards run only when that callback fires. The boss-roster prize spin is a small state machine
 * split between coroutines and Update, and it shares curGift, rd and giftRewarded across them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using Spine.Unity;


/// <summary>
/// Scene singleton whose inspector fields reference the panels, texts and images it drives. Most of
/// its state lives in GameController and PlayerPrefs, and this class mirrors that state into the UI
/// and writes it back after purchases, upgrades and rewards.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run and left unchanged by later copies. Other code, and this class
    /// itself in EffectScoreModeCampainPanel, reaches the manager through this reference.
    /// </summary>
    public static UIManager instance;
    public GameObject bgMainPanel, bgInGame;
    public Transform canvas;
    /// <summary>
    /// ChangeBGInGame walks cloudImg1 and indexes cloudImg2 with the same counter, so cloudImg2
    /// needs at least as many entries as cloudImg1.
    /// </summary>
    public Image[] cloudImg1, cloudImg2;
    /// <summary>
    /// Colour palette for the upgrade panel title. PressedUpgraBowBowStore indexes it with
    /// ceil((level + 1) / 5), so target levels 1 to 5 use entry 1 and levels 6 to 10 use entry 2.
    /// </summary>
    public Color[] colorLevelUpgrade;
    /// <summary>
    /// enoughUpgrade tints an upgrade button the player can press, and notCanUpgrade tints one that
    /// is disabled for lack of gold, lack of pieces or the level cap.
    /// </summary>
    public Color enoughUpgrade, canUpgrade, notCanUpgrade;

    [Header("Panel")]
    public GameObject mainPanel;
    /// <summary>
    /// Screen roots that the Pressed* handlers switch between by calling SetActive; moving between
    /// screens means hiding one root and showing another.
    /// </summary>
    public GameObject takePhotoPanel, settingPanel, vipAccessPanel, blackListPanel, coinStorePanel, completeBlackListPanel, outfitPanel, bowStorePanel, modeCampainPanel, endLoseModeCampainPanel, endWinModeCampainPanel, mode2PlayerPanel, endgamePvPPanel, getNewWeaponPanel;
    /// <summary>
    /// Popups shown over the current screen. EffectGoldGiftPanel shows the text in
    /// goldAddEffectGoldGift and is reused by every gold reward in this class.
    /// </summary>
    public GameObject goldPanel, EffectGoldGiftPanel, starterPackPanel, noelPackPanel, revivePanel, upgradeBowPanel, ratePanel, watchAdsBonusPanel, getVideoRewardPanel, recompensePanel;


    [Header("AnimatorPanel")]
    public Animator vipAccessAnim;
    public Animator takePhotoAnim, endgamePvPAnim;

    [Header("MainPanel")]
    public Text goldTxtMainPanel, levelTxtMainPanel, bestScoreTxtMainPanel;
    /// <summary>
    /// Countdown until the free gift, written as "MM SS" by SetTimeGiftText.
    /// </summary>
    public Text timeGiftTxt;
    /// <summary>
    /// While false, SetTimeGiftText keeps adding elapsed fixed-step time to the saved "TimeGift"
    /// counter.
    /// </summary>
    private bool isGiftCollected;
    /// <summary>
    /// Seconds left before the gift opens, recomputed on each fixed step while the main panel is
    /// visible; zero or below means the gift can be claimed.
    /// </summary>
    private int timeGiftCur;
    /// <summary>
    /// Minutes between gifts, loaded from "TimeOfGift" in Awake. PressedGiftBtnMainPanel raises it
    /// 5 to 10 to 15 to 20 as gifts are claimed.
    /// </summary>
    [SerializeField] private int timeGift;
    /// <summary>
    /// Its raycastTarget is switched on only while the gift is ready, which is what makes the gift
    /// button clickable.
    /// </summary>
    public Image giftMainPanel;
    public GameObject vipAccessMainPanel;
    public GameObject vipAccessContentMainPanel, proAccessContentMainPanel, masterAccessContentMainPanel;
    public Transform goldMainPanel;
    public ParticleSystem goldEffectMainPanel;
    public Image progressBlackListMainPanel, progressOutfitMainPanel, progressBowStoreMainPanel;
    /// <summary>
    /// Spine graphic that loops "open" while the gift is ready and "idle" while it counts down.
    /// </summary>
    public SkeletonGraphic giftAnim;
    /// <summary>
    /// Prevents SetGiftBtnMainPanel from restarting the looping Spine animation on every fixed
    /// step. SetTimeGiftText clears it once on each change between waiting and ready.
    /// </summary>
    private bool isRunGiftAnim;
    /// <summary>
    /// State last chosen by SetGiftBtnMainPanel; SetTimeGiftText compares against it to spot the
    /// moment the countdown crosses zero in either direction.
    /// </summary>
    private StateGift stateGift;
    /// <summary>
    /// Badges switched by OnHome from SetNoticeBowStorePanel and SetNoticeOutfitStorePanel.
    /// </summary>
    public GameObject noticeBowStore, noticeOutfitStore;

    [Header("BlackList")]
    public GameObject contentBlackList;
    /// <summary>
    /// Parent of the roster rows; OnStartBlackListPanel destroys its children and builds new rows
    /// on every opening.
    /// </summary>
    public Transform contentParentBlackList;
    public GameObject rewardBtnBlackList;

    [Header("Coin Store")]
    public GameObject itemTabShadowCoinStore, coinTabShadowCoinStore, itemTabCoinStore, coinTabCoinStore;
    public GameObject scrollItemCoinStore, scrollCoinCoinStore;

    [Header("SettingPanel")]
    public Text controlTxtSettingPanel;
    public Text languageTxtSettingPanel;
    /// <summary>
    /// Two-entry arrays indexed by the 0/1 sound or music flag: the entry at the flag is hidden and
    /// the other shown.
    /// </summary>
    public GameObject[] soundSettingPanel, musicSettingPanel;
    public Text fbTxtSettingPanel;
    public Image fbImgSettingPanel;
    public Text insTxtSettingPanel;
    public Image insImgSettingPanel;
    public Transform vipTfSettingPanel;
    /// <summary>
    /// Hidden once a tier above VIP is the next offer, or when no tier is left to sell.
    /// </summary>
    public Text vipAccessSettingPanel;


    [Header("VipAccess Panel")]
    public int curBenefitVipAccess = 0;
    /// <summary>
    /// Refreshes done on the roster completion screen; from the fourth refresh on, RefreshBonus
    /// rolls from a doubled gold range.
    /// </summary>
    private int countRefresh = 0;
    /// <summary>
    /// Scroll content holding four benefit slides; the wrap handlers move slides along x so the
    /// carousel appears endless.
    /// </summary>
    public RectTransform contentVipAccess;
    /// <summary>
    /// Anchored positions of the first four slides, captured in Start so ResetVipAccessScroll can
    /// put them back.
    /// </summary>
    private Vector3[] startAnchorVipContentChild = new Vector3[4];
    /// <summary>
    /// x position of the slide currently furthest right; the wrap handlers place a recycled slide
    /// relative to it and then update it.
    /// </summary>
    public float lastAxisContent;
    public GameObject outerGlowArmor, infoArmor, outerGlowDailyGift, infoDailyGift, outerGlowMoney, infoMoney, outerGlowRemoveAds, infoRemoveAds;
    public SkeletonGraphic animVipPanel;

    /// <summary>
    /// Whole calendar days between today and the saved VIP date, computed by CheckNoAds.
    /// </summary>
    [HideInInspector] public int lastOpenedDaysVIP = 0;

    #region Outfit-Store-Panel
    [Header("OutfitPanel")]
    public Color[] colorLevelHp;
    /// <summary>
    /// Ten segment images per stat, coloured one per entry of
    /// CaculateProgressDamageAndHPOutfitStore's result.
    /// </summary>
    public Image[] progressDamageOutfitStore, progressHpOutfitStore;
    public Transform outfitSelectedImgOutfitPanel, bowSelectedImgOutfitPanel, arrowSelectedImgOutfitPanel;
    public Text outfitSelectedTxtOutfitPanel;
    public Transform contentOutfitPanel;
    public SkeletonAnimation stickManAnim;
    [HideInInspector] public int outfitSelected;
    public GameObject infoObjOutfitPanel;
    public Color useColorOutfitPanel;
    /// <summary>
    /// Queue of outfits whose unlock is still to be announced. UpdateListOutfitUnlockeds fills it,
    /// and the equip and no-thanks handlers remove the head and show the next one.
    /// </summary>
    private List<AccessoryUI> newOutfits = new List<AccessoryUI>();
    /// <summary>
    /// Slot currently highlighted in the outfit grid; its colour is restored through
    /// SetColorShopSlot before another slot is highlighted.
    /// </summary>
    public AccessoryUI curOutfitSelectedOutfitPanel;
    public GameObject infoCharOutfitPanel;
    public Image progressInfoCharOutfitPanel;
    public Text missionInfoCharOutfitPanel, progressTxtInfoOutfitPanel;
    /// <summary>
    /// One-based ID of the outfit last announced; PressedEquipGetNewWeaponPanel subtracts 1 to get
    /// the outfit index.
    /// </summary>
    private int idCurrentOutfitUnlock;

    //Watch Ads
    public GameObject watchAdsOutfitPanel;

    //Upgrade
    public Image progressDmgOutfit, progressHpOutfit, upgradeBtnOutfitStore;
    /// <summary>
    /// Shows the upgrade price, or "COMING SOON" at the level cap or with no outfit selected.
    /// </summary>
    public Text goldEnoughUpgradeOutfitStore;

    #endregion

    #region Bow-StorePanel
    [Header("BowStorePanel")]
    public Image[] progressDamageBowStore, progressHealthBowStore;
    public Transform outfitSelectedImgBowStorePanel;
    public Text bowSelectedTxtBowStorePanel;
    public Transform contentBowStorePanel;
    /// <summary>
    /// Bow last pressed in the bow store; GetBowUnlockBowStorePanel refreshes the upgrade widgets
    /// for this bow.
    /// </summary>
    [HideInInspector] public int bowSelected;
    public GameObject infoObjBowStorePanel;
    public GameObject infoCharBowStorePanel;
    public Image infoBowBowStorePanel;
    public Text infoDamageBowStorePanel, infoRangeBowStorePanel, infoNameBowStorePanel;
    /// <summary>
    /// Second upgrade button, on the info popup, kept in the same state as upgradeBtnBowStore.
    /// </summary>
    public Image infoUpgradeBtnBowStore;
    /// <summary>
    /// Copy of the piece counter shown in the info popup.
    /// </summary>
    public Text infoPieceBowBowStore;

    //Select
    public Transform weaponSelectedBowStore;

    //Get Bow
    private int idCurrentBowUnlock;

    //Watch Bow Ads
    public GameObject watchAdsBowStorePanel;

    //Upgrade
    public Image progressDmgBowStore, progressHpBowStore, upgradeBtnBowStore;
    /// <summary>
    /// Five arrow icons, of which SetValueInfoBowSelecetedBowStorePanel shows one, two or three to
    /// match how many arrows the bow fires.
    /// </summary>
    public Image[] amountArrowBowStore;
    public Text pieceBowBowStore;

    //Select Weapon
    public Transform bowParentSelectedBowStore;
    public Transform arrowParentSelectedBowStore;
    /// <summary>
    /// Animator whose BowUIAnim component replays the preview move after the preview changes.
    /// </summary>
    public Animator animBowSelectedBowStore;
    #endregion

    #region
    [Header("ModeCampainPanel")]
    public Text scoreTxtModeCampainPanel;
    public Text levelTxtModeCampainPanel;
    public Text healTxtModeCampainPanel;
    public GameObject healValueTxtModeCampainPanel;
    public Image healImgModeCampainPanel;
    public Text shieldTxtModeCampainPanel;
    public GameObject shieldValueTxtModeCampainPanel;
    public Image shieldImgModeCampainPanel;
    /// <summary>
    /// Experience bar for the current level and the player's health bar.
    /// </summary>
    public Image progressBarModeCampainPanel, healthBarModeCampainPanel;
    /// <summary>
    /// On-screen item controls, placed at startPosItem or its x-mirror according to the control
    /// setting.
    /// </summary>
    public Transform item;
    /// <summary>
    /// World position of item captured in Start, before any mode moves it, so both control layouts
    /// derive from the same point.
    /// </summary>
    private Vector3 startPosItem;
    /// <summary>
    /// Boss intro object; its first child is shown by OnBossStartAppear and hidden by
    /// OnBossEndAppear.
    /// </summary>
    public GameObject animBoss;
    public Text nameBoss;
    public GameObject startHintFire1, endHintFire1, startHintFire2, endHintFire2;
    public LineRenderer lineHintFire1, lineHintFire2;
    /// <summary>
    /// Tutorial animator, hidden when a campaign starts while isPlayTutorial is 1.
    /// </summary>
    public Animator animTutorial;
    public GameObject tay0, tay1;
    /// <summary>
    /// Shown next to the heal and shield buttons whenever the player holds none of that item.
    /// </summary>
    public GameObject valueHealModeCampain, valueShieldModeCampain;

    #endregion

    #region 
    [Header("Mode2PlayerPanel")]
    public Text scorePlayer1TxtMode2Player;
    public Text scorePlayer2TxtMode2Player;
    public Text timeMode2PlayerTxt;
    #endregion

    #region 
    [Header("EndLoseGameModeCampain")]
    public Text scoreTxtEndLoseGameModeCampain;
    public Text levelTxtEndLoseGameModeCampain;
    public GameObject watchAdsLoseGame;
    public Image bannerEndLoseGame;
    public GameObject iconFalconLosePanel;
    #endregion

    #region 
    [Header("EndWinGameModeCampain")]
    public Text scoreTxtEndWinGameModeCampain;
    public Text levelTxtEndWinGameModeCampain, nameNextBossEndWinGameModeCampain;
    public GameObject fxWin;
    public Image[] skinStickManEndWinGameModeCampain;
    public GameObject watchAdsWinGame;
    #endregion

    #region 
    [Header("Endgame ModePvP")]
    public Text noticeEndgameModePvP;
    public Text score1EndPvP, score2EndPvP, headShot1EndPvP, headShot2EndPvP;
    #endregion

    #region 
    [Header("CompleteBlackList")]
    public GameObject bowCompleteBlackList;
    /// <summary>
    /// Index into bowUI of the bow in the fifth prize slot, rolled from 1 to 11 because
    /// Random.Range excludes its integer maximum.
    /// </summary>
    private int rdBowCompleteBlackList;
    /// <summary>
    /// Five prize-slot highlights; the spin lights gift[curGift % 5], so slots 0 to 3 are gold and
    /// slot 4 is the bow.
    /// </summary>
    public Image[] gift;
    public GameObject[] giftRewardedImg;
    /// <summary>
    /// Base gold for the four gold slots, copied into curGoldBonus at each completion and scaled by
    /// RefreshBonus.
    /// </summary>
    [SerializeField] private int[] goldBonus;
    /// <summary>
    /// Current gold per slot, sized to four in Awake; OnCompleteBlackListPanel copies goldBonus
    /// into it, so goldBonus must have no more than four entries.
    /// </summary>
    private int[] curGoldBonus;
    /// <summary>
    /// Texts for the four gold amounts.
    /// </summary>
    [SerializeField] private Text[] goldBonusTxt;
    /// <summary>
    /// While true, Update steps the spin every 0.1 seconds.
    /// </summary>
    public bool isRandomGift;
    /// <summary>
    /// Step counter of the spin; curGift % 5 is the lit slot and its value at the end is the prize.
    /// </summary>
    private int curGift;
    /// <summary>
    /// Time gathered since the last spin step.
    /// </summary>
    private float curTime;
    /// <summary>
    /// Range for the first draw of rd, which RandomGiftCompleteBlackList then replaces with a
    /// weighted choice.
    /// </summary>
    [SerializeField] private int minRd, maxRd;
    /// <summary>
    /// Number of steps the current spin runs before stopping.
    /// </summary>
    private int rd;
    /// <summary>
    /// Slot won by the last spin, skipped when the player spins again; -2 means no prize yet, a
    /// value no slot index can match.
    /// </summary>
    [SerializeField] private int giftRewarded;
    /// <summary>
    /// True while the single respin is still available for this completion.
    /// </summary>
    private bool isSpinAgain;
    /// <summary>
    /// Refresh choices: free once per install, then paid with a rewarded ad; claim and refresh are
    /// started at scale zero.
    /// </summary>
    public GameObject freeRefreshCompleteBlackList, watchAdsRefreshCompleteBlackList, claimCompleteBlackList, refreshCompleteBlackList;
    /// <summary>
    /// Trade offer shown after a spin, swapping the prize for an upgraded one through a rewarded
    /// ad.
    /// </summary>
    public GameObject tradeCompleteBlackList;
    /// <summary>
    /// Coin icons on each side of the trade, used when the prize or the offer is gold.
    /// </summary>
    public GameObject coinFromTrade, coinToTrade;
    /// <summary>
    /// Bow previews on each side of the trade, used when the prize is the slot-4 bow or the offer
    /// is the next ad-bonus bow.
    /// </summary>
    public Transform bowFromTrade, bowToTrade;
    public Transform bowToTradeParent;
    public GameObject spinAgain;
    public GameObject spinCompleteBlackList, backCompleteBlackList;
    public Transform contentCompleteBlackList;
    public Animator animCompleteBlackList;
    #endregion

    #region 
    public Transform newBowGetNewWeaponPanel;
    public GameObject newBowPanel, effectNewBow;
    public Text nameNewWeapon;
    /// <summary>
    /// Tells the new-reward popup handlers whether the popup announces a bow (true) or an outfit
    /// (false).
    /// </summary>
    public bool isEquipBow;
    #endregion 

    #region
    public GameObject iconStarterPack;
    public GameObject iconNoelPack;
    #endregion

    #region
    [Header("EffectGoldGift")]
    public Text goldAddEffectGoldGift;
    public ParticleSystem effectGoldGoldGift;
    #endregion

    #region
    public Text nameNewOutfitNotiPanel;
    #endregion

    #region
    [Header("Upgrade Panel")]
    public Transform bowParentUpgradePanel;
    public Transform arrowParentUpgradePanel;
    public Text nameUpgradePanel, damageAddedTxtUpgradePanel;
    #endregion

    #region
    [Header("WatchAdsBonusPanel")]
    public Transform[] bowParentWatchAdsBonusPanel;
    
    /// <summary>
    /// Per-tier glow and tab button; the current tab runs a scale tween through TweenUI.
    /// </summary>
    public GameObject[] glowBtntWatchAdsBonusPanel, btnTabWatchAdsBonusPanel;
    /// <summary>
    /// Per-tier claimed and unclaimed markers; tiers below countWatchAdsBonus show the unclaimed
    /// one.
    /// </summary>
    public GameObject[] claimTabWatchAdsBonusPanel, unClaimTabWatchAdsBonusPanel;
    /// <summary>
    /// Five indices into bowUI, one bow per ad-bonus tier. OnStartWatchAdsBonusPanel loads them
    /// from "IDBowBonusWatAdsBonusPanel", or rolls and saves them when none are stored.
    /// </summary>
    public int[] idBowBonusWatAdsBonusPanel;
    /// <summary>
    /// Tab on view in the ad-bonus panel, from 0 to 4; the arrow buttons are hidden at the ends so
    /// it stays in range.
    /// </summary>
    private int curBonusWatAdsBonusPanel = 0;

    /// <summary>
    /// Cover and message shown over tiers that cannot be claimed yet; raycastWatchAdsBonusPanel's
    /// raycastTarget decides whether the claim button works.
    /// </summary>
    public GameObject maskWatchAdsBonusPanel;
    public Text txtWatchAdsBonusPanel, raycastWatchAdsBonusPanel;
    public Transform contentWatchAdsBonusPanel;
    public Transform leftBtnWatchAdsBonusPanel, rightBtnWatchAdsBonusPanel;

    /// <summary>
    /// Entry points to the ad-bonus panel, hidden once all five tiers are claimed.
    /// </summary>
    public GameObject watchAdsBonusIcon;
    public GameObject watchAdsBonusIconWinPanel, watchAdsBonusIconLosePanel;
    /// <summary>
    /// When true, closing a reward popup reopens the ad-bonus panel for the next tier.
    /// </summary>
    private bool isOpenWatchAdsPanel;
    #endregion

    #region
    [Header("GetVideoRewardPanel")]
    public Transform bowParentGetVideoRewardPanel;
    public Text shieldBonusGetVideoRewardPanel, healBonusGetVideoRewardPanel;
    /// <summary>
    /// Reward icons on the reward popup; OnStartGetVideoRewardPanel shows the two that match the
    /// tier.
    /// </summary>
    public GameObject coin1GetVideoRewardPanel, coin2GetVideoRewardPanel, healGetVideoRewardPanel, shieldGetVideoRewardPanel;
    #endregion

    [Header("Skeleton Graphic")]
    public SkeletonGraphicAnimtion animOutfit;
    public SkeletonGraphicAnimtion animGetNewWeapon;
    public SkeletonGraphicAnimtion animEndWinGame;

    [Header("Store")]
    public List<BowUI> bowUI = new List<BowUI>();
    public List<AccessoryUI> outfitUI = new List<AccessoryUI>();
    /// <summary>
    /// Live boss roster: bow and outfit indices for each level from startLv to endLv, filled by
    /// RandomBlackList or loaded in Start.
    /// </summary>
    public List<int> bowBlackLists = new List<int>();
    public List<int> outfitBlackLists = new List<int>();

    /// <summary>
    /// One-based IDs of unlocked outfits, saved as "OutfitUnlocked"; lookups subtract 1 to get the
    /// outfit index.
    /// </summary>
    public List<int> outfitUnlockeds = new List<int>();
    /// <summary>
    /// Locked slots found by the last store scan.
    /// </summary>
    public List<AccessoryUI> outfitLockeds = new List<AccessoryUI>();
    /// <summary>
    /// Zero-based bow indices, saved as "BowUnlocked". The same index can appear more than once,
    /// because each entry also counts as one upgrade piece.
    /// </summary>
    public List<int> bowUnlockeds = new List<int>();
    /// <summary>
    /// Locked regular bow slots found by OnStartBowStorePanel; OnHome counts owned bows as 30 minus
    /// its size.
    /// </summary>
    public List<BowUI> bowlockeds = new List<BowUI>();
    /// <summary>
    /// Copy of the roster made just before RandomBlackList replaces it, so the completion screen
    /// can show the bosses just beaten.
    /// </summary>
    private List<int> oldOutfitBlackLists = new List<int>();
    private List<int> oldBowBlackLists = new List<int>();

    private void Awake()
    {
        // Keeps the first manager; a later copy leaves instance as it is.
        if (instance == null)
        {
            instance = this;
        }
        // Hands this object's AudioSource to the sound manager, so SoundAndAudioManager.instance
        // must already be set when this Awake runs.
        SoundAndAudioManager.instance.otherSource = GetComponent<AudioSource>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so on first run the interval is 0
        // minutes and the gift is ready at once; the first claim then falls through to the
        // 20-minute branch.
        timeGift = PlayerPrefs.GetInt("TimeOfGift");
        // Four entries, one per gold slot of the prize spin.
        curGoldBonus = new int[4];
    }

    void Start()
    {
        // Captured before any mode repositions item, so OnStartModeCampain can place or mirror it
        // from the same origin.
        startPosItem = item.position;
        ChangeBGInGame();
        // Initial right edge of the VIP carousel, read from its last child.
        lastAxisContent = contentVipAccess.GetChild(contentVipAccess.childCount - 1).GetComponent<RectTransform>().anchoredPosition.x;
        // Only the first four slides are recorded; ResetVipAccessScroll restores the same four.
        for (int i = 0; i < 4; i++)
        {
            startAnchorVipContentChild[i] = contentVipAccess.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
        }
        int[] bowUnlocked = PlayerPrefsX.GetIntArray("BowUnlocked");
        // Each saved entry adds one piece to that bow, so an index saved three times gives three
        // pieces; bowUnlockeds keeps the duplicates so the count survives the next save.
        for (int i = 0; i < bowUnlocked.Length; i++)
        {
            bowUnlockeds.Add(bowUnlocked[i]);
            UpgradeManager.instance.bowPiece[bowUnlocked[i]]++;
        }

        int[] outfitUnlocked = PlayerPrefsX.GetIntArray("OutfitUnlocked");
        for (int i = 0; i < outfitUnlocked.Length; i++)
        {
            outfitUnlockeds.Add(outfitUnlocked[i]);
        }

        // Cleared before loading so a second Start cannot append to a roster already present.
        bowBlackLists.Clear();
        int[] bowBoss = PlayerPrefsX.GetIntArray("BowBoss");
        for (int i = 0; i < bowBoss.Length; i++)
        {
            bowBlackLists.Add(bowBoss[i]);
        }

        outfitBlackLists.Clear();
        int[] outfitBoss = PlayerPrefsX.GetIntArray("OutfitBoss");
        for (int i = 0; i < outfitBoss.Length; i++)
        {
            outfitBlackLists.Add(outfitBoss[i]);
        }
        // Rolls a new roster when none is saved or the player is past its last level. Example:
        // startLv 4, endLv 6 and level 7 leads to a new roster starting at 7.
        if (bowBlackLists.Count == 0 || GameController.instance.endLv < GameController.instance.level)
        {
            RandomBlackList();
        }

        // Pack icons are hidden once their purchase flag is set.
        if (PlayerPrefs.GetInt("IsStarterPack") == 1)
        {
            iconStarterPack.SetActive(false);
        }
        if (PlayerPrefs.GetInt("IsNoelPack") == 1)
        {
            iconNoelPack.SetActive(false);
        }

        // Shows the next tier to buy: typePack 0 offers VIP, 1 offers Pro, 2 offers Master. The
        // purchase callbacks set typePack to 1, 2 and 3, and 3 lands in the default branch, which
        // hides the offer.
        switch (GameController.instance.typePack)
        {
            case 0:
                vipAccessContentMainPanel.SetActive(true);
                proAccessContentMainPanel.SetActive(false);
                masterAccessContentMainPanel.SetActive(false);
                break;
            case 1:
                vipAccessContentMainPanel.SetActive(false);
                proAccessContentMainPanel.SetActive(true);
                masterAccessContentMainPanel.SetActive(false);
                vipAccessSettingPanel.gameObject.SetActive(false);
                break;
            case 2:
                vipAccessContentMainPanel.SetActive(false);
                proAccessContentMainPanel.SetActive(false);
                masterAccessContentMainPanel.SetActive(true);
                vipAccessSettingPanel.gameObject.SetActive(false);
                break;
            default:
                vipAccessMainPanel.gameObject.SetActive(false);
                vipAccessSettingPanel.gameObject.SetActive(false);
                break;
        }
        // Five ad-bonus tiers exist, so the entry icons stay visible until the counter reaches 5.
        if (GameController.instance.countWatchAdsBonus < 5)
        {
            watchAdsBonusIcon.SetActive(true);
            watchAdsBonusIconLosePanel.SetActive(true);
            watchAdsBonusIconWinPanel.SetActive(true);
        }
        else
        {
            watchAdsBonusIcon.SetActive(false);
            watchAdsBonusIconLosePanel.SetActive(false);
            watchAdsBonusIconWinPanel.SetActive(false);
        }
        // Localised strings are loaded before the texts below read them from LanguageManager.
        LanguageManager.instance.SetLanguageTxt();
        SetGoldTxtMainPanel(GameController.instance.gold);
        SetBestScoreTxtMainPanel();
        SetLevelTxtMainPanel();

        SetScoreTxtModeCampain(GameController.instance.score);

        SetControlSettingPanel();
        SetSoundSettingPanel();
        SetMusicSettingPanel();
        SetLanguageSettingPanel();
        SetFbTxtSettingPanel();
        SetInsTxtSettingPanel();

        // Fills bowlockeds before OnHome uses its size for the bow progress bar.
        OnStartBowStorePanel();
        // Sets the "no previous prize" marker so the first spin skips no slot.
        giftRewarded = -2;
        // Runs the outfit unlock scan, which may show an unlock popup or the rate panel, before
        // the home screen is refreshed.
        UpdateListOutfitUnlockeds();

        OnHome();

        CheckNoAds();
    }

    private void FixedUpdate()
    {
        // Runs on the fixed step because SetTimeGiftText adds Time.fixedDeltaTime to the saved
        // counter once per call.
        SetTimeGiftText();
    }

    void Update()
    {
        // Spin step: every 0.1 seconds curGift moves on one slot. The slot won last time is jumped
        // over, the new slot is lit and the previously lit one is hidden. When curGift reaches rd
        // the end coroutine starts.
        if (isRandomGift)
        {
            if (curGift < rd)
            {
                curTime += Time.deltaTime;
                // Example: a first spin with rd = 22 takes 22 steps of 0.1 seconds, about 2.2
                // seconds, and stops on slot 22 % 5 = 2.
                if (curTime > 0.1f)
                {
                    curTime = 0;
                    curGift++;
                    // Jumps over the slot the player already won. Example: giftRewarded = 2 and
                    // curGift going from 1 to 2 becomes 3, so slot 2 is not lit again.
                    if (curGift % 5 == giftRewarded)
                    {
                        curGift++;
                    }
                    gift[curGift % 5].gameObject.SetActive(true);
                    // DOKill stops any colour tween still running on this image before its colour
                    // is reset to white.
                    gift[curGift % 5].GetComponent<Image>().DOKill();
                    gift[curGift % 5].GetComponent<Image>().color = Color.white;
                    if (curGift > 0)
                    {
                        // When the step jumped a slot, the slot lit before is two back, so that
                        // one is hidden instead of the skipped slot. Example: curGift 3 with
                        // giftRewarded 2 hides slot 1.
                        if ((curGift - 1) % 5 == giftRewarded)
                        {
                            if (curGift > 1)
                            {
                                gift[(curGift - 2) % 5].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gift[(curGift - 1) % 5].gameObject.SetActive(false);
                        }
                    }
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.spin);
                }
            }
            else
            {
                // StartCoroutine runs EndRandomGiftCompleteBlackList up to its first yield
                // straight away, which clears isRandomGift, so the coroutine is started once per
                // spin.
                StartCoroutine(EndRandomGiftCompleteBlackList());
            }
        }
    }

    public void PressedIconFalconMainPanel()
    {
        // Opens an external store page through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=invaders.os.galaxy.space.shooter.attack.classic");
    }

    public void ChangeBGInGame()
    {
        // The same rdBG index selects the background and both cloud sprites, so GameController's
        // bg, cloud1 and cloud2 arrays must line up.
        bgInGame.GetComponent<Image>().sprite = GameController.instance.bg[GameController.instance.rdBG];
        bgMainPanel.GetComponent<Image>().sprite = GameController.instance.bg[GameController.instance.rdBG];
        for (int i = 0; i < cloudImg1.Length; ++i)
        {
            cloudImg1[i].sprite = GameController.instance.cloud1[GameController.instance.rdBG];
            cloudImg2[i].sprite = GameController.instance.cloud2[GameController.instance.rdBG];
        }
    }

    public void OnHome()
    {
        // The cross-promotion icon appears only when promotion is enabled and the icon is switched
        // on for the menu; otherwise its parent object is hidden.
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion && LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
        {
            CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconMainPanel);
        }
        else
        {
            CrossPromotionManager.instance.sprIconMainPanel.transform.parent.gameObject.SetActive(false);
        }
        // Share of the current roster already cleared. Example: startLv 4, endLv 6 and level 5
        // give 1 / 3, about 0.33.
        progressBlackListMainPanel.fillAmount = (float)(GameController.instance.level - GameController.instance.startLv) / (GameController.instance.endLv - GameController.instance.startLv + 1);
        int outfitUnlock = outfitUnlockeds.Count;
        // Owned regular bows are counted as 30 minus the locked regular slots, then bows from
        // packs and the daily reward are added and the total is divided by 35. Example: 5 locked,
        // with VIP and the starter pack, gives 27 / 35.
        int bowUnlock = 30 - bowlockeds.Count;
        if (GameController.instance.isVipAccess == 1)
        {
            bowUnlock++;
            outfitUnlock++;
        }
        if (PlayerPrefs.GetInt("IsStarterPack") == 1)
        {
            bowUnlock++;
        }
        if (PlayerPrefs.GetInt("IsNoelPack") == 1)
        {
            bowUnlock += 2;
            outfitUnlock++;
        }
        if (PlayerPrefs.GetInt("IsRewarded") == 1)
        {
            bowUnlock++;
        }
        progressBowStoreMainPanel.fillAmount = (float)bowUnlock / 35;
        // Outfit progress out of 20; VIP and the Noel pack each add one outfit not held in
        // outfitUnlockeds.
        progressOutfitMainPanel.fillAmount = outfitUnlock / 20f;
        DailyBonusManager.instance.UpdateMissionIconOnHome();
        // Badges are recomputed whenever the home screen refreshes, so they follow gold, pieces
        // and levels.
        noticeOutfitStore.SetActive(SetNoticeOutfitStorePanel());
        noticeBowStore.SetActive(SetNoticeBowStorePanel());
    }

    public void PressedSettingBtnMainPanel()
    {
        mainPanel.SetActive(false);
        settingPanel.SetActive(true);
    }

    public void PressedModeCampainBtnMainPanel()
    {
        // The callback starts the campaign after the interstitial closes, so the screen switch
        // waits for the ad flow to finish.
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            mainPanel.SetActive(false);
            bgMainPanel.SetActive(false);
            item.gameObject.SetActive(true);
            bgInGame.SetActive(true);
            modeCampainPanel.SetActive(true);
            Manager.instance.OnStartGameModeCampain();
            OnStartModeCampain();
            GameController.instance.stateGame = StateGame.RunningGame;
            if (GameController.instance.sound == 1)
            {
                // Background music restarts from time 0 only when sound is on.
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        // BridgeController shows the interstitial and invokes onClose when it finishes.
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(false, onClose);
    }

    public void PressedMode2PlayerBtnMainPanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            mainPanel.SetActive(false);
            bgMainPanel.SetActive(false);
            item.gameObject.SetActive(true);
            bgInGame.SetActive(true);
            mode2PlayerPanel.SetActive(true);
            Manager.instance.OnStartGameMode2Player();
            OnStartMode2Player();
            GameController.instance.stateGame = StateGame.RunningGame;
            if (GameController.instance.sound == 1)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(false, onClose);
    }

    public void PressedVipAccessBtnMainPanel()
    {
        goldPanel.SetActive(false);
        // Pack info and prices are filled and the carousel is reset before the panel appears.
        vipAccessPanel.GetComponent<VipAccessScroll>().SetInfoPack();
        vipAccessPanel.GetComponent<VipAccessScroll>().SetPricePack();
        ResetVipAccessScroll();
        vipAccessPanel.SetActive(true);
        // Replays the panel animation from its first frame.
        vipAccessAnim.Play(0, 0, 0);
        // Highlights benefit 0 without a scroll tween, since the carousel was just reset.
        SetOuterGlowVipAccessPanel(false, false);
    }

    public void PressedNoelPackBtnMainPanel()
    {
        goldPanel.SetActive(false);
        noelPackPanel.SetActive(true);
    }

    public void PressedBlackListBtnMainPanel()
    {
        // The argument does not change the result; the panel always shows the current roster.
        OnStartBlackListPanel(false);
    }

    public void PressedOutFitBtnMainPanel()
    {
        mainPanel.SetActive(false);
        outfitPanel.SetActive(true);
        // The bonus-coin button reappears every time the outfit store is opened.
        watchAdsOutfitPanel.SetActive(true);
        OnStartOutfitPanel();

        // Indices of 0 or below preview with skin "0" instead of looking up an outfit.
        if (GameController.instance.currentOutfit <= 0)
        {
            animOutfit.SetSkinAndWeapon("0", Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        }
        else
        {
            animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().idAnim,
                Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        }
        animOutfit.OnCompleteTweenEndAnim();

        // Bow damage grows by 30% of base per upgrade level, added linearly. Example: base 5 at
        // level 2 gives 5 + 2 × 0.3 × 5 = 8, filling 8 / 25 = 0.32.
        float damage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            damage += UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * 0.3f * damage;
        }
        progressDmgOutfit.fillAmount = damage / 25;

        // Health is 6 plus one per outfit level, shown against a scale of 60.
        float hp = 6;
        if (GameController.instance.currentOutfit >= 0 && UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
        {
            hp += 1 * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
        }
        progressHpOutfit.fillAmount = hp / 60;

        SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
        JalvenorCoiLamCCGiKoBiet.instance.OnStartShop();
    }

    public void PressedBowStoreBtnMainPanel()
    {
        mainPanel.SetActive(false);
        bowStorePanel.SetActive(true);
        OnStartBowStorePanel();

        //Set Info
        SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, false);
        float hp = 6;
        if (GameController.instance.currentOutfit >= 0 && UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
        {
            hp += 1 * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
        }
        progressHpBowStore.fillAmount = hp / 60;

        float damage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            damage += UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * 0.3f * damage;
        }
        progressDmgBowStore.fillAmount = damage / 25;

        SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);

        //Select Weapon
        if (bowParentSelectedBowStore.childCount > 0)
        {
            bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            GameObject spawnBow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero);
            spawnBow.transform.localScale = Vector3.one;
            arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            GameObject spawnArrow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore);
            spawnArrow.transform.localScale = Vector3.one;
        }
        // Replays the preview move for the equipped bow.
        animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();


        JalvenorCoiLamCCGiKoBiet.instance.OnStartShop();
    }

    public void PressedCoinStoreMainPanel()
    {
        mainPanel.SetActive(false);
        coinStorePanel.SetActive(true);
    }

    public void SetGoldTxtMainPanel(int gold)
    {
        // Shows the raw integer, without separators.
        goldTxtMainPanel.text = "" + gold;
    }

    public void SetLevelTxtMainPanel()
    {
        levelTxtMainPanel.text = LanguageManager.instance.level + " " + GameController.instance.level;
    }

    public void SetBestScoreTxtMainPanel()
    {
        bestScoreTxtMainPanel.text = LanguageManager.instance.best + ": " + GameController.instance.bestScore;
    }

    /// <summary>
    /// Adds fixed-step time to the saved counter even while other screens are open, so the
    /// countdown keeps running; the text and button update only while the main panel is visible.
    /// </summary>
    public void SetTimeGiftText()
    {
        if (!isGiftCollected)
        {
            PlayerPrefs.SetFloat("TimeGift", PlayerPrefs.GetFloat("TimeGift") + Time.fixedDeltaTime);
            if (mainPanel.activeSelf)
            {
                // Remaining seconds are the interval in seconds minus the elapsed time rounded up.
                // Example: 10 minutes and 123.4 s elapsed give 600 - 124 = 476, shown as "07 56".
                timeGiftCur = timeGift * 60 - (int)Mathf.Ceil(PlayerPrefs.GetFloat("TimeGift"));
                if (timeGiftCur <= 0)
                {
                    // On the first call after the timer runs out the state is still Idle, so the
                    // animation guard is cleared once and "open" starts.
                    if (stateGift == StateGift.Idle)
                    {
                        isRunGiftAnim = false;
                    }
                    SetGiftBtnMainPanel(true);
                    timeGiftTxt.text = "00 00";
                }
                else
                {
                    // The mirror case: a state of Open after a new interval starts clears the
                    // guard so "idle" starts once.
                    if (stateGift == StateGift.Open)
                    {
                        isRunGiftAnim = false;
                    }
                    SetGiftBtnMainPanel(false);
                    int minutes = timeGiftCur / 60;
                    int seconds = timeGiftCur % 60;
                    // Pads minutes and seconds to two digits with a space between them; minutes
                    // above 99 print in full.
                    if (minutes < 10)
                    {
                        if (seconds < 10)
                        {
                            timeGiftTxt.text = "0" + minutes + " 0" + seconds;
                        }
                        else
                        {
                            timeGiftTxt.text = "0" + minutes + " " + seconds;
                        }
                    }
                    else
                    {
                        if (seconds < 10)
                        {
                            timeGiftTxt.text = minutes + " 0" + seconds;
                        }
                        else
                        {
                            timeGiftTxt.text = minutes + " " + seconds;
                        }
                    }
                }
            }
        }
    }

    public void SetGiftBtnMainPanel(bool isActive)
    {
        if (isActive)
        {
            // Making the image a raycast target is what enables the gift click.
            giftMainPanel.raycastTarget = true;
            stateGift = StateGift.Open;
            if (!isRunGiftAnim)
            {
                // Track 0, looping; the guard keeps it from restarting on every fixed step.
                giftAnim.AnimationState.SetAnimation(0, "open", true);
                isRunGiftAnim = true;
            }
        }
        else
        {
            giftMainPanel.raycastTarget = false;
            stateGift = StateGift.Idle;
            if (!isRunGiftAnim)
            {
                giftAnim.AnimationState.SetAnimation(0, "idle", true);
                isRunGiftAnim = true;
            }
        }
    }

    public void PressedGiftBtnMainPanel()
    {
        // Integer Random.Range excludes its maximum, so the base is 30 to 49. Master doubles it,
        // Pro adds half and VIP a third, using integer division. Example: 45 with Pro gives 45 +
        // 22 = 67.
        int goldAdd = UnityEngine.Random.Range(30, 50);
        if (GameController.instance.isMasterAccess == 1)
        {
            goldAdd += goldAdd;
        }
        else if (GameController.instance.isProAccess == 1)
        {
            goldAdd += goldAdd / 2;
        }
        else if (GameController.instance.isVipAccess == 1)
        {
            goldAdd += goldAdd / 3;
        }

        // The amount is written into the popup text; this method does not change
        // GameController.gold itself.
        goldAddEffectGoldGift.text = "+" + goldAdd;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        EffectGoldGiftPanel.SetActive(true);
        effectGoldGoldGift.Play();

        // Intervals step 5 to 10 to 15 to 20 minutes; any other value, including 0 and 20, becomes
        // 20.
        if (timeGift == 5)
        {
            timeGift = 10;
            PlayerPrefs.SetInt("TimeOfGift", 10);
        }
        else if (timeGift == 10)
        {
            timeGift = 15;
            PlayerPrefs.SetInt("TimeOfGift", 15);
        }
        else if (timeGift == 15)
        {
            timeGift = 20;
            PlayerPrefs.SetInt("TimeOfGift", 20);
        }
        else
        {
            timeGift = 20;
            PlayerPrefs.SetInt("TimeOfGift", 20);
        }
        // Resetting the elapsed counter restarts the countdown from the new interval.
        PlayerPrefs.SetFloat("TimeGift", 0);
    }

    public void PressedWatchAdsBonusMainPanel()
    {
        OnStartWatchAdsBonusPanel();
    }

    public void ResetVipAccessScroll()
    {
        // Returns the content and the four slides to their starting layout.
        contentVipAccess.anchoredPosition3D = Vector3.zero;
        for (int i = 0; i < 4; ++i)
        {
            contentVipAccess.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = startAnchorVipContentChild[i];
        }
        // Ends the scale tween and hides the info of the benefit that was highlighted before the
        // reset.
        switch (curBenefitVipAccess % 4)
        {
            case 0:
                outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                infoArmor.SetActive(false);
                break;
            case 1:
                outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                infoDailyGift.SetActive(false);
                break;
            case 2:
                outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                infoMoney.SetActive(false);
                break;
            case 3:
                outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                infoRemoveAds.SetActive(false);
                break;
        }
        curBenefitVipAccess = 0;
        // Reads the right edge again after the slides are moved back.
        lastAxisContent = contentVipAccess.GetChild(contentVipAccess.childCount - 1).GetComponent<RectTransform>().anchoredPosition.x;
    }

    /// <summary>
    /// Shows the glow and info for the benefit at curBenefitVipAccess % 4 and hides the neighbour
    /// just left. isLeft means the index went down, so the card at index + 1 is hidden; otherwise
    /// the card at index - 1. When isDoTween is set it also tweens the scroll and wraps a slide at
    /// the end.
    /// </summary>
    public void SetOuterGlowVipAccessPanel(bool isLeft, bool isDoTween)
    {
        switch (curBenefitVipAccess % 4)
        {
            case 0:
                outerGlowArmor.SetActive(true);
                // Only the first benefit plays the "BOW" animation on animVipPanel, once.
                animVipPanel.AnimationState.SetAnimation(0, "BOW", false);
                infoArmor.SetActive(true);
                outerGlowRemoveAds.SetActive(false);
                infoRemoveAds.SetActive(false);
                // Card 3 comes before card 0 around the carousel, so its highlight is removed
                // whichever way the move went.
                outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                if (isLeft)
                {
                    outerGlowDailyGift.SetActive(false);
                    infoDailyGift.SetActive(false);
                    outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                break;
            case 1:
                outerGlowDailyGift.SetActive(true);
                infoDailyGift.SetActive(true);
                outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                if (isLeft)
                {
                    outerGlowMoney.SetActive(false);
                    infoMoney.SetActive(false);
                    outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                else
                {
                    outerGlowArmor.SetActive(false);
                    infoArmor.SetActive(false);
                    outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                break;
            case 2:
                outerGlowMoney.SetActive(true);
                infoMoney.SetActive(true);
                outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                if (isLeft)
                {
                    outerGlowRemoveAds.SetActive(false);
                    infoRemoveAds.SetActive(false);
                    outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                else
                {
                    outerGlowDailyGift.SetActive(false);
                    infoDailyGift.SetActive(false);
                    outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                break;
            case 3:
                if (!isLeft)
                {
                    outerGlowMoney.SetActive(false);
                    infoMoney.SetActive(false);
                    outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                }
                outerGlowRemoveAds.SetActive(true);
                infoRemoveAds.SetActive(true);
                outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                break;
        }
        if (isDoTween)
        {
            if (isLeft)
            {
                // Scrolls to x = -581 × index over 0.5 s with a linear ease. Example: index 3
                // scrolls to -1743. The index is not taken modulo here, so the content keeps
                // moving and the wrap handlers move slides to follow it.
                contentVipAccess.DOAnchorPos3D(new Vector3(-581 * curBenefitVipAccess, contentVipAccess.anchoredPosition3D.y, contentVipAccess.anchoredPosition3D.z), 0.5f).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    OnEndScrollLeftVipAccessPanel();
                });
            }
            else
            {
                contentVipAccess.DOAnchorPos3D(new Vector3(-581 * curBenefitVipAccess, contentVipAccess.anchoredPosition3D.y, contentVipAccess.anchoredPosition3D.z), 0.5f).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    OnEndScrollRightVipAccessPanel();
                });
            }
        }
    }

    /// <summary>
    /// After a move to the right, the slide that just went off the left side is placed 581 units
    /// right of the current right edge and becomes the new edge. With index % 4 = 0 that slide is
    /// child 3, otherwise child index % 4 - 1.
    /// </summary>
    public void OnEndScrollRightVipAccessPanel()
    {
        vipAccessPanel.GetComponent<VipAccessScroll>().ResetAutoScroll();
        if (curBenefitVipAccess % 4 == 0)
        {
            // The y coordinate is copied from slide 0 so that recycled slides stay on the same
            // row.
            contentVipAccess.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent + 581, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
            lastAxisContent = contentVipAccess.GetChild(3).GetComponent<RectTransform>().anchoredPosition.x;
        }
        else
        {
            contentVipAccess.GetChild(curBenefitVipAccess % 4 - 1).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent + 581, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
            lastAxisContent = contentVipAccess.GetChild(curBenefitVipAccess % 4 - 1).GetComponent<RectTransform>().anchoredPosition.x;
        }
    }

    /// <summary>
    /// After a move to the left, child index % 4 + 1 is placed 2324 units, four steps of 581, left
    /// of the recorded edge, and its position becomes the new recorded edge.
    /// </summary>
    public void OnEndScrollLeftVipAccessPanel()
    {
        vipAccessPanel.GetComponent<VipAccessScroll>().ResetAutoScroll();
        contentVipAccess.GetChild(curBenefitVipAccess % 4 + 1).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent - 2324, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        lastAxisContent = contentVipAccess.GetChild(curBenefitVipAccess % 4 + 1).GetComponent<RectTransform>().anchoredPosition.x;
    }

    public void PressedBackBtnVipAccesPanel()
    {
        vipAccessPanel.SetActive(false);
        goldPanel.SetActive(true);
    }

    public void PressedGetVipAccessPanel()
    {
        // Picks the next tier: VIP when not owned, else Pro, else Master; when all three are owned
        // the value stays 0.
        int typePack = 0;

        if (GameController.instance.isVipAccess != 1)
        {
            typePack = 0;
        }
        else if (PlayerPrefs.GetInt("IsProAccess") != 1)
        {
            typePack = 1;
        }
        else if (PlayerPrefs.GetInt("IsMasterAccess") != 1)
        {
            typePack = 2;
        }

        string sku0 = "";
        // The callback receives the purchased product id as a string, and each branch acts only
        // when it equals the id requested.
        UnityStringEvent onClose = new UnityStringEvent();
        switch (typePack)
        {
            case 0:
                sku0 = "expert_package_499";
                onClose.AddListener((string result) =>
                {
                    if (result.Equals(sku0))
                    {
                        GameController.instance.isVipAccess = 1;
                        PlayerPrefs.SetInt("IsVipAccess", GameController.instance.isVipAccess);
                        // Buying VIP equips outfit 18 and grants bowUI[30] with its popup.
                        GameController.instance.currentOutfit = 18;
                        PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
                        vipAccessContentMainPanel.SetActive(false);
                        proAccessContentMainPanel.SetActive(true);
                        masterAccessContentMainPanel.SetActive(false);
                        vipAccessSettingPanel.gameObject.SetActive(false);
                        vipAccessPanel.SetActive(false);
                        GetBowUnlockBowStorePanel(bowUI[30]);
                        OnHome();
                        goldPanel.SetActive(true);
                        // Saves today's date as text, which CheckNoAds parses back to count the
                        // days of the tier.
                        PlayerPrefs.SetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString());
                        GameController.instance.typePack = 1;
                        LanguageManager.instance.SetLanguageVipAccess();
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku0, onClose);
                break;
            case 1:
                sku0 = "pro_pack_vesion_mrbow_999";
                onClose.AddListener((string result) =>
                {
                    if (result.Equals(sku0))
                    {
                        GameController.instance.isProAccess = 1;
                        PlayerPrefs.SetInt("IsProAccess", GameController.instance.isProAccess);
                        vipAccessContentMainPanel.SetActive(false);
                        proAccessContentMainPanel.SetActive(false);
                        masterAccessContentMainPanel.SetActive(true);
                        vipAccessSettingPanel.gameObject.SetActive(false);
                        vipAccessPanel.SetActive(false);
                        // Pro adds bow 30 three times, one piece per entry, and saves after each
                        // addition.
                        for (int i = 0; i < 3; ++i)
                        {
                            bowUnlockeds.Add(30);
                            UpgradeManager.instance.bowPiece[30]++;
                            PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
                        }
                        // 3000 gold for Pro and 6000 for Master, both through the counting
                        // animation.
                        RunEffectGold(3000, true);
                        OnHome();
                        goldPanel.SetActive(true);
                        PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                        GameController.instance.typePack = 2;
                        LanguageManager.instance.SetLanguageVipAccess();
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku0, onClose);
                break;
            case 2:
                sku0 = "master_pack_mrbow_1999";
                onClose.AddListener((string result) =>
                {
                    if (result.Equals(sku0))
                    {
                        GameController.instance.isMasterAccess = 1;
                        PlayerPrefs.SetInt("IsMasterAccess", GameController.instance.isMasterAccess);
                        vipAccessMainPanel.gameObject.SetActive(false);
                        vipAccessSettingPanel.gameObject.SetActive(false);
                        vipAccessPanel.SetActive(false);
                        // Master grants six pieces of bow 30.
                        for (int i = 0; i < 6; ++i)
                        {
                            bowUnlockeds.Add(30);
                            UpgradeManager.instance.bowPiece[30]++;
                            PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
                        }
                        RunEffectGold(6000, true);
                        OnHome();
                        goldPanel.SetActive(true);
                        PlayerPrefs.SetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString());
                        GameController.instance.typePack = 3;
                        LanguageManager.instance.SetLanguageVipAccess();
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku0, onClose);
                break;
        }

        Debug.Log("HIen thi ten goi mua len xem nao     :" + sku0);
    }

    public bool CheckNoAds()
    {
        // A tier lasts a number of day-changes: VIP 3, Pro 7, Master 14. Each call that finds at
        // least one calendar day since the saved date adds 1 and saves today. Example: bought
        // Monday, opened Tuesday, Wednesday and Thursday, the third change ends VIP.
        if (GameController.instance.isVipAccess == 1 && PlayerPrefs.GetInt("DayOpenVIP") < 3)
        {
            // A missing date defaults to today, which gives 0 days; the date is stored with
            // DateTime.ToString and read back with DateTime.Parse in the device culture.
            System.DateTime lastOpenedDaysVIPTemp = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString()));
            System.DateTime todayTemp = System.DateTime.Now.Date;
            lastOpenedDaysVIP = (todayTemp - lastOpenedDaysVIPTemp).Days;
            if (lastOpenedDaysVIP >= 1)
            {
                PlayerPrefs.SetInt("DayOpenVIP", PlayerPrefs.GetInt("DayOpenVIP") + 1);
                PlayerPrefs.SetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString());
                if (PlayerPrefs.GetInt("DayOpenVIP") >= 3)
                {
                    // When VIP ends while Pro is owned, saving the Pro date starts Pro's day count
                    // from today, and the method still returns true.
                    if (PlayerPrefs.GetInt("IsProAccess") == 1)
                    {
                        PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        else if (PlayerPrefs.GetInt("IsProAccess") == 1 && PlayerPrefs.GetInt("DayOpenPro") < 7)
        {
            System.DateTime lastOpenedDaysProTemp = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayPro", System.DateTime.Now.Date.ToString()));
            System.DateTime todayTemp = System.DateTime.Now.Date;
            int lastOpenedDaysPro = (todayTemp - lastOpenedDaysProTemp).Days;
            if (lastOpenedDaysPro >= 1)
            {
                PlayerPrefs.SetInt("DayOpenPro", PlayerPrefs.GetInt("DayOpenPro") + 1);
                PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                if (PlayerPrefs.GetInt("DayOpenPro") >= 7)
                {
                    if (PlayerPrefs.GetInt("IsMasterAccess") == 1)
                    {
                        PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        else if (PlayerPrefs.GetInt("IsMasterAccess") == 1 && PlayerPrefs.GetInt("DayOpenMaster") < 14)
        {
            System.DateTime lastOpenedDaysMasterTemp = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString()));
            System.DateTime todayTemp = System.DateTime.Now.Date;
            int lastOpenedDaysMaster = (todayTemp - lastOpenedDaysMasterTemp).Days;
            if (lastOpenedDaysMaster >= 1)
            {
                PlayerPrefs.SetInt("DayOpenMaster", PlayerPrefs.GetInt("DayOpenMaster") + 1);
                PlayerPrefs.SetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString());
                if (PlayerPrefs.GetInt("DayOpenMaster") >= 14)
                {
                    return false;
                }
            }
            return true;
        }
        // False when no tier is active or every owned tier has used up its days.
        return false;
    }

    public void OnStartBlackListPanel(bool isComplete)
    {
        blackListPanel.SetActive(true);
        int startLv = 0;
        int endLv = 0;

        rewardBtnBlackList.SetActive(false);

        // Destroy waits until the end of the frame, so the old rows are still children while the
        // new ones are appended below them.
        foreach (Transform child in contentParentBlackList)
        {
            Destroy(child.gameObject);
        }
        startLv = GameController.instance.startLv;
        endLv = GameController.instance.endLv;

        // One row per level from startLv to endLv. Each row has the outfit stickman at child 0/0,
        // the bow at 0/1, the defeat mark at 0/2 and the name text at 0/3.
        for (int i = 0; i <= endLv - startLv; i++)
        {
            GameObject blackListInstance = Instantiate(contentBlackList, contentParentBlackList);
            blackListInstance.transform.GetChild(0).GetChild(0).GetComponent<AddOutfitStickMan>().SetSkinStickManUI(Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().skin);
            Instantiate(Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().outfitUI, blackListInstance.transform.GetChild(0).GetChild(0));
            Instantiate(Manager.instance.bows[bowBlackLists[i]].GetComponent<BowScript>().bowUI, blackListInstance.transform.GetChild(0).GetChild(1));
            // Row i counts as beaten when i + 1 is at most (level - startLv) % rowCount. Example:
            // start 4, end 6 and level 6 give 2, so rows 0 and 1 show the defeat mark.
            if (i + 1 > (GameController.instance.level - startLv) % (endLv - startLv + 1))
            {
                blackListInstance.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                // Defeat marks start after all rows have entered, (rowCount + 1) × 0.25 s, and
                // follow one another 0.25 s apart.
                StartCoroutine(blackListInstance.GetComponent<BlackListUI>().SetBossDefeat((endLv - startLv + 2) * 0.25f + 0.25f * i));
            }
            blackListInstance.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().nameOutfit;
            // Rows enter one after another, 0.25 s apart.
            StartCoroutine(blackListInstance.GetComponent<BlackListUI>().OnStartBlackList(0.25f * i));
        }
    }

    public void PressedBackBtnBlackListPanel()
    {
        blackListPanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void PressedRewardBlackListPanel()
    {
        OnCompleteBlackListPanel(true);
    }

    public void PressedBackBtnCoinStorePanel()
    {
        coinStorePanel.SetActive(false);
        // Gold may have changed in the coin store, so outfit unlocks, home progress and the store
        // underneath are refreshed.
        UpdateListOutfitUnlockeds();
        OnHome();
        // Returns to whichever store was open below the coin store, refreshing its buttons; with
        // neither open it returns to the main panel.
        if (bowStorePanel.activeSelf)
        {
            bowStorePanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
            SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
        }
        else if (outfitPanel.activeSelf)
        {
            outfitPanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
            SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
        }
        else
        {
            mainPanel.SetActive(true);
        }
    }

    public void PressedItemTabCoinStore()
    {
        itemTabCoinStore.SetActive(true);
        itemTabShadowCoinStore.SetActive(false);
        coinTabCoinStore.SetActive(false);
        coinTabShadowCoinStore.SetActive(true);
        scrollItemCoinStore.SetActive(true);
        scrollCoinCoinStore.SetActive(false);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
    }

    public void PressedCoinTabCoinStore()
    {
        coinTabCoinStore.SetActive(true);
        coinTabShadowCoinStore.SetActive(false);
        itemTabCoinStore.SetActive(false);
        itemTabShadowCoinStore.SetActive(true);
        scrollItemCoinStore.SetActive(false);
        scrollCoinCoinStore.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
    }

    /// <summary>
    /// Index 0 to 4 chooses a coin pack and any other index does nothing; the gold is added through
    /// EffectCoinMoneyPanel only when the callback's product id matches.
    /// </summary>
    public void PressedBuyCoinCoinStore(int index)
    {
        switch (index)
        {
            case 0:
                string sku000 = "coin700_099";
                UnityStringEvent onClose000 = new UnityStringEvent();
                onClose000.AddListener((string result) =>
                {
                    if (result.Equals(sku000))
                    {
                        StartCoroutine(EffectCoinMoneyPanel(700, true));
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku000, onClose000);
                break;
            case 1:
                string sku001 = "coin2250_299";
                UnityStringEvent onClose001 = new UnityStringEvent();
                onClose001.AddListener((string result) =>
                {
                    if (result.Equals(sku001))
                    {
                        StartCoroutine(EffectCoinMoneyPanel(2250, true));
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku001, onClose001);
                break;
            case 2:
                string sku002 = "coin4500_499";
                UnityStringEvent onClose002 = new UnityStringEvent();
                onClose002.AddListener((string result) =>
                {
                    if (result.Equals(sku002))
                    {
                        StartCoroutine(EffectCoinMoneyPanel(4500, true));
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku002, onClose002);
                break;
            case 3:
                string sku003 = "coin8000_999";
                UnityStringEvent onClose003 = new UnityStringEvent();
                onClose003.AddListener((string result) =>
                {
                    if (result.Equals(sku003))
                    {
                        StartCoroutine(EffectCoinMoneyPanel(8000, true));
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku003, onClose003);
                break;
            case 4:
                string sku004 = "coin20000_1999";
                UnityStringEvent onClose004 = new UnityStringEvent();
                onClose004.AddListener((string result) =>
                {
                    if (result.Equals(sku004))
                    {
                        StartCoroutine(EffectCoinMoneyPanel(20000, true));
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku004, onClose004);
                break;

        }
    }

    /// <summary>
    /// Index 0 buys heals, 1 shields and 2 both, fifteen each, saved straight to PlayerPrefs when
    /// the callback's product id matches.
    /// </summary>
    public void PressedBuyItemCoinStore(int index)
    {
        switch (index)
        {
            case 0:
                string sku000 = "health_15_199";
                UnityStringEvent onClose000 = new UnityStringEvent();
                onClose000.AddListener((string result) =>
                {
                    if (result.Equals(sku000))
                    {
                        GameController.instance.heal += 15;
                        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku000, onClose000);
                break;
            case 1:
                string sku001 = "shield_15_199";
                UnityStringEvent onClose001 = new UnityStringEvent();
                onClose001.AddListener((string result) =>
                {
                    if (result.Equals(sku001))
                    {
                        GameController.instance.shield += 15;
                        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku001, onClose001);
                break;
            case 2:
                string sku002 = "health_shield_15_299";
                UnityStringEvent onClose002 = new UnityStringEvent();
                onClose002.AddListener((string result) =>
                {
                    if (result.Equals(sku002))
                    {
                        GameController.instance.heal += 15;
                        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                        GameController.instance.shield += 15;
                        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                    }
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku002, onClose002);
                break;
        }
    }

    public void OnCompleteBlackListPanel(bool isRandom)
    {
        // Copies the roster before RandomBlackList replaces it, so the completion screen can list
        // the bosses just beaten.
        oldOutfitBlackLists.Clear();
        oldBowBlackLists.Clear();
        for (int i = 0; i < outfitBlackLists.Count; i++)
        {
            oldOutfitBlackLists.Add(outfitBlackLists[i]);
        }
        for (int i = 0; i < bowBlackLists.Count; i++)
        {
            oldBowBlackLists.Add(bowBlackLists[i]);
        }
        RandomBlackList();
        // Starts the gold slots again from their base values for this completion.
        for (int i = 0; i < goldBonus.Length; i++)
        {
            curGoldBonus[i] = goldBonus[i];
        }
        countRefresh = 0;
        StartCoroutine(OnCompleteBlackListPanelCoroutine(isRandom));
    }

    public IEnumerator OnCompleteBlackListPanelCoroutine(bool isRandom)
    {
        // Waits 0.25 s before building the screen; with isRandom false nothing happens after the
        // wait.
        yield return new WaitForSeconds(0.25f);
        if (isRandom)
        {
            isSpinAgain = true;
            // Rebuilds the bow store lists so the prize bow and the trade offer use the current
            // locked state.
            OnStartBowStorePanel();
            spinAgain.SetActive(false);
            spinCompleteBlackList.SetActive(true);
            tradeCompleteBlackList.SetActive(false);
            // One free refresh per install; "IsFreeRefresh" stays 1 after it is used.
            if (PlayerPrefs.GetInt("IsFreeRefresh") == 0)
            {
                freeRefreshCompleteBlackList.SetActive(true);
                watchAdsRefreshCompleteBlackList.SetActive(false);
            }
            else
            {
                freeRefreshCompleteBlackList.SetActive(false);
                watchAdsRefreshCompleteBlackList.SetActive(true);
            }
            // Claim and refresh begin at scale zero and stay invisible until something scales them
            // up.
            claimCompleteBlackList.transform.localScale = Vector3.zero;
            refreshCompleteBlackList.transform.localScale = Vector3.zero;
            backCompleteBlackList.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                if (i == 4)
                {
                    if (bowCompleteBlackList.transform.childCount > 0)
                    {
                        Destroy(bowCompleteBlackList.transform.GetChild(0).gameObject);
                    }
                    // Rolls the fifth-slot bow from bowUI indices 1 to 11; the integer maximum is
                    // excluded.
                    rdBowCompleteBlackList = UnityEngine.Random.Range(1, 12);
                    Instantiate(bowUI[rdBowCompleteBlackList].character, bowCompleteBlackList.transform);
                }
                else
                {
                    goldBonusTxt[i].text = "" + curGoldBonus[i];
                }
            }
            completeBlackListPanel.SetActive(true);
            for (int i = 0; i < oldOutfitBlackLists.Count; ++i)
            {
                GameObject blackListInstance = Instantiate(contentBlackList, contentCompleteBlackList);
                blackListInstance.transform.GetChild(0).GetChild(0).GetComponent<AddOutfitStickMan>().SetSkinStickManUI(Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().skin);
                Instantiate(Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().outfitUI, blackListInstance.transform.GetChild(0).GetChild(0));
                Instantiate(Manager.instance.bows[oldBowBlackLists[i]].GetComponent<BowScript>().bowUI, blackListInstance.transform.GetChild(0).GetChild(1));
                // Every beaten boss except the last is shown already marked; the last one plays
                // its defeat animation after the rows have entered.
                if (i < oldOutfitBlackLists.Count - 1)
                {
                    blackListInstance.transform.GetChild(0).GetChild(2).GetChild(0).transform.localScale = Vector3.one;
                    blackListInstance.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                }
                else
                {
                    StartCoroutine(blackListInstance.GetComponent<BlackListUI>().SetEndBossDefeat((oldOutfitBlackLists.Count + 1) * 0.25f));
                }
                blackListInstance.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().nameOutfit;
                StartCoroutine(blackListInstance.GetComponent<BlackListUI>().OnStartBlackList(0.25f * i));
            }
        }
    }

    public void RandomBlackList()
    {
        // Roster size grows with level: 3 up to level 9, 4 up to 21 and 5 beyond.
        int count = 3;
        if (GameController.instance.level <= 9)
        {
            count = 3;
        }
        else if (GameController.instance.level <= 21)
        {
            count = 4;
        }
        else
        {
            count = 5;
        }
        // The new roster covers levels level to level + count - 1, saved as "StartLv" and "EndLv".
        GameController.instance.startLv = GameController.instance.level;
        PlayerPrefs.SetInt("StartLv", GameController.instance.startLv);
        GameController.instance.endLv = GameController.instance.level + count - 1;
        PlayerPrefs.SetInt("EndLv", GameController.instance.endLv);

        bowBlackLists.Clear();
        List<int> bowBoss = new List<int>();
        outfitBlackLists.Clear();
        List<int> outfitBoss = new List<int>();
        // The bow pool changes every 18 levels: bow1, then bow2Discrete, then bow2Together
        // followed by bow3Discrete, then bow3Together from level 54 on. A pool with no entries
        // would make the modulo below throw.
        switch (GameController.instance.level / 18)
        {
            case 0:
                for (int i = 0; i < count; i++)
                {
                    // Pool indices wrap. Example: level 20, count 4 and 18 ÷ … gives levels 20 to
                    // 23 in case 1, using bow2Discrete at (19 to 22) % pool size.
                    int curLv = (GameController.instance.level - 1 + i) % GameController.instance.bow1.Count;
                    bowBoss.Add(GameController.instance.bow1[curLv]);
                    bowBlackLists.Add(GameController.instance.bow1[curLv]);

                }
                for (int i = 0; i < count; i++)
                {
                    // Outfits cycle through 18 indices. Example: level 20 gives outfits 1, 2, 3
                    // and 4.
                    int curLv = (GameController.instance.level - 1 + i) % 18;
                    outfitBoss.Add(curLv);
                    outfitBlackLists.Add(curLv);
                }
                break;
            case 1:
                for (int i = 0; i < count; i++)
                {
                    int curLv = (GameController.instance.level - 1 + i) % GameController.instance.bow2Discrete.Count;
                    bowBoss.Add(GameController.instance.bow2Discrete[curLv]);
                    bowBlackLists.Add(GameController.instance.bow2Discrete[curLv]);
                }
                for (int i = 0; i < count; i++)
                {
                    int curLv = (GameController.instance.level - 1 + i) % 18;
                    outfitBoss.Add(curLv);
                    outfitBlackLists.Add(curLv);
                }
                break;
            case 2:
                for (int i = 0; i < count; i++)
                {
                    // The two lists are treated as one pool: indices below bow2Together.Count read
                    // it, and higher indices read bow3Discrete after subtracting that count.
                    int curLv = (GameController.instance.level - 1 + i) % (GameController.instance.bow2Together.Count + GameController.instance.bow3Discrete.Count);
                    if (curLv < GameController.instance.bow2Together.Count)
                    {
                        bowBoss.Add(GameController.instance.bow2Together[curLv]);
                        bowBlackLists.Add(GameController.instance.bow2Together[curLv]);
                    }
                    else
                    {
                        bowBoss.Add(GameController.instance.bow3Discrete[curLv - GameController.instance.bow2Together.Count]);
                        bowBlackLists.Add(GameController.instance.bow3Discrete[curLv - GameController.instance.bow2Together.Count]);
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    int curLv = (GameController.instance.level - 1 + i) % 18;
                    outfitBoss.Add(curLv);
                    outfitBlackLists.Add(curLv);
                }
                break;
            default:
                for (int i = 0; i < count; i++)
                {
                    int curLv = (GameController.instance.level - 1 + i) % GameController.instance.bow3Together.Count;
                    bowBoss.Add(GameController.instance.bow3Together[curLv]);
                    bowBlackLists.Add(GameController.instance.bow3Together[curLv]);
                }
                for (int i = 0; i < count; i++)
                {
                    int curLv = (GameController.instance.level - 1 + i) % 18;
                    outfitBoss.Add(curLv);
                    outfitBlackLists.Add(curLv);
                }
                break;
        }
        // bowBoss and outfitBoss hold the same values as the live lists and are the copies saved.
        PlayerPrefsX.SetIntArray("BowBoss", bowBoss.ToArray());
        PlayerPrefsX.SetIntArray("OutfitBoss", outfitBoss.ToArray());
    }

    public void PressedBackBtnCompleteBlackListPanel()
    {
        // Clears the rows built for the completion screen.
        foreach (Transform child in contentCompleteBlackList)
        {
            Destroy(child.gameObject);
        }
        // Resets the panel animator to its first frame so the next opening plays from the start.
        animCompleteBlackList.SetBool("IsRun", false);
        animCompleteBlackList.Play(0, 0, 0);
        completeBlackListPanel.SetActive(false);
        // Clears the previous prize so the next completion's first spin skips no slot.
        giftRewarded = -2;
        gift[curGift % 5].gameObject.SetActive(false);
        for (int i = 0; i < giftRewardedImg.Length; i++)
        {
            giftRewardedImg[i].gameObject.SetActive(false);
        }
        // Checks for newly finished outfit missions, which may open the unlock popup, before the
        // home screen is refreshed.
        UpdateListOutfitUnlockeds();
        OnHome();
    }

    public IEnumerator RandomGiftCompleteBlackList(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // This draw is replaced below in every branch by the weighted choice.
        rd = UnityEngine.Random.Range(minRd, maxRd);
        float rdBonus = UnityEngine.Random.Range(0f, 1f);
        // Step counts and their chances: 24 for 4%, 20 for 26%, 21 for 28%, 22 for 24% and 23 for
        // 18%. On a first spin, with nothing skipped and curGift starting at 0, the stop slot is
        // rd % 5, so the slot-4 bow comes up 4% of the time.
        if (rdBonus < 0.04f)
        {
            rd = 24;
        }
        else if (rdBonus < 0.3f)
        {
            rd = 20;
        }
        else if (rdBonus < 0.58f)
        {
            rd = 21;
        }
        else if (rdBonus < 0.82f)
        {
            rd = 22;
        }
        else
        {
            rd = 23;
        }
        // On a respin, a target that lands on the old prize moves back one step; an old prize in
        // slot 0 is instead avoided by the starting point below.
        if (rd % 5 == giftRewarded && giftRewarded != 0)
        {
            rd--;
        }
        // Starts at slot 1 when slot 0 was the old prize, so the first lit slot is not the one
        // already won.
        if (giftRewarded == 0)
        {
            curGift = 1;
        }
        else
        {
            curGift = 0;
        }
        gift[curGift % 5].gameObject.SetActive(true);
        gift[curGift % 5].GetComponent<Image>().DOKill();
        gift[curGift % 5].GetComponent<Image>().color = Color.white;
        // Setting the flag last means Update starts stepping only after the counters are ready.
        isRandomGift = true;
    }

    public IEnumerator EndRandomGiftCompleteBlackList()
    {
        // Cleared before the first yield so Update does not start this coroutine again on later
        // frames.
        isRandomGift = false;
        // The lit slot becomes the prize and is the slot the next respin skips.
        giftRewarded = curGift % 5;
        yield return new WaitForSeconds(0.25f);
        gift[giftRewarded].GetComponent<TweenUI>().OnStartTweenColor();
        yield return new WaitForSeconds(1.5f);
        // After the highlight tween and a 1.5 s pause the trade offer appears.
        OnTradeCompleteBlackList();
    }

    public void OnTradeCompleteBlackList()
    {
        // After all five ad-bonus tiers the offer is doubled gold; before that it is the next
        // tier's bow, read from idBowBonusWatAdsBonusPanel, which must already be filled.
        if (GameController.instance.countWatchAdsBonus >= 5)
        {
            coinToTrade.SetActive(true);
            coinFromTrade.SetActive(true);
            bowFromTrade.gameObject.SetActive(false);
            bowToTradeParent.gameObject.SetActive(false);
        }
        else
        {
            bowToTradeParent.gameObject.SetActive(true);
            if (bowToTrade.childCount > 0)
            {
                Destroy(bowToTrade.GetChild(0).gameObject);
            }
            GameObject spawnTo = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].character, bowToTrade);
            spawnTo.transform.localScale = Vector3.one;
            spawnTo.transform.localPosition = Vector3.zero;
            coinToTrade.SetActive(false);
            // Slots 0 to 3 are shown as coins on the give side and slot 4 as the rolled bow.
            if (curGift % 5 < 4)
            {
                coinFromTrade.SetActive(true);
                bowFromTrade.gameObject.SetActive(false);
            }
            else
            {
                coinFromTrade.SetActive(false);
                bowFromTrade.gameObject.SetActive(true);
                if (bowFromTrade.childCount > 0)
                {
                    Destroy(bowFromTrade.GetChild(0).gameObject);
                }
                GameObject spawnFrom = Instantiate(bowUI[rdBowCompleteBlackList].character, bowFromTrade);
                spawnFrom.transform.localScale = Vector3.one;
                spawnFrom.transform.localPosition = Vector3.zero;
            }
        }
        tradeCompleteBlackList.SetActive(true);
    }

    public void PressedNoTrade()
    {
        tradeCompleteBlackList.SetActive(false);
        // Declining pays the normal prize.
        EndCompleteBlackList();
    }

    public void PressedYesTrade()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads trade bonus clear blacklist");
            tradeCompleteBlackList.SetActive(false);
            // Accepting after all tiers shows doubled gold: the slot's amount × 2, or 500 for the
            // bow slot.
            if (GameController.instance.countWatchAdsBonus >= 5)
            {
                if (curGift % 5 < 4)
                {
                    goldAddEffectGoldGift.text = "+" + curGoldBonus[curGift % 5] * 2;
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                    EffectGoldGiftPanel.SetActive(true);
                    effectGoldGoldGift.Play();
                }
                else
                {
                    goldAddEffectGoldGift.text = "+" + 250 * 2;
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                    EffectGoldGiftPanel.SetActive(true);
                    effectGoldGoldGift.Play();
                }
            }
            else
            {
                // Otherwise the next ad-bonus tier is granted with false, so the ad-bonus panel is
                // not reopened afterwards.
                GetVideoRewardWatchAdsBonusPanel(false);
            }
            // Offers the respin only if it has not been used in this completion.
            spinAgain.SetActive(isSpinAgain);
            backCompleteBlackList.SetActive(true);
            giftRewardedImg[giftRewarded].SetActive(true);
        }
        );
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void EndCompleteBlackList()
    {
        // Slots 0 to 3 pay their gold amount. Slot 4 unlocks the rolled bow while its holder is
        // active, and shows 250 gold otherwise.
        if (curGift % 5 < 4)
        {
            goldAddEffectGoldGift.text = "+" + curGoldBonus[curGift % 5];
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        }
        else
        {
            if (bowCompleteBlackList.activeSelf)
            {
                GetBowUnlockBowStorePanel(bowUI[rdBowCompleteBlackList]);
            }
            else
            {
                goldAddEffectGoldGift.text = "+" + 250;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
            }
        }
        spinAgain.SetActive(isSpinAgain);
        backCompleteBlackList.SetActive(true);
        giftRewardedImg[giftRewarded].SetActive(true);
    }

    public void PressedSpinAgainCompleteBlackListPanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads Spin Again clear blacklist");

            // The respin can be used once per completion, and it counts toward the saved
            // "WatchAds" total.
            isSpinAgain = false;
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            spinAgain.SetActive(false);
            gift[curGift % 5].gameObject.SetActive(false);
            // giftRewarded keeps the last prize, so the new spin skips that slot.
            StartCoroutine(RandomGiftCompleteBlackList(0.25f));
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void PressedRefreshBtnCompleteBlackListPanel()
    {
        // The first refresh is free and turns the button into the ad version; later refreshes need
        // a rewarded ad.
        if (PlayerPrefs.GetInt("IsFreeRefresh") == 0)
        {
            freeRefreshCompleteBlackList.SetActive(false);
            watchAdsRefreshCompleteBlackList.SetActive(true);
            PlayerPrefs.SetInt("IsFreeRefresh", 1);
            RefreshBonus();
        }
        else
        {
            UnityEvent onClose = new UnityEvent();
            onClose.AddListener(() =>
            {
                Debug.Log("Watch Ads Refresh bonus blacklist");
                RefreshBonus();
            }
            );
            LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
        }
    }

    public void RefreshBonus()
    {
        // Counts the refreshes; from the fourth on, the gold range doubles.
        countRefresh++;
        for (int i = 0; i < 5; i++)
        {
            if (i == 4)
            {
                if (bowCompleteBlackList.transform.childCount > 0)
                {
                    Destroy(bowCompleteBlackList.transform.GetChild(0).gameObject);
                }
                rdBowCompleteBlackList = UnityEngine.Random.Range(1, 12);
                Instantiate(bowUI[rdBowCompleteBlackList].character, bowCompleteBlackList.transform);
            }
            else
            {
                if (countRefresh < 4)
                {
                    // Refreshes 1 to 3 roll from 2× to 4× base and later ones from 4× to 8×, with
                    // the integer maximum excluded. Example: base 50 gives 100 to 199, then 200 to
                    // 399.
                    curGoldBonus[i] = UnityEngine.Random.Range(goldBonus[i] * 2, goldBonus[i] * 4);
                }
                else
                {
                    curGoldBonus[i] = UnityEngine.Random.Range(goldBonus[i] * 4, goldBonus[i] * 8);
                }
                goldBonusTxt[i].text = "" + curGoldBonus[i];
            }
        }
    }

    public void PressedClaimBtnCompleteBlackList()
    {
        // A claim makes the one respin available and starts the first spin after 0.25 s.
        isSpinAgain = true;
        StartCoroutine(RandomGiftCompleteBlackList(0.25f));
        spinCompleteBlackList.SetActive(false);
    }

    public void PressedTermOfService()
    {
        // Opens an external web page through Application.OpenURL.
        Application.OpenURL("http://studio.example/terms-of-service/");
    }

    public void PressedPrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy-policy/");
    }

    

    public bool SetNoticeOutfitStorePanel()
    {
        // outfitUnlockeds holds one-based IDs, hence the - 1. The badge shows when gold is
        // strictly above cost × 2^level for some unlocked outfit. Example: cost 100 at level 2
        // needs gold above 400.
        foreach(int idOutfit in outfitUnlockeds)
        {
            if(GameController.instance.gold > Manager.instance.outfitOfPlayers[idOutfit - 1].outfit.GetComponent<OufitController>().costUpgrade
                * Mathf.Pow(2,UpgradeManager.instance.outfitLevel[idOutfit - 1]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Splits a stat into ten bar segments. The segment size is target / 10 + 1, whole segments
    /// come first, then the remainder, then zeros. Example: 23 gives seven 3s, then 2, then zeros;
    /// 6 gives six 1s then zeros; 0 gives all zeros.
    /// </summary>
    public int[] CaculateProgressDamageAndHPOutfitStore(int target)
    {
        int[] progress = new int[10];
        int perBar = target / 10 + 1;

        int fullBars = target / perBar;
        for (int i = 0; i < 10; i++)
        {
            if (i < fullBars)
            {
                progress[i] = perBar;
            }
            else
            {
                // The break leaves the remaining entries at 0, the default of a new int array.
                progress[i] = target - perBar * i;
                break;
            }
        }
        return progress;
    }

    public void OnStartOutfitPanel()
    {
        infoObjOutfitPanel.SetActive(false);
        int index = 0;
        outfitLockeds.Clear();
        // Rows with more than two children are regular grids. Their slots are numbered in scene
        // order and compared with the unlocked IDs minus one; the rest are single special slots.
        foreach (Transform obj in contentOutfitPanel)
        {
            if (obj.childCount > 2)
            {
                for (int i = 0; i < obj.childCount; ++i)
                {
                    // check reaches outfitUnlockeds.Count only when the loop finishes without a
                    // match, which marks the slot as locked.
                    int check = 0;
                    for (int j = 0; j < outfitUnlockeds.Count; j++)
                    {
                        if (outfitUnlockeds[j] - 1 == index)
                        {
                            obj.GetChild(i).GetComponent<AccessoryUI>().UpdateMission(true, 0);
                            break;
                        }
                        check++;
                    }
                    if (check == outfitUnlockeds.Count)
                    {
                        // Locked slots get the mission target from valueAccessory, one entry per
                        // group of six IDs. Example: ID 8 reads entry (8 - 1) / 6 = 1.
                        obj.GetChild(i).GetComponent<AccessoryUI>().UpdateMission(false, outfitPanel.GetComponent<SuperScrollUI>().valueAccessory[(obj.GetChild(i).GetComponent<AccessoryUI>().ID - 1) / 6]);
                        outfitLockeds.Add(obj.GetChild(i).GetComponent<AccessoryUI>());
                    }
                    index++;
                }
            }
            else if (obj.GetChild(0).GetComponent<AccessoryUI>().isVipAccess)
            {
                // The VIP outfit slot unlocks with VIP access and the Noel slot with the Noel
                // pack; neither is added to outfitLockeds.
                if (GameController.instance.isVipAccess == 1)
                {
                    obj.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(false);
                    obj.GetChild(0).GetComponent<AccessoryUI>().canUse = true;
                }
                else
                {
                    obj.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(true);
                    obj.GetChild(0).GetComponent<AccessoryUI>().canUse = false;
                }
                obj.GetChild(0).GetComponent<AccessoryUI>().SetLevelOutfit();
            }
            else if (obj.GetChild(0).GetComponent<AccessoryUI>().isNoel)
            {
                if (PlayerPrefs.GetInt("IsNoelPack") == 1)
                {
                    obj.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(false);
                    obj.GetChild(0).GetComponent<AccessoryUI>().canUse = true;
                }
                else
                {
                    obj.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(true);
                    obj.GetChild(0).GetComponent<AccessoryUI>().canUse = false;
                }
                obj.GetChild(0).GetComponent<AccessoryUI>().SetLevelOutfit();
            }
        }
        outfitPanel.GetComponent<SuperScrollUI>().SetValueContentScroll();
        // Shows the stats of the equipped outfit, or the base 6 health with none equipped.
        SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, false);
    }

    public void UpdateListOutfitUnlockeds()
    {
        int index = 0;
        // Uses the same scan as OnStartOutfitPanel, and also collects the AccessoryUI that
        // UpdateMission returns for a locked slot when it is not null.
        newOutfits.Clear();
        foreach (Transform obj in contentOutfitPanel)
        {
            if (obj.childCount > 2)
            {
                for (int i = 0; i < obj.childCount; ++i)
                {
                    int check = 0;
                    for (int j = 0; j < outfitUnlockeds.Count; j++)
                    {
                        if (outfitUnlockeds[j] - 1 == index)
                        {
                            obj.GetChild(i).GetComponent<AccessoryUI>().UpdateMission(true, 0);
                            break;
                        }
                        check++;
                    }
                    if (check == outfitUnlockeds.Count)
                    {
                        AccessoryUI accessory = obj.GetChild(i).GetComponent<AccessoryUI>().UpdateMission(false, outfitPanel.GetComponent<SuperScrollUI>().valueAccessory[(obj.GetChild(i).GetComponent<AccessoryUI>().ID - 1) / 6]);
                        outfitLockeds.Add(obj.GetChild(i).GetComponent<AccessoryUI>());
                        if (accessory != null)
                        {
                            newOutfits.Add(accessory);
                        }
                    }
                    index++;
                }
            }
        }
        // Shows the first queued unlock; the popup's equip and no-thanks handlers go on to the
        // next one.
        if (newOutfits.Count > 0)
        {
            GetOutfitUnlockOutfitPanel(newOutfits[0]);
        }
        else
        {
            // With no unlock to show, the rate panel opens once per session on the fifth play if
            // the game has not been rated.
            if (GameController.instance.countPlay == 5 && PlayerPrefs.GetInt("IsRate") == 0 && GameController.instance.isShowRatePanel==false)
            {
                OpenRatePanel();
                GameController.instance.isShowRatePanel = true;
            }
        }
    }

    public void PressedBackBtnOutFitPanel()
    {
        outfitPanel.SetActive(false);
        mainPanel.SetActive(true);
        UpdateListOutfitUnlockeds();
        OnHome();
    }

    public void PressedUpgradeOutfitStore()
    {
        // Charges cost × 2^level before UpgradeManager raises the level, so the price is the one
        // shown. Example: cost 100 at level 1 charges 200, animated as ten steps of -20.
        StartCoroutine(EffectCoinMoneyPanel(-(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().costUpgrade
                * (int)Mathf.Pow(2, UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit])), false));
        UpgradeManager.instance.UpgradeOutfit(GameController.instance.currentOutfit);
        animOutfit.OnUpgradeAnim();
        SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
        SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, true);
        outfitUI[GameController.instance.currentOutfit].SetLevelOutfit();
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.upgrade);
    }

    public void SetValueInfoOutfitSelectedOutfitStorePanel(int ID, bool isUpgrade)
    {
        Debug.Log(ID);
        // Health is 6, plus the outfit's hpAdded, plus hpUpgraded per level; an ID below 0 means
        // no outfit and leaves 6.
        float hp = 6;
        if (ID >= 0)
        {
            hp += Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().hpAdded;
            if (UpgradeManager.instance.outfitLevel[ID] > 0)
            {
                hp += Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().hpUpgraded * UpgradeManager.instance.outfitLevel[ID];
            }
        }
        // The stat is rounded to an integer, split into ten segments, and each segment value picks
        // a colour from colorLevelHp.
        int[] progressesHp = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(hp));
        for (int i = 0; i < 10; i++)
        {
            progressHpOutfitStore[i].color = colorLevelHp[progressesHp[i]];
        }
        // The damage bar uses the equipped bow, at base × (1 + 0.3 × level).
        float damage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            damage += 0.3f * UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * damage;
        }
        progressesHp = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(damage));
        for (int i = 0; i < 10; i++)
        {
            progressDamageOutfitStore[i].color = colorLevelHp[progressesHp[i]];
        }
    }

    public void SetValueUpgradeOutfitSelectedOufitStorePanel(int ID)
    {
        if (ID >= 0)
        {
            if (outfitUI[ID].canUse)
            {
                // The level cap is 6; at the cap the button is disabled and reads "COMING SOON".
                if (UpgradeManager.instance.outfitLevel[ID] < 6)
                {
                    // Can upgrade when gold is at least cost × 2^level. The price is written from
                    // a float product, so 100 × 2^2 shows as "400".
                    if (GameController.instance.gold >= Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade
                    * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]))
                    {
                        upgradeBtnOutfitStore.raycastTarget = true;
                        upgradeBtnOutfitStore.color = enoughUpgrade;
                        goldEnoughUpgradeOutfitStore.text = "" + Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade
                        * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]);
                    }
                    else
                    {
                        upgradeBtnOutfitStore.color = notCanUpgrade;
                        upgradeBtnOutfitStore.raycastTarget = false;
                        goldEnoughUpgradeOutfitStore.text = "" + Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade
                        * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]);
                    }
                }
                else
                {
                    upgradeBtnOutfitStore.color = notCanUpgrade;
                    upgradeBtnOutfitStore.raycastTarget = false;
                    goldEnoughUpgradeOutfitStore.text = "COMING SOON";
                }
            }
            else
            {
                // Locked outfits show their price with the button disabled.
                upgradeBtnOutfitStore.color = notCanUpgrade;
                upgradeBtnOutfitStore.raycastTarget = false;
                goldEnoughUpgradeOutfitStore.text = "" + Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade
                    * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]);
            }
        }
        else
        {
            upgradeBtnOutfitStore.color = notCanUpgrade;
            upgradeBtnOutfitStore.raycastTarget = false;
            goldEnoughUpgradeOutfitStore.text = "COMING SOON";
        }
    }

    private Coroutine coInfoDmg, coInfoHp;
    public void PressedOutfitBtnOutfitPanel(AccessoryUI accessoryUI)
    {
        // The preview changes to the pressed outfit even when it is locked; ID is one-based.
        animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[accessoryUI.ID - 1].outfit.GetComponent<OufitController>().idAnim,
                Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        animOutfit.OnCompleteTweenEndAnim();
        // Languages 0 to 2 choose the mission text; other values leave the old text.
        switch (GameController.instance.language)
        {
            case 0:
                missionInfoCharOutfitPanel.text = accessoryUI.contentMission1;
                break;
            case 1:
                missionInfoCharOutfitPanel.text = accessoryUI.contentMission2;
                break;
            case 2:
                missionInfoCharOutfitPanel.text = accessoryUI.contentMission3;
                break;
        }
        if (coInfoDmg != null)
        {
            StopCoroutine(coInfoDmg);
        }
        if (coInfoHp != null)
        {
            StopCoroutine(coInfoHp);
        }
        SetValueUpgradeOutfitSelectedOufitStorePanel(accessoryUI.ID - 1);
        SetValueInfoOutfitSelectedOutfitStorePanel(accessoryUI.ID - 1, false);
        outfitSelectedTxtOutfitPanel.text = accessoryUI.nameOutfit;
        progressTxtInfoOutfitPanel.text = accessoryUI.valueCurrent + "/" + accessoryUI.valueMission;
        // Mission progress as current over target, using float division.
        progressInfoCharOutfitPanel.fillAmount = (float)accessoryUI.valueCurrent / accessoryUI.valueMission;
        // A usable outfit is equipped and saved right away; a locked one only moves the selection
        // highlight.
        if (accessoryUI.canUse)
        {
            infoObjOutfitPanel.SetActive(false);
            if (curOutfitSelectedOutfitPanel != null)
            {
                curOutfitSelectedOutfitPanel.SetColorShopSlot();
            }
            curOutfitSelectedOutfitPanel = accessoryUI;
            curOutfitSelectedOutfitPanel.shopSlotImg.color = useColorOutfitPanel;
            GameController.instance.currentOutfit = accessoryUI.ID - 1;
            PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
        }
        else
        {
            // The info bubble is shown and pinned to the slot's pick point only for outfits that
            // have a mission.
            if (accessoryUI.missionToAchiveOutFit != MissionToAchiveOutFit.None)
            {
                infoObjOutfitPanel.SetActive(true);
                infoObjOutfitPanel.transform.position = accessoryUI.pick.position;
                infoObjOutfitPanel.transform.GetComponent<InfoCharStoreUI>().parent = accessoryUI.pick;
            }
            else
            {
                infoObjOutfitPanel.SetActive(false);
            }
            if (curOutfitSelectedOutfitPanel != null)
            {
                curOutfitSelectedOutfitPanel.SetColorShopSlot();
            }
            curOutfitSelectedOutfitPanel = accessoryUI;
        }
    }

    /// <summary>
    /// Animates the damage bar from prevProgress to progress in seven steps 0.02 s apart. Example:
    /// 0.2 to 0.55 moves 0.05 per step; a step that would overshoot upward lands exactly on the
    /// target.
    /// </summary>
    public IEnumerator SetAnimProgressInfoDamageOutfitPanel(float progress, float prevProgress)
    {
        progressDmgOutfit.fillAmount = prevProgress;
        int count = 7;
        for (int i = 0; i < count; ++i)
        {
            if (progressDmgOutfit.fillAmount + (progress - prevProgress) / count > progress)
            {
                progressDmgOutfit.fillAmount = progress;
            }
            else
            {
                progressDmgOutfit.fillAmount += (progress - prevProgress) / count;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Same seven-step animation for the health bar.
    /// </summary>
    public IEnumerator SetAnimProgressInfoHpOutfitPanel(float progress, float prevProgress)
    {
        progressHpOutfit.fillAmount = prevProgress;
        int count = 7;
        for (int i = 0; i < count; ++i)
        {
            if (progressHpOutfit.fillAmount + (progress - prevProgress) / count > progress)
            {
                progressHpOutfit.fillAmount = progress;
            }
            else
            {
                progressHpOutfit.fillAmount += (progress - prevProgress) / count;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    public void PressedInfoBtnOutfitPanel()
    {
        infoCharOutfitPanel.SetActive(true);
    }

    public void GetOutfitUnlockOutfitPanel(AccessoryUI accessoryUI)
    {
        // Shows the unlock popup for an outfit, marks it usable and saves its one-based ID to
        // "OutfitUnlocked".
        getNewWeaponPanel.SetActive(true);
        nameNewWeapon.text = accessoryUI.nameOutfit;
        if (GameController.instance.music == 1)
        {
            // The jingle plays only with music switched on.
            getNewWeaponPanel.GetComponent<AudioSource>().Play();
        }

        animGetNewWeapon.gameObject.SetActive(true);
        newBowPanel.SetActive(true);
        effectNewBow.SetActive(true);
        outfitUnlockeds.Add(accessoryUI.ID);
        accessoryUI.canUse = true;
        accessoryUI.shopSlotImg.color = accessoryUI.unLockColor;
        accessoryUI.nameOutfitTxt.color = accessoryUI.lockColor;
        animGetNewWeapon.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[accessoryUI.ID - 1].outfit.GetComponent<OufitController>().idAnim,
                Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        animGetNewWeapon.OnStart(Manager.instance.outfitOfPlayers[accessoryUI.ID - 1].outfit.GetComponent<OufitController>().idAnim,
                Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim, true);
        PlayerPrefsX.SetIntArray("OutfitUnlocked", outfitUnlockeds.ToArray());
        idCurrentOutfitUnlock = accessoryUI.ID;
        // Clears any bow model left in the shared popup, because this popup is announcing an
        // outfit.
        if (newBowGetNewWeaponPanel.childCount > 0)
        {
            Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
        }
        outfitLockeds.Remove(accessoryUI);
        // Tells the popup handlers that this announcement is an outfit.
        isEquipBow = false;
    }

    public void PressedWatchVideooutfitPanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads outfit store bonus coin");
            // The rewarded ad counts toward "WatchAds" and hides the button until the store is
            // opened again; the 70 gold is shown through the gift popup.
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            watchAdsOutfitPanel.SetActive(false);
            goldAddEffectGoldGift.text = "+" + 70;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void OnStartBowStorePanel()
    {
        watchAdsBowStorePanel.SetActive(true);
        int index = 0;
        bowlockeds.Clear();
        // Rows with more than three children are regular grids whose slots are numbered in scene
        // order and compared directly with the zero-based bow indices; rows with two or three
        // children hold special bows.
        foreach (Transform obj in contentBowStorePanel)
        {
            if (obj.childCount > 3)
            {
                for (int i = 0; i < obj.childCount; ++i)
                {
                    int check = 0;
                    for (int j = 0; j < bowUnlockeds.Count; j++)
                    {
                        // The break stops at the first match, so a bow listed several times for
                        // its pieces is still marked unlocked once.
                        if (bowUnlockeds[j] == index)
                        {
                            obj.GetChild(i).GetComponent<BowUI>().UpdateMission(true);
                            break;
                        }
                        check++;
                    }
                    if (check == bowUnlockeds.Count)
                    {
                        obj.GetChild(i).GetComponent<BowUI>().UpdateMission(false);
                        bowlockeds.Add(obj.GetChild(i).GetComponent<BowUI>());
                    }
                    index++;
                }
            }
            else if (obj.childCount == 2)
            {
                // Single special bows are tied to VIP access, the starter pack or the
                // daily-mission flag "IsRewarded"; the mask hides them until the flag is set.
                if (obj.GetChild(0).GetComponent<BowUI>().isVipAccess)
                {
                    if (GameController.instance.isVipAccess == 1)
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    obj.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
                else if (obj.GetChild(0).GetComponent<BowUI>().isStarterPack)
                {
                    if (PlayerPrefs.GetInt("IsStarterPack") == 1)
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    obj.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
                else if (obj.GetChild(0).GetComponent<BowUI>().isDailyMission)
                {
                    if (PlayerPrefs.GetInt("IsRewarded") == 1)
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        obj.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    obj.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
            }
            else if (obj.childCount == 3)
            {
                // Three-child rows hold the two Noel pack bows, unlocked together.
                if (PlayerPrefs.GetInt("IsNoelPack") == 1)
                {
                    obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                    obj.GetChild(0).GetComponent<BowUI>().canUse = true;
                    obj.GetChild(1).GetComponent<BowUI>().mask.SetActive(false);
                    obj.GetChild(1).GetComponent<BowUI>().canUse = true;
                }
                else
                {
                    obj.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                    obj.GetChild(0).GetComponent<BowUI>().canUse = false;
                    obj.GetChild(1).GetComponent<BowUI>().mask.SetActive(true);
                    obj.GetChild(1).GetComponent<BowUI>().canUse = false;
                }
                obj.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                obj.GetChild(1).GetComponent<BowUI>().SetInfoBow();
            }
        }
        // Lays out the scroll after the lock states change.
        bowStorePanel.GetComponent<SuperScrollUI>().SetValueContentScroll();
    }


    public bool SetNoticeBowStorePanel()
    {
        for (int i = 0; i < bowUI.Count; i++)
        {
            // The first piece marks ownership and is not counted toward upgrades. Level n needs (n
            // + 1) × 3 more. Example: at level 0 a bow needs 4 pieces in total for the badge.
            if (UpgradeManager.instance.bowPiece[i] - 1 >= (UpgradeManager.instance.bowLevel[i] + 1) * 3)
            {
                return true;
            }
        }
        return false;
    }


    public void PressedBackBtnBowStorePanel()
    {
        bowStorePanel.SetActive(false);
        mainPanel.SetActive(true);
        OnHome();
    }

    public void PressedBowBtnBowStorePanel(BowUI accessoryUI)
    {
        //Select Weapon
        if (bowParentSelectedBowStore.childCount > 0)
        {
            bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
        }

        GameObject spawnBow = Manager.instance.bows[accessoryUI.ID].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero);
        spawnBow.transform.localScale = Vector3.one;
        GameObject spawnArrow = Manager.instance.bows[accessoryUI.ID].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore);
        spawnArrow.transform.localScale = Vector3.one;

        animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();

        bowSelected = accessoryUI.ID;
        bowSelectedTxtBowStorePanel.text = accessoryUI.nameBow;
        if (coInfoDmg != null)
        {
            StopCoroutine(coInfoDmg);
        }
        if (coInfoHp != null)
        {
            StopCoroutine(coInfoHp);
        }
        SetValueUpgradeBowSelectedBowStorePanel(accessoryUI.ID);
        SetValueInfoBowSelecetedBowStorePanel(accessoryUI.ID, false);
        // Health here is 6 plus hpAdded plus 2 per outfit level, animated from 0 to hp / 60.
        float hp = 6;
        if (GameController.instance.currentOutfit >= 0)
        {
            hp += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpAdded;
            if (UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
            {
                hp += 2 * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
            }
        }
        StartCoroutine(SetAnimProgressInfoHpBowStorePanel(hp / 60, 0));
        infoNameBowStorePanel.text = accessoryUI.nameBow;
        if (weaponSelectedBowStore.childCount > 0)
        {
            Destroy(weaponSelectedBowStore.GetChild(0).gameObject);
        }
        GameObject spawn = Instantiate(accessoryUI.character, weaponSelectedBowStore);
        spawn.transform.localScale = Vector3.one;
        spawn.transform.localPosition = Vector3.zero;

        // Usable bows are equipped and saved; regular ones show the info bubble at their slot, and
        // pack or reward bows open the character info panel instead.
        if (accessoryUI.canUse)
        {
            GameController.instance.currentBow = accessoryUI.ID;
            PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
            if (!accessoryUI.isStarterPack && !accessoryUI.isVipAccess && !accessoryUI.isDailyMission && !accessoryUI.isNoel)
            {
                infoObjBowStorePanel.SetActive(true);
                infoObjBowStorePanel.transform.position = accessoryUI.pick.position;
                infoObjBowStorePanel.transform.GetComponent<InfoCharStoreUI>().parent = accessoryUI.pick;
            }
            else
            {
                infoCharBowStorePanel.SetActive(true);
            }
        }
        else
        {
            infoObjBowStorePanel.SetActive(false);
        }
    }

    public void PressedUpgraBowBowStore()
    {
        // The title shows the next level, and the damage gain is 30% of base damage per level.
        // Example: base 10 shows "+3".
        nameUpgradePanel.text = bowUI[GameController.instance.currentBow].nameBow + " +" + (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] + 1);
        damageAddedTxtUpgradePanel.text = "" + Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage * 0.3f;
        // Colour from ceil((level + 1) / 5): target levels 1 to 5 use entry 1 and 6 to 10 use
        // entry 2.
        nameUpgradePanel.color = colorLevelUpgrade[Mathf.CeilToInt((UpgradeManager.instance.bowLevel[GameController.instance.currentBow] + 1) / 5.0f)];
        if (bowParentUpgradePanel.childCount > 0)
        {
            bowParentUpgradePanel.GetChild(0).gameObject.Recycle();
            arrowParentUpgradePanel.GetChild(0).gameObject.Recycle();
        }

        GameObject spawnBow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentUpgradePanel);
        spawnBow.transform.localScale = Vector3.one;
        GameObject spawnArrow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentUpgradePanel);
        spawnArrow.transform.localScale = Vector3.one;
        // The panel is shown before UpgradeBow runs, so its texts show the level being reached;
        // the refresh after the upgrade uses the new level.
        upgradeBowPanel.SetActive(true);
        UpgradeManager.instance.UpgradeBow(GameController.instance.currentBow);
        SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
        SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, true);
        bowUI[GameController.instance.currentBow].SetInfoBow();
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.upgrade);
    }

    public void SetValueUpgradeBowSelectedBowStorePanel(int ID)
    {
        // Pieces are shown as (pieces - 1) over (level + 1) × 3. Example: 7 pieces at level 1
        // shows "6/6" and enables both buttons.
        if (UpgradeManager.instance.bowPiece[ID] > 0 && UpgradeManager.instance.bowLevel[ID] < 6)
        {
            pieceBowBowStore.text = "" + (UpgradeManager.instance.bowPiece[ID] - 1) + "/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
            infoPieceBowBowStore.text = "" + (UpgradeManager.instance.bowPiece[ID] - 1) + "/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
            if (UpgradeManager.instance.bowPiece[ID] - 1 >= (UpgradeManager.instance.bowLevel[ID] + 1) * 3)
            {
                upgradeBtnBowStore.raycastTarget = true;
                infoUpgradeBtnBowStore.raycastTarget = true;
                upgradeBtnBowStore.color = enoughUpgrade;
                infoUpgradeBtnBowStore.color = enoughUpgrade;
            }
            else
            {
                upgradeBtnBowStore.color = notCanUpgrade;
                infoUpgradeBtnBowStore.color = notCanUpgrade;
                upgradeBtnBowStore.raycastTarget = false;
                infoUpgradeBtnBowStore.raycastTarget = false;
            }
        }
        else
        {
            upgradeBtnBowStore.color = notCanUpgrade;
            upgradeBtnBowStore.raycastTarget = false;
            infoUpgradeBtnBowStore.color = notCanUpgrade;
            infoUpgradeBtnBowStore.raycastTarget = false;
            // At level 6 or more both texts read "COMING SOON"; an unowned bow with 0 pieces shows
            // "0/" and the requirement.
            if (UpgradeManager.instance.bowLevel[ID] >= 6)
            {
                pieceBowBowStore.text = "COMING SOON";
                infoPieceBowBowStore.text = "COMING SOON";
            }
            else
            {
                pieceBowBowStore.text = "0/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
                infoPieceBowBowStore.text = "0/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
            }
        }
    }

    public void SetValueInfoBowSelecetedBowStorePanel(int ID, bool isUpgrade)
    {
        float hp = 6;
        // Health here counts hpUpgraded for every level; at level 0 the product adds nothing.
        if (GameController.instance.currentOutfit >= 0)
        {
            hp += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpAdded;
            hp += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpUpgraded * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
        }
        int[] progressesHp = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(hp));
        for (int i = 0; i < 10; i++)
        {
            progressHealthBowStore[i].color = colorLevelHp[progressesHp[i]];
        }
        float damage = Manager.instance.bows[ID].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[ID] > 0)
        {
            damage += 0.3f * UpgradeManager.instance.bowLevel[ID] * damage;
        }
        progressesHp = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(damage));
        for (int i = 0; i < 10; i++)
        {
            progressDamageBowStore[i].color = colorLevelHp[progressesHp[i]];
        }
        // Damage text as the raw float, e.g. 8 for base 5 at level 2.
        infoDamageBowStorePanel.text = "" + damage;
        // The first matching arrow flag decides: double bows show 2, triple bows 3, and others 1;
        // the icons shown follow the same count.
        if (GameController.instance.bows[ID].GetComponent<BowScript>().isDoubleArrowDiscrete)
        {
            infoRangeBowStorePanel.text = "" + 2;
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isDoubleArrowTogether)
        {
            infoRangeBowStorePanel.text = "" + 2;
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isTrippleArrowDiscrete)
        {
            infoRangeBowStorePanel.text = "" + 3;
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(true);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isTrippleArrowTogether)
        {
            infoRangeBowStorePanel.text = "" + 3;
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(true);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else
        {
            infoRangeBowStorePanel.text = "" + 1;
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(false);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Seven-step animation of the bow store damage bar from start toward progress, 0.02 s per
    /// step.
    /// </summary>
    public IEnumerator SetAnimProgressInfoDamageBowStorePanel(float progress, float start)
    {
        progressDmgBowStore.fillAmount = start;
        int count = 7;
        for (int i = 0; i < count; ++i)
        {
            if (progressDmgBowStore.fillAmount + (progress - start) / count > progress)
            {
                progressDmgBowStore.fillAmount = progress;
            }
            else
            {
                progressDmgBowStore.fillAmount += (progress - start) / count;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Seven steps of (progress - start) / 7 from an empty bar, 0.02 s apart.
    /// </summary>
    public IEnumerator SetAnimProgressInfoHpBowStorePanel(float progress, float start)
    {
        progressHpBowStore.fillAmount = 0;
        int count = 7;
        for (int i = 0; i < count; ++i)
        {
            if (progressHpBowStore.fillAmount + (progress - start) / count > progress)
            {
                progressHpBowStore.fillAmount = progress;
            }
            else
            {
                progressHpBowStore.fillAmount += (progress - start) / count;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    public void PressedInfoBtnBowStorePanel()
    {
        infoCharBowStorePanel.SetActive(true);
    }

    /// <summary>
    /// The parameter hides the bowUI list field, so bowUI in this method means the bow passed in.
    /// </summary>
    public void GetBowUnlockBowStorePanel(BowUI bowUI)
    {
        bowUI.canUse = true;
        newBowPanel.SetActive(true);
        effectNewBow.SetActive(true);
        bowUnlockeds.Add(bowUI.ID);
        // Adds one piece and saves the new entry, so a bow won again counts toward its next
        // upgrade.
        UpgradeManager.instance.bowPiece[bowUI.ID]++;
        // Refreshes upgrade widgets for the bow selected in the store, which may be a different
        // bow from the one granted.
        SetValueUpgradeBowSelectedBowStorePanel(bowSelected);
        bowUI.pieceBowTxt.text = "" + UpgradeManager.instance.bowPiece[bowUI.ID];
        nameNewWeapon.text = bowUI.nameBow;
        bowUI.shopSlotImg.color = bowUI.unLockColor;
        bowUI.nameBowTxt.color = bowUI.unLockColorTxt;
        PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
        idCurrentBowUnlock = bowUI.ID;
        getNewWeaponPanel.SetActive(true);
        if (GameController.instance.music == 1)
        {
            getNewWeaponPanel.GetComponent<AudioSource>().Play();
        }
        if (newBowGetNewWeaponPanel.childCount > 0)
        {
            Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
        }
        GameObject spawn = Instantiate(bowUI.character, Vector3.zero, Quaternion.identity, newBowGetNewWeaponPanel);
        spawn.transform.localScale = Vector3.one;
        spawn.transform.localPosition = Vector3.zero;
        bowlockeds.Remove(bowUI);
        // Tells the popup handlers that this announcement is a bow.
        isEquipBow = true;
    }

    public void PressedWatchVideoBowStorePanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads BowStore bonus coin");
            // Counts toward "WatchAds", hides the button until the store is opened again and shows
            // 70 gold in the gift popup.
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            watchAdsBowStorePanel.SetActive(false);
            goldAddEffectGoldGift.text = "+" + 70;
            EffectGoldGiftPanel.SetActive(true);
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            effectGoldGoldGift.Play();
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void PressedBackBtnSettingPanel()
    {
        // Refreshes unlocks and home progress before returning to the main panel.
        UpdateListOutfitUnlockeds();
        OnHome();
        settingPanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void PressedControlBtnSettingPanel()
    {
        // Flips the 0/1 flag, 0 meaning left and 1 right, and swaps which text shows which
        // player's score.
        GameController.instance.control = 1 - GameController.instance.control;
        PlayerPrefs.SetInt("Control", GameController.instance.control);
        ConvertScoreTxtMode2PlayerFollowControl();
        SetControlSettingPanel();
    }

    public void SetControlSettingPanel()
    {
        if (GameController.instance.control == 0)
        {
            controlTxtSettingPanel.text = LanguageManager.instance.left;
        }
        else
        {
            controlTxtSettingPanel.text = LanguageManager.instance.right;
        }
    }

    public void PressedSoundBtnSettingPanel()
    {
        GameController.instance.sound = 1 - GameController.instance.sound;
        PlayerPrefs.SetInt("Sound", GameController.instance.sound);
        SetSoundSettingPanel();
    }

    public void SetSoundSettingPanel()
    {
        // Example: sound 1 hides entry 1 and shows entry 0, then the manager applies the new
        // setting to its AudioSource.
        soundSettingPanel[GameController.instance.sound].SetActive(false);
        soundSettingPanel[1 - GameController.instance.sound].SetActive(true);
        SoundAndAudioManager.instance.SetSound(SoundAndAudioManager.instance.GetComponent<AudioSource>());
    }

    public void PressedMusicBtnSettingPanel()
    {
        GameController.instance.music = 1 - GameController.instance.music;
        PlayerPrefs.SetInt("Audio", GameController.instance.music);
        SetMusicSettingPanel();
    }

    public void SetMusicSettingPanel()
    {
        musicSettingPanel[GameController.instance.music].SetActive(false);
        musicSettingPanel[1 - GameController.instance.music].SetActive(true);
    }

    public void PressedLanguageBtnSettingPanel(bool isLeft)
    {
        if (isLeft)
        {
            // Cycles three languages; adding 2 mod 3 steps back one. Example: 0 goes to 2.
            GameController.instance.language = (GameController.instance.language + 2) % 3;
        }
        else
        {
            GameController.instance.language = (GameController.instance.language + 1) % 3;
        }
        PlayerPrefs.SetInt("Language", GameController.instance.language);
        // Strings are reloaded first, then every text that uses them is rewritten.
        LanguageManager.instance.SetLanguageTxt();
        SetControlSettingPanel();
        SetLanguageSettingPanel();
        SetBestScoreTxtMainPanel();
        SetLevelTxtMainPanel();
        SetFbTxtSettingPanel();
        SetInsTxtSettingPanel();
    }

    public void SetLanguageSettingPanel()
    {
        switch (GameController.instance.language)
        {
            case 0:
                languageTxtSettingPanel.text = "ENG";
                break;
            case 1:
                languageTxtSettingPanel.text = "RUS";
                break;
            case 2:
                languageTxtSettingPanel.text = "GER";
                break;
        }
    }

    public void SetFbTxtSettingPanel()
    {
        // After a share the button becomes a plain visit link and its icon is hidden.
        if (PlayerPrefs.GetInt("isShareFb") == 1)
        {
            fbTxtSettingPanel.text = LanguageManager.instance.visitUs;
            fbImgSettingPanel.gameObject.SetActive(false);
        }
    }

    public void PressedFBBtnSettingPanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            // The 100-gold reward is paid once per install, checked when the callback fires.
            if (PlayerPrefs.GetInt("isShareFb") == 0)
            {
                goldAddEffectGoldGift.text = "+" + 100;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
                PlayerPrefs.SetInt("isShareFb", 1);
                SetFbTxtSettingPanel();
                PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowFacebook(onClose);
    }

    public void PressedInsBtnSettingPanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            // Same one-time reward, under a separate flag.
            if (PlayerPrefs.GetInt("isShareIns") == 0)
            {
                goldAddEffectGoldGift.text = "+" + 100;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
                PlayerPrefs.SetInt("isShareIns", 1);
                SetInsTxtSettingPanel();
                PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowInstagram(onClose);
    }

    public void SetInsTxtSettingPanel()
    {
        if (PlayerPrefs.GetInt("isShareIns") == 1)
        {
            insTxtSettingPanel.text = LanguageManager.instance.visitUs;
            insImgSettingPanel.gameObject.SetActive(false);
        }
    }

    public void PressedRestoreBtnSettingPanel()
    {
        LormeTix.Bridge.BridgeController.instance.RestorePurchase();
    }



    public void CancelVip()
    {
        // Clears the saved VIP flag and re-equips bow 0 with no outfit (-1), saved, and shows the
        // VIP offers again.
        PlayerPrefs.SetInt("IsVipAccess", 0);
        GameController.instance.currentBow = 0;
        GameController.instance.currentOutfit = -1;
        PlayerPrefs.SetInt("CurBow", 0);
        PlayerPrefs.SetInt("CurOutfit", -1);
        vipAccessMainPanel.gameObject.SetActive(true);
        vipAccessSettingPanel.gameObject.SetActive(true);
    }

    public void PressedVipAccessBtnSettingPanel()
    {
        vipAccessPanel.SetActive(true);
        vipAccessAnim.Play(0, 0, 0);
        goldPanel.SetActive(false);
    }

    public void OnStartModeCampain()
    {
        // The gold counter stops taking clicks while a match runs.
        goldPanel.GetComponent<Text>().raycastTarget = false;
        item.gameObject.SetActive(true);
        animBoss.SetActive(false);
        // Control 1 mirrors item across x = 0 for the other hand.
        if (GameController.instance.control == 0)
        {
            item.position = startPosItem;
        }
        else
        {
            item.position = new Vector3(-startPosItem.x, startPosItem.y, startPosItem.z);
        }
        // Shows the saved running score, not a reset value.
        scoreTxtModeCampainPanel.text = "" + PlayerPrefs.GetInt("CurScore");
        levelTxtModeCampainPanel.text = LanguageManager.instance.level + " " + GameController.instance.level;
        progressBarModeCampainPanel.transform.parent.gameObject.SetActive(true);
        progressBarModeCampainPanel.fillAmount = 0;
        SetHealTxtModeCampain();
        SetShieldTxtModeCampain();

        // With isPlayTutorial at 1 the tutorial is hidden and GameController's
        // isSpawnSuperHintFire is set to 1.
        if(GameController.instance.isPlayTutorial == 1)
        {
            animTutorial.gameObject.SetActive(false);
            GameController.instance.isSpawnSuperHintFire = 1;
        }
    }

    public void SetScoreTxtModeCampain(int score)
    {
        scoreTxtModeCampainPanel.text = "" + score;
    }

    public void SetProgressBarLevel(float expEnough)
    {
        // With zero experience the bar is set directly to 0; otherwise it climbs through the
        // coroutine.
        if (GameController.instance.exp == 0)
        {
            progressBarModeCampainPanel.fillAmount = GameController.instance.exp / expEnough;
        }
        else
        {
            StartCoroutine(SetAnimProgressBarLevel(expEnough));
        }
    }

    public IEnumerator SetAnimProgressBarLevel(float expEnough)
    {
        // Rises by 0.1 every 0.02 s and lands exactly on exp / expEnough. Example: 0.3 to 0.75
        // takes five steps. It does not move down.
        while (progressBarModeCampainPanel.fillAmount < (GameController.instance.exp / expEnough))
        {
            if (progressBarModeCampainPanel.fillAmount + 0.1f > GameController.instance.exp / expEnough)
            {
                progressBarModeCampainPanel.fillAmount = GameController.instance.exp / expEnough;
            }
            else
            {
                progressBarModeCampainPanel.fillAmount += 0.1f;
            }

            yield return new WaitForSeconds(0.02f);
        }
    }

    public void OnBossStartAppear()
    {
        animBoss.transform.GetChild(0).gameObject.SetActive(true);
        animBoss.GetComponent<Animator>().enabled = true;
        animBoss.SetActive(true);
        if (GameController.instance.music == 1)
        {
            animBoss.GetComponent<AudioSource>().Play();
        }
        // Boss name from the roster slot (level - startLv) % rosterSize. Example: start 4, end 6
        // and level 5 read slot 1.
        nameBoss.text = Manager.instance.outfitOfPlayers[outfitBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].outfit.GetComponent<OufitController>().nameOutfit;
        progressBarModeCampainPanel.transform.parent.gameObject.SetActive(false);
    }

    public void OnBossEndAppear()
    {
        animBoss.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void PressedHealBtnModeCampain()
    {
        Manager.instance.player1.GetHealItem(false);
    }

    public void SetHealTxtModeCampain()
    {
        // Blank when none are held; greyed and unclickable when there are none and gold is under
        // 100.
        if (GameController.instance.heal == 0)
        {
            healTxtModeCampainPanel.text = "";
        }
        else
        {
            healTxtModeCampainPanel.text = "" + GameController.instance.heal;
        }
        if (GameController.instance.gold < 100 && GameController.instance.heal == 0)
        {
            healImgModeCampainPanel.color = new Color(1, 1, 1, 0.3f);
            healImgModeCampainPanel.raycastTarget = false;
            valueHealModeCampain.SetActive(true);
        }
        else
        {
            if (GameController.instance.heal > 0)
            {
                valueHealModeCampain.SetActive(false);
            }
            else
            {
                valueHealModeCampain.SetActive(true);
            }
            healImgModeCampainPanel.color = Color.white;
            healImgModeCampainPanel.raycastTarget = true;
        }
    }

    public void PressedShieldBtnModeCampain()
    {
        Manager.instance.player1.GetShieldItem(5, false);
    }

    public void SetShieldTxtModeCampain()
    {
        // Same rules as the heal button, applied to shields.
        if (GameController.instance.shield == 0)
        {
            shieldTxtModeCampainPanel.text = "";
        }
        else
        {
            shieldTxtModeCampainPanel.text = "" + GameController.instance.shield;
        }
        if (GameController.instance.gold < 100 && GameController.instance.shield == 0)
        {
            shieldImgModeCampainPanel.color = new Color(1, 1, 1, 0.3f);
            shieldImgModeCampainPanel.raycastTarget = false;
            valueShieldModeCampain.SetActive(true);
        }
        else
        {
            if (GameController.instance.shield > 0)
            {
                valueShieldModeCampain.SetActive(false);
            }
            else
            {
                valueShieldModeCampain.SetActive(true);
            }
            shieldImgModeCampainPanel.color = Color.white;
            shieldImgModeCampainPanel.raycastTarget = true;
        }
    }

    public IEnumerator EffectScoreModeCampainPanel(int scoreAdd)
    {
        // Score and best score are saved first, then the display counts up from the old value, so
        // the saved totals are right even if the count is cut short.
        int score = GameController.instance.score;
        GameController.instance.score += scoreAdd;

        PlayerPrefs.SetInt("CurScore", GameController.instance.score);
        if (GameController.instance.bestScore < GameController.instance.score)
        {
            GameController.instance.bestScore = GameController.instance.score;
            PlayerPrefs.SetInt("BestScore", GameController.instance.score);
            instance.SetBestScoreTxtMainPanel();
        }
        // Below 10 it counts one at a time. Otherwise ten steps of scoreAdd / 10 with the last
        // step taking the rest. Example: 47 adds 4 nine times, then 11.
        if (scoreAdd < 10)
        {
            for (int i = 0; i < scoreAdd; ++i)
            {
                yield return new WaitForSeconds(0.025f);
                score++;
                SetScoreTxtModeCampain(score);
            }
        }
        else
        {
            for (int i = 0; i < 10; ++i)
            {
                yield return new WaitForSeconds(0.025f);
                if (i == 9)
                {
                    score += scoreAdd - scoreAdd / 10 * 9;
                }
                else
                {
                    score += scoreAdd / 10;
                }
                SetScoreTxtModeCampain(score);
            }
        }
    }

    public void RunEffectScoreModeCampain(int scoreAdd)
    {
        StartCoroutine(EffectScoreModeCampainPanel(scoreAdd));
    }

    public void OnLoseGameModeCampain()
    {
        // The lose-screen icon and banner each follow their own switch while promotion is on, and
        // both are hidden when it is off.
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion)
        {
            if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
            {
                CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconLoseGame);
            }
            else
            {
                CrossPromotionManager.instance.sprIconLoseGame.transform.parent.gameObject.SetActive(false);
            }
            if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableBannerOnSetting == 1)
            {
                CrossPromotionManager.instance.ShowBanner(CrossPromotionManager.instance.sprBannerLoseGame);
            }
            else
            {
                CrossPromotionManager.instance.sprBannerLoseGame.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            CrossPromotionManager.instance.sprIconLoseGame.transform.parent.gameObject.SetActive(false);
            CrossPromotionManager.instance.sprBannerLoseGame.transform.parent.gameObject.SetActive(false);
        }
        
        // Disabling the manager's AudioSource stops the background music before the lose sound
        // plays.
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameLose);
        watchAdsLoseGame.SetActive(true);
        GameController.instance.stateGame = StateGame.EndGame;
        modeCampainPanel.SetActive(false);
        endLoseModeCampainPanel.SetActive(true);
        SetScoreTxtLoseGameModeCampain();
        SetLevelTxtLoseGameModeCampain();
        // The home screen and outfit check run while the lose screen is visible, so an unlock
        // popup can appear over it.
        OnHome();
        UpdateListOutfitUnlockeds();
    }

    public void SetScoreTxtLoseGameModeCampain()
    {
        // Shows the best score rather than the score of this run.
        scoreTxtEndLoseGameModeCampain.text = "" + GameController.instance.bestScore;
    }

    public void SetLevelTxtLoseGameModeCampain()
    {
        levelTxtEndLoseGameModeCampain.text = LanguageManager.instance.level + " " + GameController.instance.level;
    }

    public void PressedShareBtnLoseGameModeCampain()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        LormeTix.Bridge.BridgeController.instance.ShareGame(onClose);
    }

    public void PressedAdsBtnLoseGameModeCampain()
    {
        // Calls NayThiAnReward on JalvenorCoiLamCCGiKoBiet before the rewarded ad.
        JalvenorCoiLamCCGiKoBiet.instance.NayThiAnReward();
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads bonus coin end lose game");
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            watchAdsLoseGame.SetActive(false);
            goldAddEffectGoldGift.text = "+" + 70;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void PressedRestartLoseGameModeCampain()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Manager.instance.OnStartGameModeCampain();
            OnStartModeCampain();
            GameController.instance.stateGame = StateGame.RunningGame;
            modeCampainPanel.SetActive(true);
            endLoseModeCampainPanel.SetActive(false);
            if (GameController.instance.sound == 1)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        // The restart runs in the callback, after the interstitial closes.
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, onClose);
    }

    public void PressedHomeLoseGameModeCampain()
    {
        // The interstitial gets no callback, so the screen change below happens at once.
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        goldPanel.GetComponent<Text>().raycastTarget = true;
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        endLoseModeCampainPanel.SetActive(false);
        modeCampainPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == 1)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }

    public void OnWinGameModeCampain(bool isCheckMission)
    {
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion && LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
        {
            CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconWinGame);
        }
        else
        {
            CrossPromotionManager.instance.sprIconWinGame.transform.parent.gameObject.SetActive(false);
        }
        
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        watchAdsWinGame.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        GameController.instance.stateGame = StateGame.EndGame;
        SetScoreTxtWinGameModeCampain();
        SetLevelTxtWinGameModeCampain();
        SetLevelTxtMainPanel();
        modeCampainPanel.SetActive(false);
        endWinModeCampainPanel.SetActive(true);
        // Next boss from roster slot (level - startLv) % rosterSize. Example: start 4, end 6 and
        // level 7 read slot 0.
        nameNextBossEndWinGameModeCampain.text = Manager.instance.outfitOfPlayers[outfitBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].outfit.GetComponent<OufitController>().nameOutfit;
        animEndWinGame.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[outfitBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].outfit.GetComponent<OufitController>().idAnim,
                   Manager.instance.bows[bowBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].GetComponent<BowScript>().idAnim);
        animEndWinGame.OnStart(Manager.instance.outfitOfPlayers[outfitBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].outfit.GetComponent<OufitController>().idAnim,
                Manager.instance.bows[bowBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].GetComponent<BowScript>().idAnim, true);
        // The home refresh and outfit unlock check run only when the caller asks.
        if (isCheckMission)
        {
            OnHome();
            UpdateListOutfitUnlockeds();
        }
    }

    public void SetScoreTxtWinGameModeCampain()
    {
        scoreTxtEndWinGameModeCampain.text = "" + GameController.instance.score;
    }

    public void SetLevelTxtWinGameModeCampain()
    {
        // Shows one less than GameController.level.
        levelTxtEndWinGameModeCampain.text = LanguageManager.instance.level + " " + (GameController.instance.level - 1);
    }

    public void SetImageNextBossWinGameModeCampain()
    {

    }

    public void PressedShareBtnWinGameModeCampain()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        // Sharing from the win screen goes through ShowInstagram; the share count rises when the
        // callback fires.
        LormeTix.Bridge.BridgeController.instance.ShowInstagram(onClose);
    }

    public void PressedAdsBtnWinGameModeCampain()
    {
        JalvenorCoiLamCCGiKoBiet.instance.NayThiAnReward();
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads bonus coin end win game ");
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            watchAdsWinGame.SetActive(false);
            goldAddEffectGoldGift.text = "+" + 70;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void PressedResumeWinGameModeCampain()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            GameController.instance.stateGame = StateGame.RunningGame;
            modeCampainPanel.SetActive(true);
            endWinModeCampainPanel.SetActive(false);
            progressBarModeCampainPanel.transform.parent.gameObject.SetActive(true);
            SetShieldTxtModeCampain();
            SetHealTxtModeCampain();
            Manager.instance.OnStartGameModeCampain();
            animBoss.SetActive(false);
            // The level text is read from the saved "Level" value rather than
            // GameController.level.
            levelTxtModeCampainPanel.text = LanguageManager.instance.level + " " + PlayerPrefs.GetInt("Level");
            if (GameController.instance.sound == 1)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, onClose);
    }

    public void PressedHomeWinGameModeCampain()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        goldPanel.GetComponent<Text>().raycastTarget = true;
        GameController.instance.stateGame = StateGame.StartGame;
        modeCampainPanel.SetActive(false);
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        endWinModeCampainPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == 1)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }

    public void OnStartMode2Player()
    {
        item.gameObject.SetActive(false);
        // The campaign item bar and gold counter are hidden in two-player mode, and the match
        // timer is reset.
        goldPanel.SetActive(false);
        scorePlayer1TxtMode2Player.text = "" + 0;
        scorePlayer2TxtMode2Player.text = "" + 0;
        GameController.instance.timePlayCurMode2Player = 0;
        GameController.instance.isPlayMode2Player = true;
    }

    public void ConvertScoreTxtMode2PlayerFollowControl()
    {
        // Swaps the two text references, so later SetScoreTxtPlayer calls write to the other side.
        Text temp = scorePlayer1TxtMode2Player;
        scorePlayer1TxtMode2Player = scorePlayer2TxtMode2Player;
        scorePlayer2TxtMode2Player = temp;
    }

    public void SetTimeTxtMode2Player(int time)
    {
        // Formats seconds as "MM SS". Example: 125 gives "02 05".
        int minutes = time / 60;
        int seconds = time % 60;
        if (minutes < 10)
        {
            if (seconds < 10)
            {
                timeMode2PlayerTxt.text = "0" + minutes + " 0" + seconds;
            }
            else
            {
                timeMode2PlayerTxt.text = "0" + minutes + " " + seconds;
            }
        }
        else
        {
            if (seconds < 10)
            {
                timeMode2PlayerTxt.text = minutes + " 0" + seconds;
            }
            else
            {
                timeMode2PlayerTxt.text = minutes + " " + seconds;
            }
        }
    }

    public void PressedBackBtnMode2Player()
    {
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        mode2PlayerPanel.SetActive(false);
        Manager.instance.OnEndGamePvP();
    }

    public void SetScoreTxtPlayer(bool isPlayer1)
    {
        if (isPlayer1)
        {
            scorePlayer1TxtMode2Player.text = "" + GameController.instance.score1;
        }
        else
        {
            scorePlayer2TxtMode2Player.text = "" + GameController.instance.score2;
        }
    }

    public void OnEndGamePvP()
    {
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        Manager.instance.OnEndGamePvP();
        // The higher score wins and equal scores are a draw, each with its own sound.
        if (GameController.instance.score1 > GameController.instance.score2)
        {
            noticeEndgameModePvP.text = LanguageManager.instance.player + " 1 " + LanguageManager.instance.win;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        }
        else if (GameController.instance.score1 < GameController.instance.score2)
        {
            noticeEndgameModePvP.text = LanguageManager.instance.player + " 2 " + LanguageManager.instance.win;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        }
        else
        {
            noticeEndgameModePvP.text = LanguageManager.instance.draw;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameDraw);
        }
        score1EndPvP.text = "" + GameController.instance.score1;
        headShot1EndPvP.text = "" + GameController.instance.headShot1;
        score2EndPvP.text = "" + GameController.instance.score2;
        headShot2EndPvP.text = "" + GameController.instance.headShot2;
        endgamePvPPanel.SetActive(true);
        UpdateListOutfitUnlockeds();
        OnHome();
    }

    public void PressedShareBtnEndGamePvP()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        LormeTix.Bridge.BridgeController.instance.ShareGame(onClose);
    }

    public void PressedReplayBtnEndGamePvP()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            endgamePvPPanel.SetActive(false);
            GameController.instance.stateGame = StateGame.RunningGame;
            Manager.instance.OnStartGameMode2Player();
            OnStartMode2Player();
            if (GameController.instance.sound == 1)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, onClose);
    }

    public void PressedHomeBtnEndGamePvP()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        endgamePvPPanel.SetActive(false);
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        mode2PlayerPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == 1)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }

    public void PressedEquipGetNewWeaponPanel()
    {
        effectNewBow.SetActive(false);
        getNewWeaponPanel.SetActive(false);
        newBowPanel.SetActive(false);
        // isEquipBow chooses what the popup announced: a bow is equipped from idCurrentBowUnlock,
        // an outfit from idCurrentOutfitUnlock - 1.
        if (isEquipBow)
        {
            GameController.instance.currentBow = idCurrentBowUnlock;
            PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
            if (newBowGetNewWeaponPanel.childCount > 0)
            {
                Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
            }
            // The bow store previews and stats are refreshed only while that store is open.
            if (bowStorePanel.activeSelf)
            {
                if (bowParentSelectedBowStore.childCount > 0)
                {
                    bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
                    GameObject spawnBow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero);
                    spawnBow.transform.localScale = Vector3.one;
                    arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
                    GameObject spawnArrow = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore);
                    spawnArrow.transform.localScale = Vector3.one;

                }
                animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();
                SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
                SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, false);
            }

            // Reopens the ad-bonus panel when a tier reward led here and more tiers remain.
            if (isOpenWatchAdsPanel)
            {
                OnStartWatchAdsBonusPanel();
            }
        }
        else
        {
            GameController.instance.currentOutfit = idCurrentOutfitUnlock - 1;
            PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
            if (outfitPanel.activeSelf)
            {
                // Indices of 0 or below preview with skin "0", as in PressedOutFitBtnOutfitPanel.
                if (GameController.instance.currentOutfit <= 0)
                {
                    animOutfit.SetSkinAndWeapon("0", Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
                }
                else
                {
                    animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().idAnim,
                        Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
                }
                animOutfit.OnCompleteTweenEndAnim();

                SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
                SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, false);
            }
            animGetNewWeapon.gameObject.SetActive(false);
        }
        // Removes the announced outfit from the queue and shows the next one, so several unlocks
        // appear one after another.
        if (newOutfits.Count > 0)
        {
            newOutfits.RemoveAt(0);
            if (newOutfits.Count > 0)
            {
                GetOutfitUnlockOutfitPanel(newOutfits[0]);
            }
        }
    }

    public void PressedNoThankGetNewWeaponPanel()
    {
        effectNewBow.SetActive(false);
        getNewWeaponPanel.SetActive(false);
        newBowPanel.SetActive(false);
        // Declining keeps the current gear; it hides the outfit preview or clears the bow model
        // and may reopen the ad-bonus panel.
        if (!isEquipBow)
        {
            animGetNewWeapon.gameObject.SetActive(false);
        }
        else
        {
            if (newBowGetNewWeaponPanel.childCount > 0)
            {
                Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
            }
            if (isOpenWatchAdsPanel)
            {
                OnStartWatchAdsBonusPanel();
            }
        }
        if (newOutfits.Count > 0)
        {
            newOutfits.RemoveAt(0);
            if (newOutfits.Count > 0)
            {
                GetOutfitUnlockOutfitPanel(newOutfits[0]);
            }
        }
    }

    public IEnumerator EffectCoinMoneyPanel(int coinAdd, bool isSound)
    {
        // The display counts from the old total while the real total changes at once.
        int gold = GameController.instance.gold;

        GameController.instance.gold += coinAdd;
        // maxGold adds up gold gained and ignores spending.
        if (coinAdd > 0)
        {
            GameController.instance.maxGold += coinAdd;
            PlayerPrefs.SetInt("MaxGold", GameController.instance.maxGold);
        }

        if (bowStorePanel.activeSelf)
        {
            bowStorePanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
        }
        else if (outfitPanel.activeSelf)
        {
            outfitPanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
        }
        // Saved through ObscuredPrefs under "Gold" before the animation, so the total is stored
        // even if the coroutine stops.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Gold", GameController.instance.gold);

        // Small positive amounts count one by one. Larger amounts use ten steps of coinAdd / 10
        // with the rest on the last step. Example: 700 adds 70 ten times; -200 subtracts 20 ten
        // times.
        if (Mathf.Abs(coinAdd) < 10)
        {
            for (int i = 0; i < coinAdd; ++i)
            {
                yield return new WaitForSeconds(0.025f);
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.coinAdd, Manager.instance.audioGold);
                gold++;
                SetGoldTxtMainPanel(gold);

            }
        }
        else
        {
            for (int i = 0; i < 10; ++i)
            {
                yield return new WaitForSeconds(0.025f);
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.coinAdd, Manager.instance.audioGold);
                if (i == 9)
                {
                    gold += coinAdd - coinAdd / 10 * 9;
                }
                else
                {
                    gold += coinAdd / 10;
                }
                SetGoldTxtMainPanel(gold);
            }
        }
    }

    public void RunEffectGold(int goldAdded, bool isSound)
    {
        // Lets callbacks and other classes start the gold animation with a plain method call.
        StartCoroutine(EffectCoinMoneyPanel(goldAdded, isSound));
    }

    public void OnStartStarterPackPanel()
    {
        starterPackPanel.SetActive(true);
    }

    public void PressedBackBtnStarterPanel()
    {
        starterPackPanel.SetActive(false);
    }

    public void PressedBuyNowStarterPackPanel()
    {
        string sku2 = "begineer_pack_299";
        UnityStringEvent onClose = new UnityStringEvent();
        onClose.AddListener((string result) =>
        {
            // Starter pack: 10 heals, 10 shields, 1000 gold and bowUI[31] with its unlock popup.
            if (result.Equals(sku2))
            {
                Debug.Log("Buy Beginner pack");
                GameController.instance.heal += 10;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 10;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                StartCoroutine(EffectCoinMoneyPanel(1000, true));
                starterPackPanel.SetActive(false);
                PlayerPrefs.SetInt("IsStarterPack", 1);
                iconStarterPack.SetActive(false);
                GetBowUnlockBowStorePanel(bowUI[31]);
            }
        });
        LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku2, onClose);
    }

    public void OnStartNoelPackPanel()
    {
        noelPackPanel.SetActive(true);
    }

    public void PressedBackBenNoelPackPanel()
    {
        noelPackPanel.SetActive(false);
    }

    public void PressedBuyNowNoelPackPanel()
    {
        string sku2 = "christmast_pack_999";
        UnityStringEvent onClose = new UnityStringEvent();
        onClose.AddListener((string result) =>
        {
            // Noel pack: 8 heals, 7 shields and 1500 gold, equips bow 32 and outfit 19, and adds
            // bows 32 and 33 directly, without an unlock popup.
            if (result.Equals(sku2))
            {
                GameController.instance.heal += 8;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 7;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                StartCoroutine(EffectCoinMoneyPanel(1500, true));
                noelPackPanel.SetActive(false);
                GameController.instance.currentBow = 32;
                PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
                PlayerPrefs.SetInt("IsNoelPack", 1);
                GameController.instance.currentOutfit = 19;
                PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
                iconNoelPack.SetActive(false);
                bowUnlockeds.Add(32);
                UpgradeManager.instance.bowPiece[32]++;
                bowUnlockeds.Add(33);
                UpgradeManager.instance.bowPiece[33]++;
                PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
            }
        });
        LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku2, onClose);
    }


    public void OpenRatePanel()
    {
        ratePanel.SetActive(true);
    }

    public void PressedRateNowRatePanel()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            // The rated flag is set only when the rate flow reports back.
            PlayerPrefs.SetInt("IsRate", 1);
            ratePanel.SetActive(false);
        });
        LormeTix.Bridge.BridgeController.instance.RateGame(onClose);

    }

    public void PressedLaterNowRatePanel()
    {
        ratePanel.SetActive(false);
    }

    public void ShowWatchAdsBonusPanel()
    {
        OnStartWatchAdsBonusPanel();
    }

    public void OnStartWatchAdsBonusPanel()
    {
        // Opens on the next tier to claim.
        curBonusWatAdsBonusPanel = GameController.instance.countWatchAdsBonus;
        idBowBonusWatAdsBonusPanel = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");

        List<int> randoms = new List<int>();
        List<int> ids = new List<int>();
        for (int i = 0; i < 5; ++i)
        {
            // The current tier gets the glow and the enabled claim button; earlier tiers show the
            // unclaimed marker and later ones the claim marker.
            if (i == GameController.instance.countWatchAdsBonus)
            {
                contentWatchAdsBonusPanel.GetChild(i).gameObject.SetActive(true);
                btnTabWatchAdsBonusPanel[i].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
                glowBtntWatchAdsBonusPanel[i].SetActive(true);
                claimTabWatchAdsBonusPanel[i].SetActive(true);
                unClaimTabWatchAdsBonusPanel[i].SetActive(false);
            }
            else
            {
                btnTabWatchAdsBonusPanel[i].GetComponent<TweenUI>().OnEndScaleUpdate();
                contentWatchAdsBonusPanel.GetChild(i).gameObject.SetActive(false);
                glowBtntWatchAdsBonusPanel[i].SetActive(false);
                if (i < GameController.instance.countWatchAdsBonus)
                {
                    claimTabWatchAdsBonusPanel[i].SetActive(false);
                    unClaimTabWatchAdsBonusPanel[i].SetActive(true);
                }
                else
                {
                    claimTabWatchAdsBonusPanel[i].SetActive(true);
                    unClaimTabWatchAdsBonusPanel[i].SetActive(false);
                }
            }
            // Resets the claim button to enabled for the current tier; these lines run on every
            // pass of the loop.
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }

        // Saved bow choices are reused so the offers stay the same between openings; the saved
        // array needs five entries.
        if (idBowBonusWatAdsBonusPanel.Length > 0)
        {
            for (int i = 0; i < 5; i++)
            {
                if (bowParentWatchAdsBonusPanel[i].childCount > 0)
                {
                    Destroy(bowParentWatchAdsBonusPanel[i].GetChild(0).gameObject);
                }
                GameObject spawn = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[i]].character, bowParentWatchAdsBonusPanel[i]);
                spawn.transform.localScale = Vector3.one;
                spawn.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            // First roll: one bow from 0 to 5, one from 6 to 11 except 8, two different bows from
            // 12 to 16, and one from 18 to 23 except 22, five in all.
            int rd = -1;
            for (int i = 0; i < 4; i++)
            {
                randoms.Clear();
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < 6; j++)
                        {
                            randoms.Add(j);
                        }
                        rd = UnityEngine.Random.Range(0, randoms.Count);
                        ids.Add(randoms[rd]);
                        break;
                    case 1:
                        for (int j = 6; j < 12; j++)
                        {
                            if (j == 8)
                            {
                                continue;
                            }
                            randoms.Add(j);
                        }
                        rd = UnityEngine.Random.Range(0, randoms.Count);
                        ids.Add(randoms[rd]);
                        break;
                    case 2:
                        for (int j = 12; j < 18; j++)
                        {
                            if (j == 17)
                            {
                                continue;
                            }
                            randoms.Add(j);
                        }
                        rd = UnityEngine.Random.Range(0, randoms.Count);
                        ids.Add(randoms[rd]);
                        // Removing the first pick keeps the two bows from this range different.
                        randoms.RemoveAt(rd);
                        rd = UnityEngine.Random.Range(0, randoms.Count);
                        ids.Add(randoms[rd]);
                        break;
                    case 3:
                        for (int j = 18; j < 24; j++)
                        {
                            if (j == 22)
                            {
                                continue;
                            }
                            randoms.Add(j);
                        }
                        rd = UnityEngine.Random.Range(0, randoms.Count);
                        ids.Add(randoms[rd]);
                        break;
                }
            }

            for (int i = 0; i < 5; i++)
            {
                if (bowParentWatchAdsBonusPanel[i].childCount > 0)
                {
                    Destroy(bowParentWatchAdsBonusPanel[i].GetChild(0).gameObject);
                }
                GameObject spawn = Instantiate(bowUI[ids[i]].character, bowParentWatchAdsBonusPanel[i]);
                spawn.transform.localScale = Vector3.one;
                spawn.transform.localPosition = Vector3.zero;
            }
            // Saved so later openings and the trade offer show the same bows.
            PlayerPrefsX.SetIntArray("IDBowBonusWatAdsBonusPanel", ids.ToArray());
            idBowBonusWatAdsBonusPanel = ids.ToArray();
        }
        // The arrows hide at the ends, so tab index stays within 0 to 4.
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }

        watchAdsBonusPanel.SetActive(true);
    }

    public void PressedWatchAdsBonusBtn()
    {
        UnityEvent onClose = new UnityEvent();
        onClose.AddListener(() =>
        {
            Debug.Log("Watch Ads Bonus Video Reward");
            PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
            // The tier is granted with true so the panel can reopen for the next tier after the
            // reward popup closes.
            GetVideoRewardWatchAdsBonusPanel(true);
            watchAdsBonusPanel.SetActive(false);
        });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(onClose);
    }

    public void GetVideoRewardWatchAdsBonusPanel(bool isOpenWatchAds)
    {
        // Grants the current tier's bow as one unlock entry and one piece.
        bowUnlockeds.Add(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].ID);
        UpgradeManager.instance.bowPiece[bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].ID]++;
        PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
        // The popup reads countWatchAdsBonus before the increment below, so it shows the tier just
        // earned.
        OnStartGetVideoRewardPanel();

        // Tier extras: 0 gives 1 heal and 35 gold, 1 gives 1 shield and 50 gold, 2 gives 1 of
        // each, 3 gives 2 of each, and 4 gives 200 gold and 3 shields.
        switch (GameController.instance.countWatchAdsBonus)
        {
            case 0:
                GameController.instance.heal++;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                RunEffectGold(35, true);
                break;
            case 1:
                GameController.instance.shield++;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                RunEffectGold(50, true);
                break;
            case 2:
                GameController.instance.heal++;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield++;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
            case 3:
                GameController.instance.heal += 2;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 2;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
            case 4:
                RunEffectGold(200, true);
                GameController.instance.shield += 3;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
        }
        // Advanced and saved after the reward, so each tier is granted once.
        GameController.instance.countWatchAdsBonus++;
        PlayerPrefs.SetInt("CountWatchAdsBonus", GameController.instance.countWatchAdsBonus);
        if (isOpenWatchAds)
        {
            // After the fifth tier the entry icons are hidden and the panel does not reopen.
            if (GameController.instance.countWatchAdsBonus >= 5)
            {
                watchAdsBonusIcon.SetActive(false);
                watchAdsBonusIconLosePanel.SetActive(false);
                watchAdsBonusIconWinPanel.SetActive(false);
                isOpenWatchAdsPanel = false;
            }
            else
            {
                isOpenWatchAdsPanel = true;
            }
        }
        else
        {
            isOpenWatchAdsPanel = false;
            if (GameController.instance.countWatchAdsBonus >= 5)
            {
                watchAdsBonusIcon.SetActive(false);
                watchAdsBonusIconLosePanel.SetActive(false);
                watchAdsBonusIconWinPanel.SetActive(false);
            }
        }
    }

    public void PressedTabBtnWatchAdsBonusPanel(int tabIndex)
    {
        // Hides the old tab and shows the new one, moving the scale tween and glow with it.
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);
        contentWatchAdsBonusPanel.GetChild(tabIndex).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        btnTabWatchAdsBonusPanel[tabIndex].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[tabIndex].gameObject.SetActive(true);
        curBonusWatAdsBonusPanel = tabIndex;
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        // The current tier can be claimed, claimed tiers are masked, and later tiers are masked
        // with a message naming the tier needed. Tab 0 can never be a later tier, so the switch
        // covers 1 to 4.
        if (tabIndex == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (tabIndex < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (tabIndex)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim iron video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim bronze video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim silver video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim gold video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }

    public void PressedLeftBtnWatchAdsBonusPanel()
    {
        // Step left; the left arrow is hidden at tab 0, so the index does not go below 0.
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);

        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }

        curBonusWatAdsBonusPanel--;
        if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
        }

        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(true);
        if (curBonusWatAdsBonusPanel == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (curBonusWatAdsBonusPanel < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (curBonusWatAdsBonusPanel)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim iron video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim bronze video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim silver video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim gold video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }

    public void PressedRightBtnWatchAdsBonusPanel()
    {
        // Step right; the right arrow is hidden at tab 4, so the index does not go above 4.
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);
        if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }

        curBonusWatAdsBonusPanel++;
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
        }

        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(true);
        if (curBonusWatAdsBonusPanel == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (curBonusWatAdsBonusPanel < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (curBonusWatAdsBonusPanel)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim iron video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim bronze video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim silver video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "Claim gold video to open";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }

    public void PressedBackWatchAdsBonusPanel()
    {
        isOpenWatchAdsPanel = false;
        watchAdsBonusPanel.SetActive(false);

        // Compensation is offered once, to players past level 1; the flag is set in both cases, so
        // closing at level 1 also uses it up.
        if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
        {
            OnStartRecompense();
        }
        PlayerPrefs.SetInt("IsReceiveRecompense", 1);
    }

    public void OnStartGetVideoRewardPanel()
    {
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        // Shows the two rewards the tier grants, matching GetVideoRewardWatchAdsBonusPanel. The
        // text field names do not match what they show; for example shieldBonus shows "+35" gold
        // at tier 0.
        switch (GameController.instance.countWatchAdsBonus)
        {
            case 0:
                coin1GetVideoRewardPanel.SetActive(true);
                shieldGetVideoRewardPanel.SetActive(false);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "+35";
                healBonusGetVideoRewardPanel.text = "x1";
                break;
            case 1:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(true);
                healGetVideoRewardPanel.SetActive(false);
                shieldBonusGetVideoRewardPanel.text = "x1";
                healBonusGetVideoRewardPanel.text = "+50";
                break;
            case 2:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "x1";
                healBonusGetVideoRewardPanel.text = "x1";
                break;
            case 3:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "x2";
                healBonusGetVideoRewardPanel.text = "x2";
                break;
            case 4:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(true);
                healGetVideoRewardPanel.SetActive(false);
                shieldBonusGetVideoRewardPanel.text = "x3";
                healBonusGetVideoRewardPanel.text = "+200";
                break;
        }
        GameObject spawn = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].character, bowParentGetVideoRewardPanel);
        // The tier bow is removed from the locked list so home progress counts it.
        bowlockeds.Remove(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]]);
        spawn.transform.localScale = Vector3.one;
        spawn.transform.localPosition = Vector3.zero;
        getVideoRewardPanel.SetActive(true);
    }

    public void PressedEquipGetVideoRewardPanel()
    {
        getVideoRewardPanel.SetActive(false);
        // The counter was already advanced, so count - 1 is the tier just earned. Example: after
        // tier 0 the count is 1 and index 0 is equipped.
        GameController.instance.currentBow = bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus - 1]].ID;
        PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        OnHome();
        // Continues to the next tier when it was claimed from the ad panel; otherwise the one-time
        // compensation is checked.
        if (isOpenWatchAdsPanel)
        {
            OnStartWatchAdsBonusPanel();
        }
        else
        {
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
        }
    }

    public void PressedNoThanksGetVideoRewardPanel()
    {
        getVideoRewardPanel.SetActive(false);
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        OnHome();
        // Same follow-up as the equip button, without changing the equipped bow.
        if (isOpenWatchAdsPanel)
        {
            OnStartWatchAdsBonusPanel();
        }
        else
        {
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
        }
    }

    public void OnStartRecompense()
    {
        recompensePanel.SetActive(true);
    }

    public void PressedOkRecompensePanel()
    {
        // Compensation: 2 heals, 2 shields and 500 gold.
        GameController.instance.heal += 2;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
        GameController.instance.shield += 2;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
        RunEffectGold(500, true);
        recompensePanel.SetActive(false);
        OnHome();
    }
}
