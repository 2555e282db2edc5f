/// <summary>
/// How an item is unlocked: free, by level reached, with coins, or with real currency.
/// </summary>
public enum ItemPurchaseTypes
{
    None,
    LevelBased,
    VirtualItem,
    CurrencyItem
}
