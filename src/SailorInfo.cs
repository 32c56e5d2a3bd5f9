/// <summary>
/// One kind of sailor of the sailor table: hugeTypeId is its SailorType, postType the
/// SailorPostType it serves, 0 for the kinds that serve every post of their cabin.
/// </summary>
public class SailorInfo
{
    public int id;
    public string name;
    public byte hugeTypeId;
    public byte postType;
    public byte quality;
    public int tinyTypeId;
}
