using MiroLor.BattleTime;

namespace LorvoTix.BattleTime
{
	/// <summary>
	/// Context base of the edition's scenes (Campaign, Gameplay, Multiplayer): the services, models
	/// and network poll of ContextView with one internet flag for all of them, the MiroLor.BattleTime
	/// Common binding that their screens read, and the DialogBox every scene has.
	/// </summary>
	public class ContextView_Common : ContextView<ContextView_Common>
	{
		protected override void OnInst()
		{
			base.OnInst();
			Common.Binding();
		}

		protected override void OnBind()
		{
			base.OnBind();
			View<ViewPanel_DialogBox>.Bind<MediatorPanel_DialogBox>();
		}

		/// <summary>
		/// Debug builds also take the scene's test keys.
		/// </summary>
		protected override void UpdateInput()
		{
			base.UpdateInput();
#if DEBUG
			UpdateInputTest();
#endif
		}
	}
}
