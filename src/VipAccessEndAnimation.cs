/*
 * Holds an EndAnimation method that does nothing when called.
 */
using UnityEngine;

public class VipAccessEndAnimation : MonoBehaviour
{
    public void EndAnimation()
    {
    }
}
