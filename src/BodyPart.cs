/*
 * Links a body-part object back to the StickMan that owns it.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public StickMan stickMan;
}
