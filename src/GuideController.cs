/// <summary>
/// The guide's steps.
/// </summary>
public class GuideController
{
}
