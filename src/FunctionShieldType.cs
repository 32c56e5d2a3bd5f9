/// <summary>
/// Functions the server can switch on or off for a player.
/// </summary>
public enum FunctionShieldType : byte
{
    ChangeName = 1,
    LocalRecharge = 2,
    ShowChatVIP = 3,
    ViewAndPK = 4,
}
