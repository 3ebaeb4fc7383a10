using UnityEngine;

/// <summary>
/// Switches a stick figure's animator between its idle and shooting poses.
/// </summary>
public class StickManAnimation : MonoBehaviour
{
    public StateStickMan stateStickMan;

    public void OnIdle()
    {
        GetComponent<Animator>().Play("Idle");
    }

    public void OnShooting()
    {
        GetComponent<Animator>().Play("Shooting");
    }
}
