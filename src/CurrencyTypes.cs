/// <summary>
/// Currencies the game keeps in SaveData.
/// </summary>
public enum CurrencyTypes
{
    Coins
}
