/*
 * Drives a tutorial overlay. Each frame, the fill panel's clip square scales with the cursor's
 * alpha. OnTap and OnMove fire the tap and move effects. Showing or hiding the main panel also
 * tweens the fill panel.
 */
using MiroLor;
using UnityEngine;

namespace MiroLor.Blitz.Game
{
	[RequireComponent(typeof(Animator))]
	public class ViewLayout_Tutorial : View_Layout<ViewLayout_Tutorial>
	{
		public UIPanel panelFill;
		public UISprite cursor;
		public UISprite head;
		public UILabel text;
		public Animator animator;
		public UIButton buttonClose;

		public ParticleSystem fxTap;
		public ParticleSystem fxMove;
		public AudioClip acTap;

		public override void Init()
		{
			base.Init();

			// Overwrites any inspector value, and RequireComponent ensures that an Animator
			// exists.
			animator = GetComponent<Animator>();
		}

		protected void Update()
		{
			if (panelFill && cursor)
			{
				// The clip region is given as centre then size, so a cursor alpha of 0.5 gives a
				// 150 by 150 square around (-12, 30), and an alpha of 0 clips everything.
				panelFill.baseClipRegion = new Vector4(-12F, 30F, 300F * cursor.alpha, 300F * cursor.alpha);
			}
		}

		public void OnTap()
		{
			if (fxTap)
			{
				fxTap.Emit(1);
			}

			if (acTap)
			{
				// The temporary source is placed at the world origin, not at this object.
				AudioSource.PlayClipAtPoint(acTap, Vector3.zero);
			}
		}

		public void OnMove()
		{
			if (fxMove)
			{
				fxMove.Play();
			}
		}

		public override void ShowPanelMain()
		{
			base.ShowPanelMain();

			if (!panelFill)
			{
				return;
			}

			NGUITools.SetActiveSelf(panelFill.gameObject, true);

			if (panelFill.GetComponent<UITweener>())
			{
				panelFill.GetComponent<UITweener>().PlayForward();
			}
		}

		public override void HidePanelMain()
		{
			base.HidePanelMain();

			if (!panelFill)
			{
				return;
			}

			// Only the tween is reversed, and the panel object stays active.
			if (panelFill.GetComponent<UITweener>())
			{
				panelFill.GetComponent<UITweener>().PlayReverse();
			}
		}
	}
}
