using System;

namespace MiroLor.BattleTime
{
	/// <summary>
	/// The ads under their MiroLor name: IronSource, which the navigator's ad buttons use too.
	/// </summary>
	public class IServiceAds
	{
		public enum AdType
		{
			BannerAd,
			InterstitialAd,
			RewardBasedVideoAd,
			OfferwallAd
		}

		public Action<string, int> onAdRewarded
		{
			get { return IService_IronSource.instance.onRewarded; }
			set { IService_IronSource.instance.onRewarded = value; }
		}

		public bool isRewardedVideoAvailable { get { return IService_IronSource.instance.isRewardedVideoAvailable; } }

		public void Show(AdType type)
		{
			IService_IronSource.instance.Show((IService_IronSource.AdType)type);
		}
	}
}
