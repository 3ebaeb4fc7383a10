/// <summary>
/// Whether the main panel's timed gift is waiting or ready to open.
/// </summary>
public enum StateGift
{
    Idle,
    Open
}
