/*
 * Controls the slot machine panel. It shows the panel only when the layout switches to
 * Common_Slots, and hides it otherwise. Play charges costToPlay coins when the wallet holds enough
 * and the view starts the spin. A reward reported by the view is granted through PurchaseProduct,
 * and two seconds later the layout returns to the campaign map.
 */
namespace MiroLor.BattleTime
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class MediatorPanel_Slots : Mediator_Panel<ViewPanel_Slots>
    {
        #region SYSTEM

        public MediatorPanel_Slots() : base()
        {
        }

        protected override void OnBind()
        {
            base.OnBind();

            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;
            view.onRewarded += OnRewarded;
            view.onStartAnimationClip += OnStartShow;
        }

        protected override void OnFree()
        {
            base.OnFree();

            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;
            view.onRewarded -= OnRewarded;
            view.onStartAnimationClip -= OnStartShow;
        }

        #endregion

        #region COMMON

        public void Play()
        {
            if (Common.Wallet.sidCashCoins.value >= view.costToPlay)
            {
                // Coins are taken only after view.Play returns true, so a spin the view refuses
                // costs nothing; with 100 coins and a cost of 30, a started spin leaves 70.
                if (view.Play())
                {
                    Common.Wallet.sidCashCoins.DecValue(view.costToPlay);
                }
            }
        }

        #endregion

        #region COMMAND

        void OnRewarded(string type, int amount)
        {
            Common.PurchaseProduct.Execute(type, amount);
            StartCoroutine(OnRewardedEnd());
        }

        IEnumerator OnRewardedEnd()
        {
            // The delay keeps the panel on screen for two seconds after the reward before
            // switching layout.
            yield return new UnityEngine.WaitForSeconds(2.0f);
            Common.SwitchLayout.Show(Layout_Name.Campaign_Map);
        }

        void OnStartShow(int state)
        {
            switch (state)
            {
                // Only state 1 starts a spin, by calling view.Play directly, so no coins are
                // taken; other states are ignored.
                case 1:
                    view.Play();
                    break;
            }
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            switch (layout)
            {
                case Layout_Name.Common_Slots:
                    view.Show();
                    break;
                default:
                    view.Hide();
                    break;
            }
        }

        void Update()
        {
            // GetKeyDown is true only on the frame the key goes down, so holding P starts a single
            // spin, also without charging coins.
            if (Input.GetKeyDown(KeyCode.P))
            {
                view.Play();
            }

            if (Input.GetKeyDown(KeyCode.T))
            {
                view.Test();
            }
        }

        #endregion
    }
}
