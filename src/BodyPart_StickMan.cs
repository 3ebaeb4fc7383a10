/// <summary>
/// The bones of a stick figure, in the order of AddOutfitStickMan.body.
/// </summary>
public enum BodyPart_StickMan
{
    Head,
    Body,
    ArmLeft,
    ArmRight,
    LegLeft,
    LegRight
}
