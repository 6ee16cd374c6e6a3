/*
 * Tracks coin and star balances as ServerIData values keyed "Wallet.CashCoins" and
 * "Wallet.CashStars". Balance changes are reported to GameSparks as Player_Credit or Player_Debit
 * events, and one instance is created lazily.
 */
using UnityEngine;

namespace MiroLor.Blitz
{
	public class Model_Wallet : Model
	{
		public enum Currency : int
		{
			Coins = 1,
			Stars,
		}

		public enum Prefs : int
		{
			CashCoins = 0,
			CashStars,
		}

		private static Model_Wallet _instance;

		public ServerIData sidCashCoins;
        public ServerIData sidCashStars;
        
        public Model_Wallet()
		{
            sidCashCoins = new ServerIData(this, "Wallet." + Prefs.CashCoins.ToString(), 100100100);
            sidCashStars = new ServerIData(this, "Wallet." + Prefs.CashStars.ToString(), 100100100);
		}

		public static Model_Wallet instance
		{
			get 
			{
				if(_instance == null)
				{
					_instance = new Model_Wallet();
                    ShadowDebug.Log("Model_Wallet::instance was created");
                }		
				return _instance;
			}
		}

		/// <summary>
		/// Sends the currency as its enum number, so Coins is 1 and Stars is 2, together with the
		/// amount, as a durable event. Neither this nor Debit changes the local balances, and an
		/// error is only logged.
		/// </summary>
		public void Credit (Currency currency, int amount)
		{
			new GameSparks.Api.Requests.LogEventRequest()
				.SetEventKey("Player_Credit")
				.SetEventAttribute("CurrencyID", (int)currency)
				.SetEventAttribute("Amount", amount)
				.SetDurable(true)
				.Send((AR) =>
				{
					if (AR.HasErrors)
					{
						ShadowDebug.Log("Player_Credit::Failed " + AR.Errors.JSON);
					}
					else
					{
					}
				});
		}

		public void Debit (Currency currency, int amount)
		{
			new GameSparks.Api.Requests.LogEventRequest()
				.SetEventKey("Player_Debit")
				.SetEventAttribute("CurrencyID", (int)currency)
				.SetEventAttribute("Amount", amount)
				.SetDurable(true)
				.Send((AR) =>
				{
					if (AR.HasErrors)
					{
						ShadowDebug.Log("Player_Debit::Failed " + AR.Errors.JSON);
					}
					else
					{
					}
				});
		}
	}
}
