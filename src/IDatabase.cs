using System.Collections;

/// <summary>
/// A data table read from Resources/Data at start.
/// </summary>
public abstract class IDatabase
{
    public abstract IEnumerator Read();

    public abstract IEnumerator ReRead();
}
