namespace MiroLor.BattleTime
{
	/// <summary>
	/// The player's coins and stars. Each currency is kept as two totals that only grow, credit and
	/// debit, so the backend merges them by maximum; the cash is credit less debit.
	/// </summary>
	public class Model_Wallet : Model
	{
		public enum Currency
		{
			Coins = 1,
			Stars
		}

		public enum Prefs
		{
			CreditCoins,
			DebitCoins,
			CreditStars,
			DebitStars,
			AdvertsOff,
			LevelPack1
		}

		private static Model_Wallet _instance;

		public ShadowPrefs.FieldInt sidCreditCoins;
		public ShadowPrefs.FieldInt sidDebitCoins;
		public ShadowPrefs.FieldInt sidCreditStars;
		public ShadowPrefs.FieldInt sidDebitStars;
		public ShadowPrefs.FieldInt sidAdvertsOff;
		public ShadowPrefs.FieldInt sidLevelPack1;
		public Cash sidCashCoins;
		public Cash sidCashStars;

		private Model_Wallet()
		{
			// A new player starts with a few coins to spend on the first hero levels.
			sidCreditCoins = Field(Prefs.CreditCoins, 1000);
			sidDebitCoins = Field(Prefs.DebitCoins, 0);
			sidCreditStars = Field(Prefs.CreditStars, 10);
			sidDebitStars = Field(Prefs.DebitStars, 0);
			sidAdvertsOff = Field(Prefs.AdvertsOff, 0);
			sidLevelPack1 = Field(Prefs.LevelPack1, 0);
			sidCashCoins = new Cash(sidCreditCoins, sidDebitCoins);
			sidCashStars = new Cash(sidCreditStars, sidDebitStars);
		}

		ShadowPrefs.FieldInt Field(Prefs key, int defaultValue)
		{
			return new ShadowPrefs.FieldInt(this, "Wallet." + key.ToString(), defaultValue, ShadowPrefs.Field.ChangeType.Max);
		}

		public static Model_Wallet instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Model_Wallet();
					ShadowDebug.Log("Model_Wallet::instance was created");
				}
				return _instance;
			}
		}

		public int CashCoins { get { return sidCashCoins.value; } }
		public int CashStars { get { return sidCashStars.value; } }

		/// <summary>
		/// One currency as a plain balance: a rise credits, a fall debits.
		/// </summary>
		public class Cash
		{
			readonly ShadowPrefs.FieldInt _credit;
			readonly ShadowPrefs.FieldInt _debit;

			public Cash(ShadowPrefs.FieldInt credit, ShadowPrefs.FieldInt debit)
			{
				_credit = credit;
				_debit = debit;
			}

			public int value { get { return _credit.value - _debit.value; } }
			public void IncValue(int amount) { _credit.IncValue(amount); }
			public void DecValue(int amount) { _debit.IncValue(amount); }
		}
	}
}
