using UnityEngine;

/// <summary>
/// Upgrade levels of every bow and outfit, saved so they survive a restart. bowPiece counts the
/// pieces of each bow and is rebuilt by UIManager from BowUnlocked at start.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager instance;
    public int[] bowLevel = new int[35];
    public int[] bowPiece = new int[35];
    public int[] outfitLevel = new int[20];

    void Awake()
    {
        if (instance == null)
            instance = this;
        // A missing save reads as an empty array, so every level starts at 0.
        int[] savedBow = PlayerPrefsX.GetIntArray("BowLevel");
        for (int i = 0; i < savedBow.Length && i < bowLevel.Length; i++)
        {
            bowLevel[i] = savedBow[i];
        }
        int[] savedOutfit = PlayerPrefsX.GetIntArray("OutfitLevel");
        for (int i = 0; i < savedOutfit.Length && i < outfitLevel.Length; i++)
        {
            outfitLevel[i] = savedOutfit[i];
        }
    }

    public void UpgradeBow(int id)
    {
        bowLevel[id]++;
        PlayerPrefsX.SetIntArray("BowLevel", bowLevel);
    }

    public void UpgradeOutfit(int id)
    {
        outfitLevel[id]++;
        PlayerPrefsX.SetIntArray("OutfitLevel", outfitLevel);
    }
}
