/// <summary>
/// The pose a stick figure's animation is in.
/// </summary>
public enum StateStickMan
{
    Idle,
    Shooting
}
