/*
 * Turns store events into wallet credits. On instancing it subscribes to the store's
 * purchase-result event, keyed by product short name, and its processing-complete event, which
 * carries two ints. Each successful known product calls MaxValue(1) on the adverts-off value and
 * then either sets the level pack flag or adds fixed coin and star amounts. Every credit funnels
 * into the (int, int) Execute, which raises the balance and the matching award counter.
 */
namespace MiroLor.BattleTime
{
    using System;
    using static MiroLor;
    using System.Runtime.CompilerServices;

    public class Command_PurchaseProduct : Command<Command_PurchaseProduct>
    {
        protected override void OnInstance()
        {
            base.OnInstance();
            Store.onPurchaseProduct += new Action<string, bool>(this.Execute);
            // This event is bound straight to the crediting overload, so its first int is read as
            // a currency ID and its second as the amount.
            Store.onPurchaseProcessingComplete += new Action<int, int>(this.Execute);
        }

        public void Execute(string type, int amount)
        {
            // Only the "Coins" type is credited, as currency ID 1; any other type string is
            // ignored.
            if (type == "Coins")
            {
                this.Execute(1, amount);
            }
        }

        public void Execute(string shortName, bool success)
        {
            // A failed purchase changes nothing. The checks are separate ifs, but the names are
            // distinct, so at most one block runs per call.
            if (success)
            {
                if ((shortName == "LevelPack_1") || (shortName == "LevelPack_1_Plus") || (shortName == "LevelPack_1_Gold"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    Common.Wallet.sidLevelPack1.MaxValue(1);
                }
                if (shortName == "Super_Pack_1")
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    // Super_Pack_1 adds 100,000 coins and 100 stars; Super_Pack_2 below adds
                    // 300,000 and 300.
                    this.Execute(1, 0x186a0);
                    this.Execute(2, 100);
                }
                if (shortName == "Super_Pack_2")
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(1, 0x493e0);
                    this.Execute(2, 300);
                }
                if ((shortName == "CoinsPack_1") || (shortName == "CoinsPack_1_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    // Coin packs 1 to 3 add 50,000, 250,000 and 1,000,000 coins; star packs add
                    // 50, 250 and 1,000 stars.
                    this.Execute(1, 0xc350);
                }
                if ((shortName == "CoinsPack_2") || (shortName == "CoinsPack_2_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(1, 0x3d090);
                }
                if ((shortName == "CoinsPack_3") || (shortName == "CoinsPack_3_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(1, 0xf4240);
                }
                if ((shortName == "StarsPack_1") || (shortName == "StarsPack_1_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(2, 50);
                }
                if ((shortName == "StarsPack_2") || (shortName == "StarsPack_2_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(2, 250);
                }
                if ((shortName == "StarsPack_3") || (shortName == "StarsPack_3_Mac"))
                {
                    Common.Wallet.sidAdvertsOff.MaxValue(1);
                    this.Execute(2, 0x3e8);
                }
            }
        }

        public void Execute(int currencyID, int cash)
        {
            // The int is cast with no range check; an ID matching neither Coins nor Stars falls
            // out of the switch and credits nothing.
            Model_Wallet.Currency local1 = (Model_Wallet.Currency)currencyID;
            switch (local1)
            {
                case Model_Wallet.Currency.Coins:
                    Common.Wallet.sidCashCoins.IncValue(cash);
                    Awards.IncCounter(ModelItem_Award.Counters.PlayerGotCoins, cash);
                    return;

                case Model_Wallet.Currency.Stars:
                    Common.Wallet.sidCashStars.IncValue(cash);
                    Awards.IncCounter(ModelItem_Award.Counters.PlayerGotStars, cash);
                    return;
            }
        }
    }
}
