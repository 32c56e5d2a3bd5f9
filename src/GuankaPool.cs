using System.Collections;

/// <summary>
/// The campaign stage table.
/// </summary>
public class GuankaPool : IDatabase
{
    private static GuankaPool instance;

    public static GuankaPool GetInstance()
    {
        if (instance == null)
        {
            instance = new GuankaPool();
        }
        return instance;
    }

    public override IEnumerator Read()
    {
        yield break;
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }
}
