using Spine.Unity;
using UnityEngine;

/// <summary>
/// Dresses a menu skeleton in an outfit skin and a bow, and plays its animations.
/// </summary>
public class SkeletonGraphicAnimtion : MonoBehaviour
{
    [HideInInspector] public string skin;
    [HideInInspector] public string weapon;

    public void SetSkinAndWeapon(string skin, string weapon)
    {
        this.skin = skin;
        this.weapon = weapon;
        SkeletonGraphic skeleton = GetComponent<SkeletonGraphic>();
        skeleton.Skeleton.SetSkin(skin);
        skeleton.Skeleton.SetSlotsToSetupPose();
        skeleton.Skeleton.SetAttachment("weapon", weapon);
    }

    /// <summary>
    /// Plays the appear animation once, then idles; isLoop keeps the appear animation looping.
    /// </summary>
    public void OnStart(string skin, string weapon, bool isLoop)
    {
        SetSkinAndWeapon(skin, weapon);
        GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "appear", isLoop);
    }

    public void OnCompleteTweenEndAnim()
    {
        GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "idle", true);
    }

    public void OnUpgradeAnim()
    {
        GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "upgrade", false);
    }
}
