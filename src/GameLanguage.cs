/// <summary>
/// The languages the game's texts come in.
/// </summary>
public enum GameLanguage
{
    Chinese,
    English,
    Korean,
}
