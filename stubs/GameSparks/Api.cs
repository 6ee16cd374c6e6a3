// Stand-in for the GameSparks SDK's API classes (GameSparks.Api.Requests, .Responses, .Messages):
// chained setters fill a request, Send hands it to the in-process server (GS.cs, Server.cs).
// Messages reach the static Listener of their class.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public abstract class GSTypedRequest<TReq, TResp> where TReq : GSTypedRequest<TReq, TResp> where TResp : GSTypedResponse, new()
    {
        internal readonly Dictionary<string, object> data = new Dictionary<string, object>();
        protected TReq Set(string key, object value) { data[key] = value is GSData d ? d.BaseData : value; return (TReq)this; }
        public TReq SetDurable(bool durable) => Set("durable", durable);
        /// <summary>
        /// The callback runs before Send returns, because GS.Send answers from the in-process
        /// server at once; in the GameSparks SDK the request goes over the network and the callback
        /// runs on a later frame, once the response arrives.
        /// </summary>
        public void Send(Action<TResp> callback) =>
            GS.Send(GetType().Name, data, d => { var r = new TResp { BaseData = d }; callback?.Invoke(r); });
    }

    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse> { }

    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest SetUserName(string userName) => Set("userName", userName);
        public AuthenticationRequest SetPassword(string password) => Set("password", password);
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest SetUserName(string userName) => Set("userName", userName);
        public RegistrationRequest SetPassword(string password) => Set("password", password);
        public RegistrationRequest SetDisplayName(string displayName) => Set("displayName", displayName);
    }

    /// <summary>Links a platform account: the account is the player id if given, else the token.</summary>
    public abstract class ConnectRequest<T> : GSTypedRequest<T, AuthenticationResponse> where T : ConnectRequest<T>
    {
        public T SetAccessToken(string accessToken) => Set("accessToken", accessToken);
        public T SetPlayerId(string playerId) => Set("playerId", playerId);
        public T SetSwitchIfPossible(bool switchIfPossible) => Set("switchIfPossible", switchIfPossible);
    }
    public class FacebookConnectRequest : ConnectRequest<FacebookConnectRequest> { }
    public class GameCenterConnectRequest : ConnectRequest<GameCenterConnectRequest> { }
    public class GooglePlayConnectRequest : ConnectRequest<GooglePlayConnectRequest> { }
    public class KongregateConnectRequest : ConnectRequest<KongregateConnectRequest> { }
    public class AmazonConnectRequest : ConnectRequest<AmazonConnectRequest> { }

    public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse> { }

    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        readonly Dictionary<string, object> attributes = new Dictionary<string, object>();
        public LogEventRequest() { data["attributes"] = attributes; }
        public LogEventRequest SetEventKey(string eventKey) => Set("eventKey", eventKey);
        public LogEventRequest SetEventAttribute(string key, long value) { attributes[key] = value; return this; }
        public LogEventRequest SetEventAttribute(string key, string value) { attributes[key] = value; return this; }
        public LogEventRequest SetEventAttribute(string key, GSData value) { attributes[key] = value?.BaseData; return this; }
    }

    public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardRequest, LeaderboardDataResponse>
    {
        public AroundMeLeaderboardRequest SetLeaderboardShortCode(string shortCode) => Set("leaderboardShortCode", shortCode);
    }
    public class SocialLeaderboardDataRequest : GSTypedRequest<SocialLeaderboardDataRequest, LeaderboardDataResponse>
    {
        public SocialLeaderboardDataRequest SetLeaderboardShortCode(string shortCode) => Set("leaderboardShortCode", shortCode);
    }

    public class ListMessageRequest : GSTypedRequest<ListMessageRequest, ListMessageResponse> { }
    public class DismissMessageRequest : GSTypedRequest<DismissMessageRequest, DismissMessageResponse>
    {
        public DismissMessageRequest SetMessageId(string messageId) => Set("messageId", messageId);
    }

    public class ListChallengeRequest : GSTypedRequest<ListChallengeRequest, ListChallengeResponse> { }
    public class AcceptChallengeRequest : GSTypedRequest<AcceptChallengeRequest, AcceptChallengeResponse>
    {
        public AcceptChallengeRequest SetChallengeInstanceId(string id) => Set("challengeInstanceId", id);
    }
    public class DeclineChallengeRequest : GSTypedRequest<DeclineChallengeRequest, DeclineChallengeResponse>
    {
        public DeclineChallengeRequest SetChallengeInstanceId(string id) => Set("challengeInstanceId", id);
    }

    public class ListGameFriendsRequest : GSTypedRequest<ListGameFriendsRequest, ListGameFriendsResponse> { }

    /// <summary>Action "cancel" leaves the queue of the match short code.</summary>
    public class MatchmakingRequest : GSTypedRequest<MatchmakingRequest, MatchmakingResponse>
    {
        public MatchmakingRequest SetMatchShortCode(string shortCode) => Set("matchShortCode", shortCode);
        public MatchmakingRequest SetSkill(long skill) => Set("skill", skill);
        public MatchmakingRequest SetAction(string action) => Set("action", action);
    }

    public class GooglePlayBuyGoodsRequest : GSTypedRequest<GooglePlayBuyGoodsRequest, BuyVirtualGoodResponse>
    {
        public GooglePlayBuyGoodsRequest SetSignature(string signature) => Set("signature", signature);
        public GooglePlayBuyGoodsRequest SetSignedData(string signedData) => Set("signedData", signedData);
        public GooglePlayBuyGoodsRequest SetUniqueTransactionByPlayer(bool v) => Set("uniqueTransactionByPlayer", v);
    }
}

namespace GameSparks.Api.Responses
{
    public class GSTypedResponse
    {
        public GSData BaseData { get; internal set; }
        public string JSONString => BaseData.JSON;
        public GSData Errors => BaseData.GetGSData("error");
        public bool HasErrors => Errors != null;
        public GSData ScriptData => BaseData.GetGSData("scriptData");
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public string UserId => BaseData.GetString("userId");
        public string DisplayName => BaseData.GetString("displayName");
        public bool? NewPlayer => BaseData.GetBoolean("newPlayer");
    }
    public class RegistrationResponse : AuthenticationResponse { }

    public class AccountDetailsResponse : GSTypedResponse
    {
        public GSData ExternalIds => BaseData.GetGSData("externalIds");
        public GSData VirtualGoods => BaseData.GetGSData("virtualGoods");
    }

    public class LogEventResponse : GSTypedResponse { }
    public class LeaderboardDataResponse : GSTypedResponse { public List<GSData> Data => BaseData.GetGSDataList("data"); }
    public class ListMessageResponse : GSTypedResponse { public List<GSData> MessageList => BaseData.GetGSDataList("messageList"); }
    public class DismissMessageResponse : GSTypedResponse { }
    public class ListChallengeResponse : GSTypedResponse { public List<GSData> ChallengeInstances => BaseData.GetGSDataList("challengeInstances"); }
    public class AcceptChallengeResponse : GSTypedResponse { }
    public class DeclineChallengeResponse : GSTypedResponse { }
    public class ListGameFriendsResponse : GSTypedResponse { public List<GSData> Friends => BaseData.GetGSDataList("friends"); }
    public class MatchmakingResponse : GSTypedResponse { }

    public class BuyVirtualGoodResponse : GSTypedResponse
    {
        public IList<_Boughtitem> BoughtItems => BaseData.GetGSDataList("boughtItems").Select(d => new _Boughtitem(d)).ToList();
        public class _Boughtitem
        {
            readonly GSData data;
            internal _Boughtitem(GSData data) { this.data = data; }
            public string ShortCode => data.GetString("shortCode");
        }
    }
}

namespace GameSparks.Api.Messages
{
    public abstract class GSMessage
    {
        public GSData BaseData { get; private set; }
        public string JSONString => BaseData.JSON;
        internal abstract void Notify();

        /// <summary>Builds the message class named by "@class" and hands it to that class's Listener.</summary>
        internal static void Deliver(GSData data)
        {
            var type = typeof(GSMessage).Assembly.GetType(typeof(GSMessage).Namespace + data.GetString("@class"));
            if (type == null) return;
            var m = (GSMessage)Activator.CreateInstance(type);
            m.BaseData = data;
            m.Notify();
        }
    }

    public abstract class GSTypedMessage<T> : GSMessage where T : GSTypedMessage<T>
    {
        public static Action<T> Listener;
        internal override void Notify() => Listener?.Invoke((T)this);
    }

    public class ScriptMessage : GSTypedMessage<ScriptMessage> { }
    public class NewHighScoreMessage : GSTypedMessage<NewHighScoreMessage> { }
    public class GlobalRankChangedMessage : GSTypedMessage<GlobalRankChangedMessage> { }
    public class SocialRankChangedMessage : GSTypedMessage<SocialRankChangedMessage> { }
    public class ChallengeIssuedMessage : GSTypedMessage<ChallengeIssuedMessage> { }
    public class ChallengeStartedMessage : GSTypedMessage<ChallengeStartedMessage> { }
    public class MatchFoundMessage : GSTypedMessage<MatchFoundMessage> { }
    public class MatchNotFoundMessage : GSTypedMessage<MatchNotFoundMessage> { }
    public class MatchUpdatedMessage : GSTypedMessage<MatchUpdatedMessage> { }
}
