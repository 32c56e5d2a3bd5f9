// Stand-in for the game's servers: the expansion file download. The loader asks for the download
// URL of its version and gets url,totalBytes; the URL serves the version's main expansion file.
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;

public partial class GameServer
{
    // url,totalBytes of the version's main expansion file; "0" when the request names no version
    string DownloadUrl(NameValueCollection f)
    {
        int version;
        if (!int.TryParse(f["version"], out version) || version <= 0) return "0";
        string path = "obb/main." + version + ".obb";
        if (!files.ContainsKey(path)) files[path] = Obb();
        return LoginUrl + path + "," + files[path].Length;
    }

    // The game's data packed in a zip, as an expansion file packs the game's assets
    static byte[] Obb()
    {
        MemoryStream zip = new MemoryStream();
        ZipFile.CreateFromDirectory(Path.Combine(AppContext.BaseDirectory, "Resources"), zip);
        return zip.ToArray();
    }
}
