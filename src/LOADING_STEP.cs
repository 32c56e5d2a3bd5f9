/// <summary>
/// Loading ids of the login steps.
/// </summary>
public class LOADING_STEP
{
    public const int LOGINING = 1;
}
