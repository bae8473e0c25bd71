/// <summary>
/// Sound effects for button, hit, count and turn, numbered 0 to 3.
/// </summary>
public enum SFX_STATE
{
    SFX_Button = 0,
    SFX_Hit = 1,
    SFX_Count = 2,
    SFX_Turn = 3
}
