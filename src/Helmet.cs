using UnityEngine;

/// <summary>
/// Lets a helmet piece reach the StickMan wearing it.
/// </summary>
public class Helmet : MonoBehaviour
{
    public StickMan stickMan;
}
