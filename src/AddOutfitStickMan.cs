/*
 * Tints a stick man's body and torso parts with one colour. SetSkinStickMan does this for world
 * SpriteRenderers and SetSkinStickManUI for UI Images.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOutfitStickMan : MonoBehaviour
{
    public SpriteRenderer[] spriteBody;
    public Image[] imgBody;
    public SpriteRenderer[] torsoSprite;
    public Image[] torsoImg;
    public Transform[] body;
    public OufitController outfit;

    /// <summary>
    /// Leaves the Image arrays untouched; the UI variant handles those.
    /// </summary>
    public void SetSkinStickMan(Color color)
    {
        for (int i = 0; i < spriteBody.Length; i++)
        {
            spriteBody[i].color = color;
        }
        for (int i = 0; i < torsoSprite.Length; i++)
        {
            torsoSprite[i].color = color;
        }

    }
    public void SetSkinStickManUI(Color color)
    {
        for (int i = 0; i < imgBody.Length; i++)
        {
            imgBody[i].color = color;
        }
        for (int i = 0; i < torsoImg.Length; i++)
        {
            torsoImg[i].color = color;
        }

    }
}
