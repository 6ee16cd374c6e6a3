/*
 * Profile panel view with write-only properties that push header, player name, email and ID text
 * into labels. Its read-only properties pull the values typed into the sign-up or sign-in form.
 * The two toggles choose the source, and sign-up takes priority when it is on. Fixed placeholder
 * strings are returned when neither form applies or a widget is missing. Every property tests its
 * widget before using it, so unassigned references are skipped rather than causing errors.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class ViewPanel_Profile : View_Panel<ViewPanel_Profile>
    {
        /// <summary>
        /// Any of these references may be left unassigned; the properties below check each one
        /// before use.
        /// </summary>
        public UILabel labelHeader;
        public UILabel labelPlayerDisplayName;
        public UILabel labelPlayerEmail;
        public UILabel labelPlayerID;
        public UIButton buttonReset;
        public UIButton buttonRestore;
        public UIInput inputSignUpDisplayName;
        public UIInput inputSignUpEmail;
        public UIInput inputSignUpPassword;
        public UIInput inputSignInEmail;
        public UIInput inputSignInPassword;
        public UIToggle toggleSignUp;
        public UIToggle toggleSignIn;
        public WidgetInput inputEmail;
        public WidgetInput inputPassword;
        public WidgetInput inputPasswordVerify;
        public GameObject widgetLock;
        public GameObject playerImage;

        public ViewPanel_Profile() : base() {}

        #region PROPERTIE

        public string header
        {
            set
            {
                if (labelHeader)
                {
                    labelHeader.text = value;
                }
            }
        }

        public string playerDisplayName
        {
            set
            {
                if (labelPlayerDisplayName)
                {
                    // A null name is shown as empty text, while the header and email setters pass
                    // their value through unchanged.
                    labelPlayerDisplayName.text = value ?? string.Empty;
                }
            }
        }

        public string playerEmail
        {
            set
            {
                if (labelPlayerEmail)
                {
                    labelPlayerEmail.text = value;
                }
            }
        }

        public string playerID
        {
            set
            {
                // IDs longer than 18 characters are cut to their first 18; a null value clears the
                // label.
                if (labelPlayerID)
                {
                    labelPlayerID.text = value == null ? string.Empty : value.Length > 18 ? value.Substring(0, 18) : value;
                }
            }
        }

        public string displayName
        {
            get
            {
                // Only the sign-up form is consulted, so in sign-in mode this returns "Player"
                // whatever the sign-in inputs hold.
                if (inputSignUpDisplayName && toggleSignUp)
                {
                    if (toggleSignUp.value)
                    {
                        return inputSignUpDisplayName.value;
                    }
                }

                return "Player";
            }
        }

        public string email
        {
            get
            {
                // Sign-up is tested first, so if both toggles are on, the sign-up email is
                // returned.
                if (inputSignUpEmail && toggleSignUp)
                {
                    if (toggleSignUp.value)
                    {
                        return inputSignUpEmail.value;
                    }
                }

                if (inputSignInEmail && toggleSignIn)
                {
                    if (toggleSignIn.value)
                    {
                        return inputSignInEmail.value;
                    }
                }

                // Callers get this literal text rather than null when no form is active, so they
                // need signUp or signIn to tell whether the value is real input.
                return "Email";
            }
        }

        public string password
        {
            get
            {
                if (inputSignUpPassword && toggleSignUp)
                {
                    if (toggleSignUp.value)
                    {
                        return inputSignUpPassword.value;
                    }
                }

                if (inputSignInPassword && toggleSignIn)
                {
                    if (toggleSignIn.value)
                    {
                        return inputSignInPassword.value;
                    }
                }

                // The same placeholder rule as email applies, with sign-up again taking priority
                // over sign-in.
                return "Password";
            }
        }

        /// <summary>
        /// A missing toggle counts as off, so both flags are false when neither toggle is assigned.
        /// </summary>
        public bool signUp { get { return toggleSignUp ? toggleSignUp.value : false; } }
        public bool signIn { get { return toggleSignIn ? toggleSignIn.value : false; } }

        #endregion
    }
}
