/// <summary>
/// The store a recharge item is sold in: the channel's store, or one of the local payments.
/// </summary>
public enum RechargePlatform
{
    GooglePlay,
    China,
    DraviTra,
    Russian,
    ATM,
    Telkomsel,
    StarOne,
}
