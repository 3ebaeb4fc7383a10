using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop slot for one bow. It shows whether the bow is locked or unlocked and, once usable, its
/// pieces toward the next upgrade and its upgrade level.
/// </summary>
public class BowUI : MonoBehaviour
{
    public int ID;
    public string nameBow;
    public GameObject character;
    public bool canUse;
    public GameObject mask;
    public Transform pick;
    public Image shopSlotImg;
    public Color lockColor;
    public Color unLockColor;
    public Color unLockColorTxt;
    public Text nameBowTxt;
    public Text pieceBowTxt;
    public bool isVipAccess;
    public bool isStarterPack;
    public bool isDailyMission;
    public bool isNoel;

    /// <summary>
    /// isUse true makes the slot usable; false locks it behind its mask.
    /// </summary>
    public void UpdateMission(bool isUse)
    {
        canUse = isUse;
        mask.SetActive(!isUse);
        SetInfoBow();
    }

    /// <summary>
    /// Shows "+level" after the name and pieces as "pieces/needed", as the store panel counts them;
    /// a locked slot shows only the name.
    /// </summary>
    public void SetInfoBow()
    {
        nameBowTxt.text = nameBow;
        if (canUse)
        {
            int level = UpgradeManager.instance.bowLevel[ID];
            if (level > 0)
            {
                nameBowTxt.text = nameBow + " +" + level;
            }
            nameBowTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(level / 5f)];
            pieceBowTxt.text = (UpgradeManager.instance.bowPiece[ID] - 1) + "/" + (level + 1) * 3;
            pieceBowTxt.gameObject.SetActive(true);
        }
        else
        {
            nameBowTxt.color = unLockColorTxt;
            pieceBowTxt.gameObject.SetActive(false);
        }
        SetColorBow();
    }

    public void SetColorBow()
    {
        shopSlotImg.color = canUse ? unLockColor : lockColor;
    }

    /// <summary>
    /// Every slot of the page shows unlocked while the random spin runs over it.
    /// </summary>
    public void SetColorBeforeRandom()
    {
        shopSlotImg.color = unLockColor;
    }
}
