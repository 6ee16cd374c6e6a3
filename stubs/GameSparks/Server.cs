// Stand-in for the GameSparks backend (the game's server and its cloud code), in process: players,
// sign-in, platform links, prefs, leaderboards, messages, challenges, friends, matchmaking and
// purchases. Every answer is computed from the requests before it. Rules:
// - LogEvent keys: PlayerPrefs_Sync (MAX/MIN/SET objects merged per player: larger, smaller, last;
//   answers all prefs), Player_CheckReward (100 coins once a UTC day), Achievement_Progress
//   (ACHIEVEMENT, PROGRESS: the highest kept), Friends_Find / Friends_Invite / Friends_Remove (FBID),
//   Friends_Sync (FBIDS, comma separated). An event with a SCORE posts to the board named by its
//   key, or with other attributes A=v to the boards "key.A.v"; the best score counts. Others are counted.
// - Ranks: higher score first, earlier first on a tie. A better score sends NewHighScoreMessage;
//   each player passed gets SocialRankChangedMessage (a friend) or GlobalRankChangedMessage.
// - Matchmaking: a short code ending in N needs N players; after 5 s of waiting bots fill the
//   rest. Other codes need 2 real players and get MatchNotFoundMessage after 10 s.
// - GooglePlayBuyGoods grants the virtual good configured for the order's productId
//   (GS.AddVirtualGood), once per order; an order without a signature or a known product fails.
// - A FriendInvite challenge, once accepted, makes both friends and sends the inviter a ScriptMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GameSparks.RT;

namespace GameSparks.Core
{
    internal static class Server
    {
        internal class Player
        {
            public string id, name, user, pass, device, rewardDay;
            public bool bot;
            public readonly Dictionary<string, string> ext = new Dictionary<string, string>();
            public readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
            public readonly Dictionary<string, double> goods = new Dictionary<string, double>(), progress = new Dictionary<string, double>(), events = new Dictionary<string, double>();
            public readonly HashSet<Player> friends = new HashSet<Player>();
            public readonly List<Dictionary<string, object>> inbox = new List<Dictionary<string, object>>();
        }
        class Score { public Player p; public double value; public int when; }
        class Challenge { public string id, code, state; public Player from, to; }
        class Wait { public Player p; public string code; public float since; }

        static readonly List<Player> players = new List<Player>();
        static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();
        static readonly Dictionary<string, Challenge> challenges = new Dictionary<string, Challenge>();
        static readonly List<Wait> queue = new List<Wait>();
        static readonly HashSet<string> orders = new HashSet<string>();
        internal static readonly Dictionary<string, string> catalogue = new Dictionary<string, string>();
        static Player me;
        static int seq;

        internal static void Reset()
        {
            players.Clear(); boards.Clear(); challenges.Clear(); queue.Clear(); orders.Clear();
            me = null; seq = 0;
            GameSparksRTUnity.rooms.Clear();
        }

        internal static Dictionary<string, object> D(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }
        internal static Dictionary<string, object> Error(string key, string value) => D("error", D(key, value));
        static string Id(string prefix) => prefix + (++seq).ToString("x8");
        static string Str(Dictionary<string, object> q, string k) => q.TryGetValue(k, out var v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        static double Num(Dictionary<string, object> q, string k) => q.TryGetValue(k, out var v) && v is double d ? d : 0;
        static int Cmp(object a, object b) => a is double x && b is double y ? x.CompareTo(y) : string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));

        static Player Add(string name, string device = null)
        {
            var p = new Player { id = Id("p"), device = device };
            p.name = string.IsNullOrEmpty(name) ? "Player " + (players.Count(x => !x.bot) + 1) : name;
            players.Add(p);
            return p;
        }
        static Player Linked(string key, string id) => players.Find(x => x.ext.TryGetValue(key, out var v) && v == id);

        static Dictionary<string, object> SignIn(Player p, bool isNew)
        {
            me = p;
            var token = Id("t");
            GS.SignedIn(p.id);
            return D("authToken", token, "displayName", p.name, "newPlayer", isNew, "userId", p.id);
        }

        static void Push(Player p, string type, Dictionary<string, object> m, string summary)
        {
            m["@class"] = "." + type;
            m["messageId"] = Id("m");
            m["summary"] = summary;
            p.inbox.Add(m);
            if (p == me) GS.Push(m);
        }

        internal static Dictionary<string, object> Handle(string cls, Dictionary<string, object> q, float now)
        {
            switch (cls)
            {
                case "DeviceAuthenticationRequest":
                    var dev = players.Find(x => x.device == GS.DeviceId);
                    return SignIn(dev ?? Add(null, GS.DeviceId), dev == null);
                case "AuthenticationRequest":
                    var known = players.Find(x => x.user != null && x.user == Str(q, "userName"));
                    return known == null || known.pass != Str(q, "password") ? Error("DETAILS", "UNRECOGNISED") : SignIn(known, false);
                case "RegistrationRequest":
                    var user = Str(q, "userName");
                    if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(Str(q, "password"))) return Error("USERNAME", "REQUIRED");
                    if (players.Exists(x => x.user == user)) return Error("USERNAME", "TAKEN");
                    bool fresh = me == null || me.user != null;
                    var r = fresh ? Add(Str(q, "displayName")) : me;
                    r.user = user; r.pass = Str(q, "password");
                    if (!string.IsNullOrEmpty(Str(q, "displayName"))) r.name = Str(q, "displayName");
                    return SignIn(r, fresh);
                case "FacebookConnectRequest": return Connect("FB", q);
                case "GameCenterConnectRequest": return Connect("GC", q);
                case "GooglePlayConnectRequest": return Connect("GY", q);
                case "KongregateConnectRequest": return Connect("KO", q);
                case "AmazonConnectRequest": return Connect("AM", q);
            }
            if (me == null) return Error("authentication", "NOTAUTHORIZED");
            switch (cls)
            {
                case "AccountDetailsRequest":
                    return D("displayName", me.name, "userId", me.id, "externalIds", me.ext, "virtualGoods", me.goods,
                        "achievements", me.progress.Where(a => a.Value >= 100).Select(a => a.Key).ToList());
                case "LogEventRequest": return Event(Str(q, "eventKey") ?? "", (Dictionary<string, object>)q["attributes"]);
                case "AroundMeLeaderboardRequest":
                    var b = Board(Str(q, "leaderboardShortCode"));
                    // The request's entryCount is ignored in this stub. It answers up to five
                    // entries above and five below the player, or the top five when the player has
                    // no score, unlike GameSparks, which sizes this window by entryCount.
                    int n = 5, i = b.FindIndex(s => s.p == me);
                    return Entries(b, i < 0 ? b.Take(n) : b.Skip(Math.Max(0, i - n)).Take(i - Math.Max(0, i - n) + n + 1));
                case "SocialLeaderboardDataRequest":
                    var sb = Board(Str(q, "leaderboardShortCode"));
                    // In this stub every entry of the player and their friends comes back at once,
                    // with no entryCount or offset paging, unlike GameSparks, which pages by them.
                    return Entries(sb, sb.Where(s => s.p == me || me.friends.Contains(s.p)));
                case "ListMessageRequest": return D("messageList", me.inbox);
                case "DismissMessageRequest":
                    return me.inbox.RemoveAll(m => Equals(m["messageId"], Str(q, "messageId"))) > 0 ? D() : Error("messageId", "NOT_FOUND");
                case "ListChallengeRequest":
                    return D("challengeInstances", challenges.Values.Where(c => (c.to == me || c.from == me) && (c.state == "ISSUED" || c.state == "RUNNING")).Select(ChallengeData).ToList());
                case "AcceptChallengeRequest":
                case "DeclineChallengeRequest":
                    if (!challenges.TryGetValue(Str(q, "challengeInstanceId") ?? "", out var ch) || ch.to != me || ch.state != "ISSUED")
                        return Error("challengeInstanceId", "INVALID");
                    if (cls == "DeclineChallengeRequest") ch.state = "DECLINED";
                    else if (ch.code == "FriendInvite")
                    {
                        ch.state = "COMPLETE";
                        me.friends.Add(ch.from); ch.from.friends.Add(me);
                        Push(ch.from, "ScriptMessage", D("extCode", "FriendInviteAccepted", "data", D("id", me.id, "displayName", me.name)), me.name);
                    }
                    else
                    {
                        ch.state = "RUNNING";
                        foreach (var p in new[] { ch.from, ch.to }) Push(p, "ChallengeStartedMessage", ChallengeData(ch), ch.code);
                    }
                    return D("challengeInstanceId", ch.id);
                case "ListGameFriendsRequest": return D("friends", me.friends.Select(Friend).ToList());
                case "MatchmakingRequest": return Matchmaking(q, now);
                case "GooglePlayBuyGoodsRequest":
                    // In this stub the signature only has to be non-empty and is never checked
                    // against the signed data, unlike GameSparks, which verifies a Google Play
                    // purchase signature with the game's configured public key before it grants
                    // anything.
                    if (string.IsNullOrEmpty(Str(q, "signature"))) return Error("verificationError", "1");
                    Dictionary<string, object> sd;
                    try { sd = GS.Parse(Str(q, "signedData") ?? "") as Dictionary<string, object>; }
                    catch (Exception) { sd = null; }
                    if (sd == null || !catalogue.TryGetValue(Str(sd, "productId") ?? "", out var product)) return Error("verificationError", "2");
                    var order = (q.TryGetValue("uniqueTransactionByPlayer", out var u) && u is true ? me.id + "/" : "") + (Str(sd, "orderId") ?? Str(sd, "purchaseToken"));
                    if (!orders.Add(order)) return Error("verificationError", "4");
                    me.goods[product] = me.goods.GetValueOrDefault(product) + 1;
                    return D("boughtItems", new[] { D("shortCode", product, "quantity", 1) });
            }
            return Error("@class", "UNKNOWN");
        }

        static Dictionary<string, object> Connect(string key, Dictionary<string, object> q)
        {
            var id = Str(q, "playerId") ?? Str(q, "accessToken");
            if (string.IsNullOrEmpty(id)) return Error("accessToken", "REQUIRED");
            var owner = Linked(key, id);
            if (owner != null && me != null && owner != me && !(q.TryGetValue("switchIfPossible", out var s) && s is true))
                return Error("accessToken", "ACCOUNT_ALREADY_LINKED");
            var p = owner ?? me ?? Add(null);
            p.ext[key] = id;
            return SignIn(p, owner == null && me == null);
        }

        static Dictionary<string, object> Event(string key, Dictionary<string, object> a)
        {
            Player f = a.ContainsKey("FBID") ? Linked("FB", Str(a, "FBID")) : null;
            switch (key)
            {
                case "PlayerPrefs_Sync":
                    foreach (var (rule, sign) in new[] { ("MAX", 1), ("MIN", -1), ("SET", 0) })
                        if (a.TryGetValue(rule, out var o) && o is Dictionary<string, object> values)
                            foreach (var kv in values)
                                if (sign == 0 || !me.prefs.TryGetValue(kv.Key, out var old) || Cmp(kv.Value, old) * sign > 0) me.prefs[kv.Key] = kv.Value;
                    return D("scriptData", D("prefs", me.prefs));
                case "Player_CheckReward":
                    var day = DateTime.UtcNow.ToString("yyyy-MM-dd");
                    int amount = me.rewardDay == day ? 0 : 100;
                    me.rewardDay = day;
                    return D("scriptData", D("currency", 1, "amount", amount));
                case "Achievement_Progress":
                    var ach = Str(a, "ACHIEVEMENT") ?? "";
                    me.progress[ach] = Math.Max(me.progress.GetValueOrDefault(ach), Num(a, "PROGRESS"));
                    return D("scriptData", D("progress", me.progress[ach]));
                case "Friends_Sync":
                    foreach (var id in (Str(a, "FBIDS") ?? "").Split(','))
                        if (Linked("FB", id) is Player p && p != me) { me.friends.Add(p); p.friends.Add(me); }
                    return D("scriptData", D("friends", me.friends.Count));
                case "Friends_Find":
                case "Friends_Invite":
                case "Friends_Remove":
                    if (f == null || f == me) return Error("FBID", "NOT_FOUND");
                    if (key == "Friends_Remove") { me.friends.Remove(f); f.friends.Remove(me); }
                    if (key == "Friends_Invite")
                    {
                        var c = new Challenge { id = Id("c"), code = "FriendInvite", state = "ISSUED", from = me, to = f };
                        challenges[c.id] = c;
                        Push(f, "ChallengeIssuedMessage", ChallengeData(c), me.name);
                    }
                    return D("scriptData", D("player", Friend(f)));
            }
            if (a.ContainsKey("SCORE"))
            {
                var parts = a.Keys.Where(k => k != "SCORE").Select(k => key + "." + k + "." + Str(a, k)).ToList();
                foreach (var code in parts.Count > 0 ? parts : new List<string> { key }) Post(code, key, Num(a, "SCORE"));
                return D("scriptData", D());
            }
            me.events[key] = me.events.GetValueOrDefault(key) + 1;
            return D("scriptData", D("count", me.events[key]));
        }

        static List<Score> Board(string code) => boards.TryGetValue(code ?? "", out var b) ? b : boards[code ?? ""] = new List<Score>();

        static void Post(string code, string name, double value)
        {
            var b = Board(code);
            var mine = b.Find(s => s.p == me);
            if (mine != null && mine.value >= value) return;
            double? old = mine?.value;
            if (mine == null) b.Add(mine = new Score { p = me });
            mine.value = value; mine.when = ++seq;
            b.Sort((x, y) => x.value != y.value ? y.value.CompareTo(x.value) : x.when.CompareTo(y.when));
            int rank = b.IndexOf(mine) + 1;
            Push(me, "NewHighScoreMessage", D("leaderboardShortCode", code, "leaderboardName", name, "youUserID", me.id,
                "youUserName", me.name, "youValue", value, "youRank", rank), name + " " + value);
            foreach (var s in b.Where(s => s.p != me && s.value < value && (old == null || s.value >= old)).ToList())
                Push(s.p, me.friends.Contains(s.p) ? "SocialRankChangedMessage" : "GlobalRankChangedMessage",
                    D("leaderboardShortCode", code, "leaderboardName", name, "youUserID", s.p.id, "youUserName", s.p.name, "youValue", s.value,
                      "youRank", b.IndexOf(s) + 1, "themUserID", me.id, "themUserName", me.name, "themValue", value, "themRank", rank), me.name);
        }

        static Dictionary<string, object> Entries(List<Score> b, IEnumerable<Score> list) =>
            D("data", list.Select(s => D("rank", b.IndexOf(s) + 1, "userId", s.p.id, "userName", s.p.name, "SCORE", s.value)).ToList());

        static Dictionary<string, object> ChallengeData(Challenge c) => D("challengeId", c.id, "challengeShortCode", c.code, "state", c.state,
            "challengerId", c.from.id, "challengerName", c.from.name, "challengedId", c.to.id, "challengedName", c.to.name);
        static Dictionary<string, object> Friend(Player p) => D("id", p.id, "displayName", p.name, "externalIds", p.ext);

        // Matchmaking

        static int Need(string code)
        {
            int i = code.Length;
            while (i > 0 && char.IsDigit(code[i - 1])) i--;
            return i < code.Length ? int.Parse(code.Substring(i)) : 0;
        }

        static Dictionary<string, object> Matchmaking(Dictionary<string, object> q, float now)
        {
            queue.RemoveAll(w => w.p == me);
            if (Str(q, "action") == "cancel") return D();
            var code = Str(q, "matchShortCode");
            if (string.IsNullOrEmpty(code)) return Error("matchShortCode", "REQUIRED");
            queue.Add(new Wait { p = me, code = code, since = now });
            var group = queue.Where(w => w.code == code).ToList();
            if (group.Count >= Math.Max(2, Need(code))) Found(group.Take(Math.Max(2, Need(code))).Select(w => w.p).ToList(), code);
            else if (group.Count > 1)
                foreach (var w in group) Push(w.p, "MatchUpdatedMessage", D("matchShortCode", code, "addedPlayers", new[] { me.id },
                    "participants", group.Select(x => D("id", x.p.id, "displayName", x.p.name)).ToList()), code);
            return D();
        }

        internal static void Tick(float now)
        {
            foreach (var w in queue.ToList())
            {
                if (!queue.Contains(w)) continue;
                if (Need(w.code) > 0 && now - w.since >= 5)
                {
                    var list = queue.Where(x => x.code == w.code).Select(x => x.p).Take(Need(w.code)).ToList();
                    while (list.Count < Need(w.code)) { var bot = Add("Bot " + (players.Count(x => x.bot) + 1)); bot.bot = true; list.Add(bot); }
                    Found(list, w.code);
                }
                else if (Need(w.code) == 0 && now - w.since >= 10)
                {
                    queue.Remove(w);
                    Push(w.p, "MatchNotFoundMessage", D("matchShortCode", w.code), w.code);
                }
            }
        }

        static void Found(List<Player> list, string code)
        {
            queue.RemoveAll(w => list.Contains(w.p));
            var room = new GameSparksRTUnity.Room { port = 7000 + GameSparksRTUnity.rooms.Count };
            var matchId = Id("match");
            for (int i = 0; i < list.Count; i++)
                room.peers.Add(new GameSparksRTUnity.Peer { peerId = i + 1, playerId = list[i].id, bot = list[i].bot, token = matchId + "/" + (i + 1) });
            GameSparksRTUnity.rooms[room.port] = room;
            var participants = room.peers.Select(x => D("id", x.playerId, "displayName", players.Find(p => p.id == x.playerId).name, "peerId", x.peerId)).ToList();
            foreach (var peer in room.peers.Where(x => !x.bot))
                Push(players.Find(p => p.id == peer.playerId), "MatchFoundMessage", D("matchId", matchId, "matchShortCode", code, "host", "127.0.0.1",
                    "port", room.port, "accessToken", peer.token, "participants", participants), code);
        }
    }
}
