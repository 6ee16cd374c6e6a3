/*
 * Wraps the Facebook Unity SDK as a game service that initializes the SDK, logs the player in,
 * loads their profile, and handles friend listing and app invites. Initialize either reuses an SDK
 * that is already up or calls FB.Init, and OnInitialized records the result. If a session already
 * exists, OnInitialized marks the player authenticated without showing a login dialog. Otherwise
 * Authenticate must be called, and OnAuthenticated handles its result. Both login paths fire three
 * separate Graph requests whose callbacks fill the private fields later, so the getters can return
 * "unknown" or null for a while after authentication is reported.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*----------------------------------------------------------------------------------------------------*/
namespace LorvoTix.Shadow
{
    public class Service_Facebook : IService_Facebook
    {
        /// <summary>
        /// _id, _firstName, _lastName and _email are only written by the GetUserInfo callback and
        /// stay null until it succeeds.
        /// </summary>
        private string _id            = null;
        private string _firstName     = null;
        private string _lastName      = null;
        /// <summary>
        /// Backs userName and is filled by GetUserInfo.
        /// </summary>
        private string _name          = null;
        private string _email         = null;
        /// <summary>
        /// Backs tpi and is filled by GetTPI.
        /// </summary>
        private string _tpi           = null;
        /// <summary>
        /// This service owns the texture and destroys the old one whenever GetUserPicture replaces
        /// it.
        /// </summary>
        private Texture2D _userImage  = null;

        #region Properties
        //--------------------------------------------------
        public override string userName
        {
            // Falls back to "unknown" while the name is null or empty, for example between login
            // and the GetUserInfo callback.
            get { return (string.IsNullOrEmpty(this._name) == false) ? this._name : "unknown"; }
        }
        //--------------------------------------------------
        public override string userID
        {
            // Reads the SDK's current access token instead of the stored _id, so it has a value as
            // soon as a session exists, even before GetUserInfo returns.
            get { return (AccessToken.CurrentAccessToken != null) ? AccessToken.CurrentAccessToken.UserId : "unknown"; }
        }
        //--------------------------------------------------
        public override Texture2D userImage
        {
            // Null until the first successful GetUserPicture. A reference kept by a caller becomes
            // a destroyed object once the picture is fetched again.
            get { return this._userImage; }
        }
        //--------------------------------------------------
        public override string tpi
        {
            get { return (string.IsNullOrEmpty(this._tpi) == false) ? this._tpi : "unknown"; }
        }
        //--------------------------------------------------
        public override string token
        {
            // Gives the raw token string of the live session, or "unknown" when there is none.
            get { return (AccessToken.CurrentAccessToken != null) ? AccessToken.CurrentAccessToken.TokenString : "unknown"; }
        }
        #endregion

        //--------------------------------------------------
        public override void Initialize()
        {
            ShadowDebug.Log("Service_Facebook::Initialize " + FB.IsInitialized.ToString() + " " + FB.IsLoggedIn.ToString() + " " + (AccessToken.CurrentAccessToken != null).ToString());

            // Returns early if already initialized or if FB.Init is still pending, so repeated
            // calls never start overlapping initializations.
            if (this.isInitialized == true || this.isInitializationProcess == true)
            {
                ShadowDebug.LogWarning("Service_Facebook::Initialize isInitialized:" + this.isInitialized.ToString() + " isInitializationProcess:" + this.isInitializationProcess.ToString());

                return;
            }

            // Set before the branch because OnInitialized clears it on both paths.
            this.isInitializationProcess = true;

            // When the SDK was initialized elsewhere, FB.Init is skipped and OnInitialized runs at
            // once, so listeners get the same notification either way.
            if (FB.IsInitialized == true)
            {
                ShadowDebug.LogWarning("Service_Facebook::Initialize IsInitialized:true");

                this.OnInitialized();
            }
            else
            {
                ShadowDebug.Log("Service_Facebook::Initialize");

                // OnHideUnity is given as the SDK's hide callback, so game time is paused while
                // Facebook UI covers the game.
                FB.Init(this.OnInitialized, this.OnHideUnity);
            }
        }
        //--------------------------------------------------
        public override void Authenticate()
        {
            // Authenticate needs finished initialization, and it does nothing while already logged
            // in or while a login is in flight.
            if (this.isInitialized == false || this.isAuthenticated == true || this.isAuthenticationProcess == true)
            {
                ShadowDebug.LogWarning("Service_Facebook::Authenticate isInitialized:" + this.isInitialized.ToString() + " isAuthenticated:" + this.isAuthenticated.ToString() + " isAuthenticationProcess:" + this.isAuthenticationProcess.ToString());
                return;
            }

            // OnAuthenticated clears this flag on every outcome, which lets a failed or cancelled
            // login be retried.
            this.isAuthenticationProcess = true;

            // These scopes limit which fields the later Graph requests for profile, email and
            // friends can return.
            List<string> permissions = new List<string>();
            {
                permissions.Add("public_profile");
                permissions.Add("email");
                permissions.Add("user_friends");
            }
            // The login is asynchronous, and its outcome arrives in OnAuthenticated.
            FB.LogInWithReadPermissions(permissions, this.OnAuthenticated);

            ShadowDebug.Log("Service_Facebook::Authenticate");
        }
        //--------------------------------------------------
        public override void FriendsGetList(Action<Dictionary<string, ModelItem_FacebookFriend>> onSuccessed, Action onFailed)
        {
            // Returns without calling onSuccessed or onFailed, so a caller waiting on either one
            // gets no answer.
            if (this.isAuthenticated == false)
            {
                ShadowDebug.LogWarning("Service_Facebook::FriendsGetList isAuthenticated:false");
                return;
            }

            FB.API("/me?fields=friends", HttpMethod.GET, delegate (IGraphResult result)
            {
                // Graph results may carry a texture that this JSON request has no use for, so it
                // is destroyed right away.
                if (result.Texture != null)
                {
                    UnityEngine.Object.Destroy(result.Texture);
                }

                // Error, cancellation and an empty body are checked in that order, and each one
                // only calls onFailed if it was given.
                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    if (onFailed != null)
                    {
                        onFailed();
                    }

                    ShadowDebug.LogWarning("Service_Facebook::FriendsGetList result.Error:" + result.Error);
                }
                else if (result.Cancelled == true)
                {
                    if (onFailed != null)
                    {
                        onFailed();
                    }

                    ShadowDebug.LogWarning("Service_Facebook::FriendsGetList result.Cancelled:true");
                }
                else if (string.IsNullOrEmpty(result.RawResult) == true)
                {
                    if (onFailed != null)
                    {
                        onFailed();
                    }

                    ShadowDebug.LogWarning("Service_Facebook::FriendsGetList result.RawResult:null");
                }
                else
                {
                    // When onSuccessed is null the response is not parsed at all and _friends is
                    // left as it was.
                    if (onSuccessed != null)
                    {
                        // MiniJSON turns objects into dictionaries and arrays into List<object>,
                        // and the expected shape is {"friends":{"data":[{"id":…,"name":…},…]}}.
                        IDictionary dict    = Json.Deserialize(result.RawResult) as IDictionary;
                        IDictionary friends = dict["friends"] as IDictionary;
                        // With no friends object in the response (the permission was declined),
                        // the failure callback is called.
                        if (friends == null)
                        {
                            if (onFailed != null)
                            {
                                onFailed();
                            }
                        }
                        else
                        {
                            // A new dictionary is made on each successful call, so a dictionary
                            // handed out by an earlier call is never changed afterwards.
                            this._friends = new Dictionary<string, ModelItem_FacebookFriend>();

                            var dataArray = friends["data"] as List<object>;
                            for (int i = 0; i < dataArray.Count; i++)
                            {
                                var dataItem = dataArray[i] as IDictionary;

                                ModelItem_FacebookFriend modelItem = new ModelItem_FacebookFriend();
                                {
                                    modelItem.socialID = dataItem["id"].ToString();
                                    modelItem.socialName = dataItem["name"].ToString();
                                }

                                // Friends are keyed by their social ID, so each entry can be
                                // looked up by id.
                                this._friends.Add(modelItem.socialID, modelItem);
                            }

                            // The callback receives the same dictionary that is now stored in
                            // _friends, not a copy.
                            onSuccessed(this._friends);
                        }
                    }

                    // Logs the raw body even when no success callback was given.
                    ShadowDebug.Log("Service_Facebook::FriendsGetList result.RawResult:" + result.RawResult);
                }
            });
        }
        //--------------------------------------------------
        public override void FriendsInvite()
        {
            // Without a session the invite dialog is not opened and nothing is reported back.
            if (this.isAuthenticated == false)
            {
                ShadowDebug.LogWarning("Service_Facebook::FriendsInvite isAuthenticated:false");
                return;
            }

            var src = new Uri("https://invite.example/app");
            var img = new Uri("http://images.example/app-icon.jpg");
            // The invite is opened with an app link and a preview image. Its outcome is only
            // logged, and no result reaches the caller.
            FB.Mobile.AppInvite(src, img, delegate (IAppInviteResult result)
            {
                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    ShadowDebug.LogWarning("Service_Facebook::FriendsInvite result.Error:" + result.Error);
                }
                else if (result.Cancelled == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::FriendsInvite result.Cancelled:true");
                }
                else if (string.IsNullOrEmpty(result.RawResult) == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::FriendsInvite result.RawResult:null");
                }
                else
                {
                    ShadowDebug.Log("Service_Facebook::FriendsInvite result.RawResult:" + result.RawResult);
                }
            });
        }

        //--------------------------------------------------
        #region Event Handlers
        //--------------------------------------------------
        void OnInitialized()
        {
            // Cleared first so that Initialize can be called again if the SDK did not come up.
            this.isInitializationProcess = false;

            bool isLogined = FB.IsLoggedIn;
            ShadowDebug.Log("Service_Facebook::OnInitialized IsInitialized:" + this.isInitialized.ToString() + " logged:" + isLogined.ToString());

            // Copies the SDK's real state instead of assuming success, so a failed FB.Init leaves
            // isInitialized false.
            this.isInitialized = FB.IsInitialized;
            // Listeners learn whether the SDK is ready and whether a session already exists before
            // any profile request is sent.
            this.onInitialized(this.isInitialized, isLogined);

            if (this.isInitialized == true)
            {
                // Reports an app activation to Facebook, and only once the SDK is ready.
                FB.ActivateApp();
                ShadowDebug.Log("Service_Facebook::OnInitialized isInitialized");
            }

            // Without a session, authentication waits for an explicit Authenticate call.
            if (isLogined == false)
            {
                return;
            }

            // A saved session takes the same route as a successful login: it fetches profile,
            // picture and third-party id, then reports authenticated without showing any login UI.
            this.GetUserInfo();
            this.GetUserPicture();
            this.GetTPI();

            ShadowDebug.Log("Service_Facebook::OnAuthenticated isAuthenticated:true");
            this.isAuthenticationProcess = false;
            this.isAuthenticated         = true;
            this.onAuthenticated.Invoke(true);
        }
        //--------------------------------------------------
        void OnAuthenticated(ILoginResult result)
        {
            // Cleared before the result is examined, so every outcome allows a new Authenticate.
            this.isAuthenticationProcess = false;

            // Error, cancellation and an empty raw result each reset isAuthenticated and report
            // false to listeners.
            if (string.IsNullOrEmpty(result.Error) == false)
            {
                this.isAuthenticated = false;
                this.onAuthenticated.Invoke(false);

                ShadowDebug.LogWarning("Service_Facebook::LogInWithReadPermissions result.Error" + result.Error);
            }
            else if (result.Cancelled == true)
            {
                this.isAuthenticated = false;
                this.onAuthenticated.Invoke(false);

                ShadowDebug.LogWarning("Service_Facebook::LogInWithReadPermissions result.Cancelled:true");
            }
            else if (string.IsNullOrEmpty(result.RawResult) == true)
            {
                this.isAuthenticated = false;
                this.onAuthenticated.Invoke(false);
            }
            else
            {
                // The three requests are fired without waiting, and onAuthenticated(true) follows
                // at once, so listeners reading userName or userImage straight away may get
                // "unknown" or null.
                this.GetUserInfo();
                this.GetUserPicture();
                this.GetTPI();
                
                this.isAuthenticated = true;
                this.onAuthenticated.Invoke(true);
            }

            ShadowDebug.Log("Service_Facebook::LogInWithReadPermissions result.RawResult:" + result.RawResult);
        }
        //--------------------------------------------------
        void OnHideUnity(bool isGameShown)
        {
            // In the editor the time scale is never changed.
            if (Application.isEditor == true)
            {
                return;
            }

            // Sets timeScale to 0 while Facebook UI hides the game and to 1.0 when it returns. The
            // 1.0 is fixed, so any other scale set before is not restored.
            if (isGameShown == false)
            {
                Time.timeScale = 0.0f;
            }
            else
            {
                Time.timeScale = 1.0f;
            }

            ShadowDebug.Log("Service_Facebook::OnHideUnity isGameShown:" + isGameShown.ToString());
        }
        //--------------------------------------------------
        void GetUserInfo()
        {
            // Asks for profile text fields plus a picture, but only the five text fields are read
            // here. The image comes from GetUserPicture.
            FB.API("/me?fields=id,first_name,last_name,name,email,picture.type(large)", HttpMethod.GET, delegate (IGraphResult result)
            {
                if (result.Texture != null)
                {
                    UnityEngine.Object.Destroy(result.Texture);
                }

                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetUserData result.Error:" + result.Error);
                }
                else if (result.Cancelled == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetUserData result.Cancelled:true");
                }
                else if (string.IsNullOrEmpty(result.RawResult) == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetTPI result.RawResult:null");
                }
                else
                {
                    // Each value is written into the instance through ref, so userName changes as
                    // soon as this callback runs.
                    ShadowJSON shadowJSON = new ShadowJSON(result.RawResult);
                    shadowJSON.GetField(ref this._id,        "id",         null);
                    shadowJSON.GetField(ref this._name,      "name",       null);
                    shadowJSON.GetField(ref this._email,     "email",      null);
                    shadowJSON.GetField(ref this._firstName, "first_name", null);
                    shadowJSON.GetField(ref this._lastName,  "last_name",  null);

                    ShadowDebug.Log("Service_Facebook::GetUserData result.RawResult:" + result.RawResult);
                }
            });
        }
        //--------------------------------------------------
        void GetUserPicture(string socialID = "me")
        {
            // Defaults to the current user; any other social ID would fetch that user's picture.
            // The picture is requested at 200×200.
            FB.API("/" + socialID + "/picture?width=200&height=200", HttpMethod.GET, delegate (IGraphResult result)
            {
                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetUserPicture result.Error:" + result.Error);
                }
                else if (result.Cancelled == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetUserPicture result.Cancelled:true");
                }
                else if (result.Texture == null)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetUserPicture result.Texture:null");
                }
                else
                {
                    // The previous texture is destroyed before it is replaced, so repeated fetches
                    // do not pile up textures.
                    if (this._userImage != null)
                    {
                        UnityEngine.Object.Destroy(this._userImage);
                    }

                    this._userImage = result.Texture;
                    // The 200×200 download is passed to TextureScale.Bilinear with a 128×128
                    // target. Its return value is not used, so the stored texture itself is what
                    // gets scaled.
                    TextureScale.Bilinear(this._userImage, 128, 128);

                    ShadowDebug.Log("Service_Facebook::GetUserPicture result.RawResult:" + result.RawResult);
                }
            });
        }
        //--------------------------------------------------
        void GetTPI()
        {
            // Asks only for the third_party_id field of the current user.
            FB.API("/me?fields=third_party_id", HttpMethod.GET, delegate (IGraphResult result)
            {
                if (result.Texture != null)
                {
                    UnityEngine.Object.Destroy(result.Texture);
                }

                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetTPI result.Error:" + result.Error);
                }
                else if (result.Cancelled == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetTPI result.Cancelled:true");
                }
                else if (string.IsNullOrEmpty(result.RawResult) == true)
                {
                    ShadowDebug.LogWarning("Service_Facebook::GetTPI result.RawResult:null");
                }
                else
                {
                    ShadowJSON shadowJSON = new ShadowJSON(result.RawResult);
                    // Stored in _tpi, which the tpi property shows with an "unknown" fallback.
                    shadowJSON.GetField(ref this._tpi, "third_party_id", null);

                    ShadowDebug.Log("Service_Facebook::GetTPI result.RawResult:" + result.RawResult);
                }
            });
        }
        //--------------------------------------------------
        #endregion
    }
}
