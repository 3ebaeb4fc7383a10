/*
 * Shows a banner ad on start and can move UI panels so they clear a banner strip at the bottom of
 * the screen.
 */
using UnityEngine;

public class BannerManager : MonoBehaviour
{
    public RectTransform[] panelBanner;

    public RectTransform[] bgDark;

    [SerializeField]
    private int diffFromBottom = 90;

    void Start()
    {
        LormeTix.Bridge.BridgeController.instance.ShowBannerAd();
    }
     
    /// <summary>
    /// With the default diffFromBottom of 90, each panel's bottom edge sits 90 above its anchor and
    /// its top edge sits flush. Each dark background runs from 100 below its anchor to 10 above it,
    /// so it covers the strip the panels left.
    /// </summary>
    public void SetUIHaveBanner()
    {
        for (int i = 0; i < panelBanner.Length; i++)
        {
            panelBanner[i].offsetMin = new Vector2(panelBanner[i].offsetMin.x, diffFromBottom);
            panelBanner[i].offsetMax = new Vector2(panelBanner[i].offsetMax.x, 0);
        }

        for (int i = 0; i < bgDark.Length; i++)
        {
            bgDark[i].offsetMin = new Vector2(bgDark[i].offsetMin.x, -diffFromBottom - 10);
            bgDark[i].offsetMax = new Vector2(bgDark[i].offsetMax.x, 10);
        }
    }
}
