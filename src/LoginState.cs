/// <summary>
/// Whether the player is logged in; Not_logged is the default value.
/// </summary>
public enum LoginState
{
    Not_logged,
    Has_logged,
}
