using UnityEngine;

/// <summary>
/// The client's version and its resources.
/// </summary>
public class ResManager
{
    /// <summary>
    /// Client version as major, minor and build numbers.
    /// </summary>
    public class Version
    {
        public int version1;
        public int version2;
        public int version3;
    }

    private static ResManager instance;

    public bool isNetError = false;

    private Version clientVersion = new Version { version1 = 1, version2 = 0, version3 = 0 };

    public static ResManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ResManager();
        }
        return instance;
    }

    public Version GetClientVersion()
    {
        return clientVersion;
    }

    /// <summary>
    /// Loads a resource that ships with the client.
    /// </summary>
    public static Object LoadExist(string path)
    {
        Object obj = Resources.Load(path);
        if (obj == null)
        {
            Debug.LogError("Resource not found: " + path);
        }
        return obj;
    }
}
