/*
 * A Unity component that holds a boost label and a button, whose write-only properties pass colour
 * and text on to the label and do nothing while no label is assigned.
 */
using UnityEngine;
using MiroLor.Blitz;

namespace MiroLor.Blitz.Menu
{
    public class Toolbar_BoostUp : MonoBehaviour
    {
        public UILabel labelBoost = null;
        public UIButton buttonBoostUp = null;

        public Color32 boostColor
        {
            set
            {
                if (labelBoost)
                {
                    labelBoost.color = value;
                }
            }
        }

        public string boostText
        {
            set
            {
                if (labelBoost)
                {
                    labelBoost.text = value;
                }
            }
        }
    }
}
