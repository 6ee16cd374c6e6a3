namespace MiroLor.Blitz.Menu
{
    /// <summary>
    /// Currency ids of Command_AddCash, as Model_Wallet.Currency numbers them.
    /// </summary>
    public static class CashProcesses
    {
        public const int Cash_Coins = (int)Model_Wallet.Currency.Coins;
        public const int Cash_Stars = (int)Model_Wallet.Currency.Stars;
    }
}
