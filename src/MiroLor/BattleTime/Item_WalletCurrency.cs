/*
 * Shows one currency balance and reacts to changes: the write-only cash setter formats the label
 * and, once an earlier value is known, plays a rising or falling particle effect and sound.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class Item_WalletCurrency : MonoBehaviour
    {
        public UILabel labelCash;
        public ParticleSystem fxCashUp;
        public ParticleSystem fxCashDown;
        public AudioClip acCashUp;
        public AudioClip acCashDown;
        public Model_Wallet.Currency currency = Model_Wallet.Currency.Coins;
        /// <summary>
        /// -1 marks that no balance has been set yet, so the first assignment after Awake only
        /// updates the label.
        /// </summary>
        private int _cash = -1;

        protected void Awake()
        {
            this._cash = -1;
        }

        public int cash
        {
            set
            {
                if (this.labelCash)
                {
                    switch (this.currency)
                    {
                        case Model_Wallet.Currency.Coins:
                            // The "##,0" format groups thousands, so 12345 shows as 12,345
                            // followed by the currency tag.
                            this.labelCash.text = value.ToString("##,0") + "[Currency_Coins]";
                            break;

                        case Model_Wallet.Currency.Stars:
                            this.labelCash.text = value.ToString("##,0") + "[Currency_Stars]";
                            break;
                    }
                }
                // Effects need both the particle system and clip assigned; an unchanged value
                // plays neither.
                if (((this._cash != -1) && (this._cash < value)) && (this.fxCashUp && this.acCashUp))
                {
                    this.fxCashUp.Play();
                    AudioSource.PlayClipAtPoint(this.acCashUp, Vector3.zero);
                }
                if (((this._cash != -1) && (this._cash > value)) && (this.fxCashDown && this.acCashDown))
                {
                    this.fxCashDown.Play();
                    AudioSource.PlayClipAtPoint(this.acCashDown, Vector3.zero);
                }
                this._cash = value;
            }
        }
    }
}
