/*
 * Runs one outfit slot in a shop list. Start builds English, Russian and German text for the
 * slot's unlock mission. Each UpdateMission call decides whether the outfit is usable, recolours
 * the slot, and shows either mission progress or the outfit's upgrade level. Progress comes from
 * counters saved in PlayerPrefs, such as "HeadshotCount", "EnemyCount", "Day" and "MaxGold",
 * compared against countMission. When a mission branch finds the outfit usable, it saves
 * UIManager's unlocked-outfit list and returns the slot itself; every other path returns null.
 * SetLevelOutfit looks up the outfit's level in UpgradeManager by ID and picks a tier colour for
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessoryUI : MonoBehaviour
{
    /// <summary>
    /// One-based outfit number. SetLevelOutfit reads UpgradeManager.instance.outfitLevel[ID - 1],
    /// so ID 1 maps to element 0, and ID must be at least 1 whenever that method runs.
    /// </summary>
    public int ID;
    public string IDAnim;
    public int value;
    /// <summary>
    /// Nothing in this class sets this back to false. UpdateMission therefore treats a true value
    /// as unlocked even when the current progress is below the target.
    /// </summary>
    public bool canUse;
    public bool isVipAccess;
    public bool isNoel;
    public Image shopSlotImg;
    /// <summary>
    /// These two colours are used crosswise. A locked slot gets lockColor on its image and
    /// unLockColor on its name text, and an unlocked slot gets the reverse.
    /// </summary>
    public Color lockColor;
    public Color unLockColor;
    public GameObject character;

    /// <summary>
    /// Picks both the mission text built in Start and the PlayerPrefs counter that UpdateMission
    /// compares with countMission.
    /// </summary>
    public MissionToAchiveOutFit missionToAchiveOutFit;
    /// <summary>
    /// Target of the mission. It is the denominator of the progress fraction and the right-hand
    /// number of the "current/target" text.
    /// </summary>
    public int countMission;
    public Text mission;
    public Text nameOutfitTxt;
    [Header("Outfit")]
    [HideInInspector]
    public int valueCurrent;
    [HideInInspector]
    public int valueMission;
    public string nameOutfit;
    public Image progressBar;
    [HideInInspector]
    public string contentMission1;
    public string contentMission2;
    public string contentMission3;
    public Transform pick;
    public GameObject mask;
    public Text levelOutfitTxt;

    /// <summary>
    /// Formats the three texts once, using countMission as it is at Start. A mission type with no
    /// case here leaves them unchanged.
    /// </summary>
    public void Start()
    {
        switch (missionToAchiveOutFit)
        {
            case MissionToAchiveOutFit.HeadshotNTime:
                contentMission1 = "HeadShot " + countMission + " times";
                contentMission2 = "Выстрел в голову " + countMission + " раз";
                contentMission3 = "Kopfschuss " + countMission + " mal";
                break;
            case MissionToAchiveOutFit.KillNBoss:
                contentMission1 = "Kill " + countMission + " bosses";
                contentMission2 = "Убийство " + countMission + " Боссы";
                contentMission3 = "Töten " + countMission + " bosse";
                break;
            case MissionToAchiveOutFit.KillNEnemy:
                contentMission1 = "Kill " + countMission + " enemies";
                contentMission2 = "KУбийство " + countMission + " враги";
                contentMission3 = "Töten " + countMission + " feind";
                break;
            case MissionToAchiveOutFit.PlayGameNDays:
                contentMission1 = "Play game " + countMission + " days";
                contentMission2 = "Играть в игру " + countMission + " дней";
                contentMission3 = "Spiel spielen " + countMission + " tage";
                break;
            case MissionToAchiveOutFit.ShootNArrow:
                contentMission1 = "Shoot " + countMission + " arrows";
                contentMission2 = "стрелять " + countMission + " стрелы";
                contentMission3 = "Schießen " + countMission + " pfeile";
                break;
            case MissionToAchiveOutFit.EarnGold:
                contentMission1 = "Earn " + countMission + " coins";
                contentMission2 = "Заработайте " + countMission + " монет";
                contentMission3 = "Verdiene " + countMission + " Münzen";
                break;
        }
    }

    /// <summary>
    /// isUse marks an outfit that is already owned. The value parameter hides the field of the same
    /// name: any positive value shows the slot as locked with no mission panel, while zero or less
    /// runs the mission check. Only a mission branch that ends with canUse true returns this
    /// component; the owned, positive-value, unfinished and default paths return null.
    /// </summary>
    public AccessoryUI UpdateMission(bool isUse, int value)
    {
        if (!isUse)
        {
            if (value > 0)
            {
                shopSlotImg.color = lockColor;
                nameOutfitTxt.color = unLockColor;
                // Hides the parent object of the mission text, not just the text.
                mission.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                switch (missionToAchiveOutFit)
                {
                    case MissionToAchiveOutFit.HeadshotNTime:
                        valueCurrent = PlayerPrefs.GetInt("HeadshotCount");
                        valueMission = countMission;
                        // Example: a HeadshotCount of 15 with countMission 20 gives 0.75, so the
                        // bar fills three quarters. A count of 20 or more reaches 1 and unlocks
                        // the outfit.
                        float progressHeadshots = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressHeadshots;
                        if (progressHeadshots >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            // Writes UIManager's whole unlocked-outfit list to PlayerPrefs as an
                            // int array through PlayerPrefsX. This class does not change that list
                            // itself.
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            // Returning here skips the ID check at the end of the method, so a
                            // slot unlocked by its mission gets SetLevelOutfit whatever its ID.
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            // While the mission is unfinished, the character preview is scaled to
                            // 0.17 and placed at anchored position (0, 11).
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = PlayerPrefs.GetInt("HeadshotCount") + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    case MissionToAchiveOutFit.KillNBoss:
                        // Boss progress is the saved "Level" minus one. Example: Level 6 with
                        // countMission 10 gives 5, a bar at 0.5 and the text "5/10".
                        valueCurrent = PlayerPrefs.GetInt("Level") - 1;
                        valueMission = countMission;
                        float progressBosses = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressBosses;
                        if (progressBosses >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = (PlayerPrefs.GetInt("Level") - 1) + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    case MissionToAchiveOutFit.KillNEnemy:
                        valueCurrent = PlayerPrefs.GetInt("EnemyCount");
                        valueMission = countMission;
                        float progressEnemies = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressEnemies;
                        if (progressEnemies >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = (PlayerPrefs.GetInt("EnemyCount")) + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    case MissionToAchiveOutFit.PlayGameNDays:
                        valueCurrent = PlayerPrefs.GetInt("Day");
                        valueMission = countMission;
                        float progressDays = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressDays;
                        if (progressDays >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = PlayerPrefs.GetInt("Day") + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    case MissionToAchiveOutFit.ShootNArrow:
                        valueCurrent = PlayerPrefs.GetInt("ArrowShootedCount");
                        valueMission = countMission;
                        float progressArrows = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressArrows;
                        if (progressArrows >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = PlayerPrefs.GetInt("ArrowShootedCount") + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    case MissionToAchiveOutFit.EarnGold:
                        valueCurrent = PlayerPrefs.GetInt("MaxGold");
                        valueMission = countMission;
                        float progressGold = (float)valueCurrent / valueMission;
                        progressBar.fillAmount = progressGold;
                        if (progressGold >= 1)
                        {
                            canUse = true;
                        }
                        if (canUse)
                        {
                            mission.transform.parent.gameObject.SetActive(false);
                            shopSlotImg.color = unLockColor;
                            nameOutfitTxt.color = lockColor;
                            PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
                            SetLevelOutfit();
                            return GetComponent<AccessoryUI>();
                        }
                        else
                        {
                            character.transform.localScale = new Vector3(0.17f, 0.17f, 1);
                            character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 11, 0);
                            mission.text = PlayerPrefs.GetInt("MaxGold") + "/" + countMission;
                            shopSlotImg.color = lockColor;
                            nameOutfitTxt.color = unLockColor;
                        }
                        break;
                    // Any other mission type hides the panel and shows the slot as locked, leaving
                    // canUse as it was.
                    default:
                        mission.transform.parent.gameObject.SetActive(false);
                        shopSlotImg.color = lockColor;
                        nameOutfitTxt.color = unLockColor;
                        break;
                }
            }
        } else
        {
            // An owned outfit is marked usable and shown unlocked without reading any mission
            // counter.
            canUse = true;
            shopSlotImg.color = unLockColor;
            nameOutfitTxt.color = lockColor;
            mission.transform.parent.gameObject.SetActive(false);
        }

        // On the null-returning paths, only IDs up to 18 have their level label refreshed. Higher
        // IDs never reach the outfitLevel[ID - 1] lookup from here.
        if (ID <= 18)
        {
            SetLevelOutfit();
        }
        return null;
    }

    /// <summary>
    /// For a usable outfit this shows "+level" and tints both the level label and the name with a
    /// tier colour. Otherwise it hides the label and gives the name unLockColor.
    /// </summary>
    public void SetLevelOutfit()
    {
        if (canUse)
        {
            levelOutfitTxt.text = "+" + UpgradeManager.instance.outfitLevel[ID - 1];
            // The tier index is ceil(level / 5): level 0 gives 0, levels 1 to 5 give 1, and level
            // 7 gives ceil(1.4) = 2. colorLevelUpgrade needs an entry for every tier a level can
            // reach.
            levelOutfitTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.outfitLevel[ID - 1] / 5f)];
            levelOutfitTxt.gameObject.SetActive(true);
            nameOutfitTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.outfitLevel[ID - 1] / 5f)];
        }
        else
        {
            levelOutfitTxt.gameObject.SetActive(false);
            nameOutfitTxt.color = unLockColor;
        }
    }

    /// <summary>
    /// Recolours only the slot image from canUse, leaving the name text and mission panel as they
    /// are.
    /// </summary>
    public void SetColorShopSlot()
    {
        if (canUse)
        {
            shopSlotImg.color = unLockColor;
        } else
        {
            shopSlotImg.color = lockColor;
        }
    }
}
