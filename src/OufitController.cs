/*
 * Attaches an outfit's parts to a stick man's body and adjusts that stick man. SetOutfit and
 * SetOutfitUI reparent each part under the AddOutfitStickMan body entry that its enum names, and
 * ReleaseOutfit puts the parts back under the stick man's root. The other methods add a helmet,
 * hit points or skin colour. stickMan must be set before any call except DeactiveOutfitUI and
 * DestroyOutfit.
 */
using System.Collections.Generic;
using UnityEngine;

public class OufitController : MonoBehaviour
{
    public GameObject outfitUI;
    public string idAnim;
    public List<OutfitPart> outfitParts;
    public Color skin;
    /// <summary>
    /// Hidden in the Inspector, so it is assigned at runtime rather than in the scene.
    /// </summary>
    [HideInInspector] public Transform stickMan;
    public const string LAYER_NAME = "UI";

    public string nameOutfit;
    public int hpAdded;
    public float hpUpgraded;
    public int costUpgrade;

    public void SetOutfit()
    {
        for (int i = 0; i < outfitParts.Count; i++)
        {
            // The enum value is cast to an index into body, so body must be ordered like
            // BodyPart_StickMan.
            outfitParts[i].bodyPart.parent = stickMan.GetComponent<AddOutfitStickMan>().body[(int)outfitParts[i].bodyPart_StickMan].transform;
        }

        SetSkinStickMan();
    }

    public void SetOutfitUI(int sortingOrder)
    {
        var outfitStickman = stickMan.GetComponent<AddOutfitStickMan>();
        for (int i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.parent = outfitStickman.body[(int)outfitParts[i].bodyPart_StickMan].transform;
            outfitParts[i].sprite.sortingLayerName = LAYER_NAME;
            // Adds to the part's own order, so calls accumulate: order 2 with offset 10 becomes
            // 12, and a second call makes it 22.
            outfitParts[i].sprite.sortingOrder += sortingOrder;
        }
    }

    public void DeactiveOutfitUI()
    {
        for (int i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.gameObject.SetActive(false);
        }
    }

    public void DestroyOutfit()
    {
        for (int i = 0; i < outfitParts.Count; i++)
        {
            // Parts are destroyed one by one because after reparenting they are no longer children
            // of this object, so destroying gameObject alone would leave them behind.
            Destroy(outfitParts[i].bodyPart.gameObject);
        }
        Destroy(gameObject);
    }

    public void ReleaseOutfit()
    {
        for (int i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.parent = stickMan;
        }
    }

    public void AddHelmet()
    {
        for (int i = 0; i < outfitParts.Count; i++)
        {
            // Only the first head part that has a Rigidbody2D becomes the helmet; the break stops
            // the search there.
            if (outfitParts[i].bodyPart_StickMan == BodyPart_StickMan.Head && outfitParts[i].bodyPart.GetComponent<Rigidbody2D>())
            {
                stickMan.GetComponent<StickMan>().helmet = outfitParts[i].bodyPart.gameObject;
                outfitParts[i].bodyPart.GetComponent<Helmet>().stickMan = stickMan.GetComponent<StickMan>();
                break;
            }
        }
    }

    public void AddHp()
    {
        // Each call adds hpAdded again, so calling it twice gives twice the bonus.
        stickMan.GetComponent<StickMan>().hp += hpAdded;
    }

    public void SetSkinStickMan()
    {
        stickMan.GetComponent<AddOutfitStickMan>().SetSkinStickMan(skin);
    }
}

[System.Serializable]
public class OutfitPart
{
    public BodyPart_StickMan bodyPart_StickMan;
    public Transform bodyPart;
    public SpriteRenderer sprite;
}
