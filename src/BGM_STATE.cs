/// <summary>
/// Background music states for menu, gameplay and result, numbered 0 to 2.
/// </summary>
public enum BGM_STATE
{
    BGM_Menu = 0,
    BGM_Gameplay = 1,
    BGM_Result = 2
}
