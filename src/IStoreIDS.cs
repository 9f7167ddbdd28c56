/// <summary>
/// String ids for store items, shared by the store definitions and the scripts that query or buy
/// those items, so each reference to an item goes through one constant.
/// </summary>
public class IStoreIDS {
    public const string BUILD_ID = "com.ralvetro.ringle";
    public const string REMOVE_AD = ".removead";
    /// <summary>
    /// Equals the currency id set in IStoreCredits and the literal used for balance lookups.
    /// </summary>
    public const string VIRTUAL_CURRENCY = "vc";
    public const string CHARACTER_0 = "char0";
    public const string CHARACTER_1 = "char1";
    public const string CHARACTER_2 = "char2";
    public const string CHARACTER_3 = "char3";
    public const string CHARACTER_4 = "char4";
    public const string CHARACTER_5 = "char5";
    public const string CHARACTER_6 = "char6";
    public const string CHARACTER_7 = "char7";
    public const string CHARACTER_8 = "char8";
    public const string CHARACTER_9 = "char9";
    public const string CHARACTER_10 = "char10";
    public const string CHARACTER_11 = "char11";
    public const string CHARACTER_12 = "char12";
}
