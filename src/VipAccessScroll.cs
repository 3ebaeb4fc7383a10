/*
 * Advances the panel's benefit display on a timer and shows one of three packs. While the timer
 * runs, Update adds frame time until a delay of 2 or 3 s passes. AutoScroll then increments
 * UIManager.curBenefitVipAccess and asks UIManager to update the panel's glow. The timer then
 * stays stopped until ResetAutoScroll, which OnEnable calls. SetInfoPack and SetPricePack switch
 * the pack's objects and price labels by GameController.typePack.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipAccessScroll : MonoBehaviour
{
    [Header("Title")]
    public GameObject titleExpertPack;
    public GameObject titleProPack;
    public GameObject titleMasterPack;

    [Header("Content")]
    public GameObject contentEquipVipPack;
    public GameObject contentEquipProPack;
    public GameObject contentEquipMasterPack;

    [Header("Icon")]
    public GameObject iconEquipVipPack;
    public GameObject iconEquipProPack;
    public GameObject iconEquipMasterPack;
    public GameObject iconGlowEquipVipPack;
    public GameObject iconGlowEquipProPack;
    public GameObject iconGlowEquipMasterPack;
    [Header("Info")]
    public GameObject infoEquipVipPack;
    public GameObject infoEquipProPack;
    public GameObject infoEquipMasterPack;

    [Header("Price")]
    public Text originPrice;
    public Text salePrice;
    public Text ratioSale;

    private float curTime;
    /// <summary>
    /// True once the timer has fired; it blocks further advances until ResetAutoScroll clears it.
    /// </summary>
    private bool isAutoScroll;

    private void OnEnable()
    {
        // Showing the panel restarts the timer from zero.
        ResetAutoScroll();
    }

    private void Update()
    {
        if (!isAutoScroll)
        {
            curTime += Time.deltaTime;

            int delayTime = 2;
            // Indices that are multiples of 4 wait 3 s and others wait 2 s: index 4 waits 3 s,
            // index 5 waits 2 s. The check uses the index before AutoScroll increments it.
            if (UIManager.instance.curBenefitVipAccess % 4 == 0)
            {
                delayTime = 3;
            }

            if (curTime >= delayTime)
            {
                // Set before the advance so that the timer fires once per reset.
                isAutoScroll = true;

                AutoScroll();
            }
        }
    }

    public void AutoScroll()
    {
        // The index only grows here; nothing in this class wraps it.
        UIManager.instance.curBenefitVipAccess = UIManager.instance.curBenefitVipAccess + 1;
        UIManager.instance.SetOuterGlowVipAccessPanel(false, true);
    }

    public void ResetAutoScroll()
    {
        // A further timed advance needs this to run again, as OnEnable does.
        curTime = 0;
        isAutoScroll = false;
    }

    public void SetInfoPack()
    {
        // Exactly one object of each group is shown: case 0 shows titleExpertPack with the VipPack
        // objects, case 1 the Pro ones, and case 2 the Master ones. Any other typePack changes
        // nothing.
        switch (GameController.instance.typePack)
        {
            case 0:
                titleExpertPack.SetActive(true);
                titleProPack.SetActive(false);
                titleMasterPack.SetActive(false);

                // Content
                contentEquipMasterPack.SetActive(false);
                contentEquipProPack.SetActive(false);
                contentEquipVipPack.SetActive(true);

                // Icon
                iconEquipMasterPack.SetActive(false);
                iconEquipProPack.SetActive(false);
                iconEquipVipPack.SetActive(true);

                // Icon glow
                iconGlowEquipMasterPack.SetActive(false);
                iconGlowEquipProPack.SetActive(false);
                iconGlowEquipVipPack.SetActive(true);

                // Info
                infoEquipMasterPack.SetActive(false);
                infoEquipProPack.SetActive(false);
                infoEquipVipPack.SetActive(true);
                break;
            case 1:
                titleExpertPack.SetActive(false);
                titleProPack.SetActive(true);
                titleMasterPack.SetActive(false);

                // Content
                contentEquipMasterPack.SetActive(false);
                contentEquipProPack.SetActive(true);
                contentEquipVipPack.SetActive(false);

                // Icon
                iconEquipMasterPack.SetActive(false);
                iconEquipProPack.SetActive(true);
                iconEquipVipPack.SetActive(false);

                // Icon Glow
                iconGlowEquipMasterPack.SetActive(false);
                iconGlowEquipProPack.SetActive(true);
                iconGlowEquipVipPack.SetActive(false);

                // Info
                infoEquipMasterPack.SetActive(false);
                infoEquipProPack.SetActive(true);
                infoEquipVipPack.SetActive(false);
                break;
            case 2:
                titleExpertPack.SetActive(false);
                titleProPack.SetActive(false);
                titleMasterPack.SetActive(true);

                // Content
                contentEquipMasterPack.SetActive(true);
                contentEquipProPack.SetActive(false);
                contentEquipVipPack.SetActive(false);

                // Icon
                iconEquipMasterPack.SetActive(true);
                iconEquipProPack.SetActive(false);
                iconEquipVipPack.SetActive(false);

                // Icon Glow
                iconGlowEquipMasterPack.SetActive(true);
                iconGlowEquipProPack.SetActive(false);
                iconGlowEquipVipPack.SetActive(false);

                // Info
                infoEquipMasterPack.SetActive(true);
                infoEquipProPack.SetActive(false);
                infoEquipVipPack.SetActive(false);
                break;
        }
    }

    public void SetPricePack()
    {
        // Fixed label strings per typePack; the sale ratio is written as text, not computed from
        // the prices, and other values leave the labels unchanged.
        switch (GameController.instance.typePack)
        {
            case 0:
                ratioSale.text = "80% OFF";
                originPrice.text = "$24.99";
                salePrice.text = "$4.99";
                break;
            case 1:
                ratioSale.text = "50% OFF";
                originPrice.text = "$19.99";
                salePrice.text = "$9.99";
                break;
            case 2:
                ratioSale.text = "40% OFF";
                originPrice.text = "$49.99";
                salePrice.text = "$19.99";
                break;
        }
    }
}
