/*
 * Find-opponents panel holding a header label; its bind step only runs the base panel's bind.
 */
using UnityEngine;
using MiroLor.BattleTime;

namespace MiroLor.BlitzFramework
{
	public class ViewPanel_FindOpponents : View_Panel<ViewPanel_FindOpponents>
	{
		public UILabel labelHeader;

		#region Life_Cycle

		public override void OnBind ()
		{
			base.OnBind ();
		}

		#endregion
	}
}
