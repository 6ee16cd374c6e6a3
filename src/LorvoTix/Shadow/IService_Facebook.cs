/*
 * Provides one shared Facebook service object through an abstract base, exposing status flags,
 * result callbacks and abstract members for sign-in, user data, invites and the friend list. The
 * static instance getter builds a Service_Facebook on first access and keeps returning that
 * object, and Instantiate simply forwards to it. Status flags are publicly readable but only
 * subclasses can change them.
 */
using UnityEngine;

using System.Collections.Generic;

using System;

namespace LorvoTix.Shadow
{
    public abstract class IService_Facebook
    {
        private static IService_Facebook _instance;

        protected IService_Facebook()
        {
            isInitialized = false;
            isInitializationProcess = false;
            isAuthenticated = false;
            isAuthenticationProcess = false;

            ShadowDebug.Log("IService_Facebook::Instantiate");
        }

        public static IService_Facebook Instantiate()
        {
            return instance;
        }

        public static IService_Facebook instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new Service_Facebook();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Both callbacks start as no-op lambdas, so a subclass can invoke them before anyone
        /// subscribes without a null check.
        /// </summary>
        public Action<bool, bool> onInitialized = (a, b) => { return; };
        public Action<bool> onAuthenticated = (a) => { return; };

        public bool isInitialized { get; protected set; }
        public bool isInitializationProcess { get; protected set; }

        public bool isAuthenticated { get; protected set; }
        public bool isAuthenticationProcess { get; protected set; }

        public abstract string userName { get; }
        public abstract string userID { get; }
        public abstract Texture2D userImage { get; }
        public abstract string tpi { get; }
        public abstract string token { get; }

        public abstract void              Initialize();
        public abstract void              Authenticate();
        public abstract void              FriendsInvite();
        /// <summary>
        /// Not assigned here, so it stays null until a subclass fills it.
        /// </summary>
        protected           Dictionary<string, ModelItem_FacebookFriend> _friends;

        public abstract void FriendsGetList(Action<Dictionary<string, ModelItem_FacebookFriend>> onSuccessed, Action onFailed);
    }
}
