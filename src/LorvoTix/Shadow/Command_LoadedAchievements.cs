using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Once a platform's player signs in, takes the progress that platform kept into the awards.
	/// </summary>
	public class Command_LoadedAchievements : Command<Command_LoadedAchievements>
	{
		protected override void OnInstance()
		{
			base.OnInstance();
			IService_GameCenter.instance.onAuthenticated += OnAuthenticated;
			IService_GooglePlayGames.instance.onAuthenticated += OnAuthenticated;
		}

		void OnAuthenticated(bool result)
		{
			if (result) Social.LoadAchievements(Execute);
		}

		public void Execute(IAchievement[] achievements)
		{
			foreach (var achievement in achievements)
				foreach (var award in ModelHost_Awards.instance.valueCollection)
					if (award.GCID == achievement.id || award.GYID == achievement.id) award.SetAchievement(achievement);
		}
	}
}
