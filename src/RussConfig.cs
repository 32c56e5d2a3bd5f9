/// <summary>
/// Holds mutable static session state (login flag, recharge switch, current token, user id, Ucube
/// session) and string constants. Several of these constants equal the Java method names
/// FaceBookSdk passes to callSdkApi. UniCloud identifiers are also kept here.
/// </summary>
public class RussConfig

{
    public static bool logined = true;
    public static bool OpenRecharge = true;
    public static string CurToken;
    public static string CurUserId = string.Empty;
	public static string CurUcubesession;
    public const string Login = "Login";
    public const string InitSDK = "InitSDK";
    public const string Logout = "Logout";
    public const string SharePicture = "SharePicture";
    public const string Binding = "Binding";              //绑定
    public const string RequestFriendList = "RequestFriendList";
    public const string InviteFriendList = "InviteFriendList";
    //UniCloud
    public const string UniCloud_GameID = "YOUR_UNICLOUD_GAME_ID";
    public const string UniCloud_Channel = "Google play";
}
