/*
 * Shows or hides the credits on each layout switch it hears between OnBind and OnFree, and runs
 * their timeline as one coroutine.
 */
using System.Collections;
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
	/// <summary>
	/// Shown on Campaign_Authors: the credits stand still for authorsShowTime, scroll up for
	/// authorsPlayTime, stay for authorsHideTime, then the map comes back.
	/// </summary>
	public class MediatorPanel_Authors : Mediator_Panel<ViewPanel_Authors>
	{
		/// <summary>
		/// Local units per second; Play scales it by each frame's deltaTime, so a 10 s play time
		/// scrolls about 400 units.
		/// </summary>
		const float scrollSpeed = 40f;

		protected override void OnBind()
		{
			base.OnBind();
			Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;
		}

		protected override void OnFree()
		{
			base.OnFree();
			Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;
		}

		void OnSwitchLayout(Layout_Name layout)
		{
			// Cancels a running Play, so leaving the screen never sends the map back and
			// re-entering restarts from the top.
			StopAllCoroutines();
			if (layout == Layout_Name.Campaign_Authors)
			{
				view.Show();
				StartCoroutine(Play());
			}
			else { view.Hide(); }
		}

		IEnumerator Play()
		{
			if (view.panelScrollView) { view.panelScrollView.transform.localPosition = Vector3.zero; }
			yield return new WaitForSeconds(view.authorsShowTime);
			for (float t = 0f; t < view.authorsPlayTime; t += Time.deltaTime)
			{
				if (view.panelScrollView) { view.panelScrollView.MoveRelative(new Vector3(0f, scrollSpeed * Time.deltaTime, 0f)); }
				yield return null;
			}
			yield return new WaitForSeconds(view.authorsHideTime);
			Common.SwitchLayout.Show(Layout_Name.Campaign_Map);
		}
	}
}
