// Stand-in for the LormeTix cross-promotion SDK: cross-promotion is switched off; the manager holds
// the promotion images of the panels, and ShowIcon/ShowBanner show the image's parent.
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionManager : MonoBehaviour
{
    public static CrossPromotionManager instance;
    public Image sprIconMainPanel, sprIconLoseGame, sprBannerLoseGame, sprIconWinGame;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public void ShowIcon(Image icon) => icon.transform.parent.gameObject.SetActive(true);
    public void ShowBanner(Image banner) => banner.transform.parent.gameObject.SetActive(true);
}

namespace LormeTix.CrossPromotion
{
    public class CrossPromotionController
    {
        public static readonly CrossPromotionController instance = new CrossPromotionController();
        public bool EnableCrossPromotion;
        public int EnableIconOnMenu, EnableBannerOnSetting;
    }
}
