/*
 * Drives the war trophy panel the same way for building boosts. The bar plays its glow only when
 * full, and the use button toggles three building boost buttons with staggered tweens. Awake binds
 * the button's click to OnClickButtonToggle, and HideBoosts plays all three tweens in reverse.
 */
using System;
using UnityEngine;
using LorvoTix.Shadow;
namespace LorvoTix.BattleTime.Gameplay{
	public class Widget_WarTrophy : MonoBehaviour{
		public UIProgressBar	progressBar;
		public UIButton			buttonUse;
		public ParticleSystem		vfxGlow;
		public Button_Boost			buttonBoostBuildingArmor;
		public Button_Boost			buttonBoostBuildingPower;
		public Button_Boost			buttonBoostBuildingSpeed;

		public Vector3 thumbPosition		{get{if(progressBar)return progressBar.thumb.transform.position;return Vector3.zero;}}
		/// <summary>
		/// Values below 1 stop vfxGlow and values of 1 or more play it, so the glow must be
		/// assigned along with progressBar.
		/// </summary>
		public float progressBarValue		{set{if(progressBar){progressBar.value = value;if(value<1)vfxGlow.Stop();else vfxGlow.Play();}}}
		/// <summary>
		/// isEnabled is written only on a change.
		/// </summary>
		public bool buttonUseEnable			{set{if(buttonUse && buttonUse.isEnabled!=value)buttonUse.isEnabled = value;}}

		public void HideBoosts() {
			ButtonBoostTweenerPlay(false, buttonBoostBuildingArmor, 0.2f,0);
			ButtonBoostTweenerPlay(false, buttonBoostBuildingPower, 0.1f,0.1f);
			ButtonBoostTweenerPlay(false, buttonBoostBuildingSpeed, 0,0.2f);
		}

		private void Awake() {
			if(buttonUse){
				buttonUse.onClick.Clear();
				// Binding is by method name string, so OnClickButtonToggle must keep this name.
				buttonUse.onClick.Add(new EventDelegate(this,"OnClickButtonToggle"));
			}
		}

		private void OnClickButtonToggle() {
			// On opening, speed moves at once, power after 0.1 and armor after 0.2; on closing,
			// the order is reversed.
			ButtonBoostTweenerToggle(buttonBoostBuildingArmor, 0.2f,0); 
			ButtonBoostTweenerToggle(buttonBoostBuildingPower, 0.1f,0.1f); 
			ButtonBoostTweenerToggle(buttonBoostBuildingSpeed, 0,0.2f); 
		}

		private void ButtonBoostTweenerPlay(bool forward, Button_Boost buttonBoost, float forwardDelay, float reverseDelay) {
			if(buttonBoost && buttonBoost.tweener){
				if(forward){
					buttonBoost.tweener.delay = forwardDelay;
					buttonBoost.tweener.Play(true);
				}else{
					buttonBoost.tweener.delay = reverseDelay;
					buttonBoost.tweener.Play(false);
				}
			}
		}

		private void ButtonBoostTweenerToggle(Button_Boost buttonBoost, float forwardDelay, float reverseDelay) {
			if(buttonBoost && buttonBoost.tweener){
				buttonBoost.tweener.Toggle();
				// Toggle runs first, and the delay then follows the direction it set.
				if(buttonBoost.tweener.direction==AnimationOrTween.Direction.Forward) buttonBoost.tweener.delay = forwardDelay;
				if(buttonBoost.tweener.direction==AnimationOrTween.Direction.Reverse) buttonBoost.tweener.delay = reverseDelay;
			}
		}
	}
}
