// Stand-in for the GameSparks realtime SDK (GameSparks.RT and the global GameSparksRTUnity
// component). A session joins the room that matchmaking made (Server.cs) by host, port and token.
// Everything a peer sends arrives at the other peers on their next frame; bots send each packet
// they get back to its sender.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.RT;
using UnityEngine;

namespace GameSparks.RT
{
    public static class GameSparksRT
    {
        /// <summary>
        /// Only RELIABLE exists in this stub, whereas the real SDK also offers unreliable intents;
        /// SendData ignores the intent and queues every packet.
        /// </summary>
        public enum DeliveryIntent { RELIABLE }
    }

    public class RTData
    {
        /// <summary>
        /// This stub holds only ints by index, while the real RTData also carries other value types
        /// such as longs, floats and strings.
        /// </summary>
        readonly Dictionary<uint, int> values = new Dictionary<uint, int>();
        public RTData SetInt(uint index, int value) { values[index] = value; return this; }
        public int? GetInt(uint index) => values.TryGetValue(index, out var v) ? v : (int?)null;
    }

    public class RTPacket
    {
        internal RTPacket(int opCode, int sender, RTData data) { OpCode = opCode; Sender = sender; Data = data; }
        public int OpCode { get; }
        public int Sender { get; }
        public RTData Data { get; }
    }
}

public class GameSparksRTUnity : MonoBehaviour
{
    internal class Peer { public int peerId; public string playerId, token; public bool bot; public GameSparksRTUnity client; }
    internal class Room { public int port; public readonly List<Peer> peers = new List<Peer>(); }
    internal static readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();

    readonly Queue<Action> inbox = new Queue<Action>();
    string host, token;
    int port;
    Action<int> onPlayerConnect, onPlayerDisconnect;
    Action<bool> onReady;
    Action<RTPacket> onPacket;
    Room room;
    Peer self;

    public bool Ready { get; private set; }
    static bool Active(Peer p) => p.bot || p.client;

    public void Configure(string host, int port, string accessToken, Action<int> onPlayerConnect, Action<int> onPlayerDisconnect, Action<bool> onReady, Action<RTPacket> onPacket)
    {
        this.host = host; this.port = port; token = accessToken;
        this.onPlayerConnect = onPlayerConnect; this.onPlayerDisconnect = onPlayerDisconnect;
        this.onReady = onReady; this.onPacket = onPacket;
    }

    /// <summary>Joins on the next frame: onReady(true), then onPlayerConnect for each peer already there.</summary>
    public void Connect()
    {
        Disconnect();
        if (host == "127.0.0.1" && rooms.TryGetValue(port, out room) && Application.internetReachability != NetworkReachability.NotReachable)
            self = room.peers.Find(p => !p.bot && p.token == token && !p.client);
        if (self == null) { room = null; inbox.Enqueue(() => onReady?.Invoke(false)); return; }
        self.client = this;
        inbox.Enqueue(() =>
        {
            Ready = true;
            onReady?.Invoke(true);
            foreach (var p in room.peers.Where(p => p != self && Active(p))) onPlayerConnect?.Invoke(p.peerId);
        });
        foreach (var p in room.peers.Where(p => p != self && p.client)) p.client.inbox.Enqueue(() => p.client.onPlayerConnect?.Invoke(self.peerId));
    }

    public void Disconnect()
    {
        if (self == null) return;
        var left = self;
        left.client = null;
        foreach (var p in room.peers.Where(p => p.client)) p.client.inbox.Enqueue(() => p.client.onPlayerDisconnect?.Invoke(left.peerId));
        self = null; room = null; Ready = false;
    }

    /// <summary>Sends to the given peers (all others when none are given); answers -1 when not ready.</summary>
    public int SendData(int opCode, GameSparksRT.DeliveryIntent intent, RTData data, params int[] targetPlayers)
    {
        if (!Ready || self == null) return -1;
        var from = self;
        foreach (var p in room.peers.Where(p => p != from && (targetPlayers.Length == 0 || targetPlayers.Contains(p.peerId))))
        {
            if (p.bot) inbox.Enqueue(() => onPacket?.Invoke(new RTPacket(opCode, p.peerId, data)));
            else if (p.client) p.client.inbox.Enqueue(() => p.client.onPacket?.Invoke(new RTPacket(opCode, from.peerId, data)));
        }
        return 0;
    }

    void Update()
    {
        for (int n = inbox.Count; n > 0; n--) inbox.Dequeue()();
    }

    void OnDestroy() => Disconnect();
}
