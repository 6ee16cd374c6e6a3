using GameSparks.RT;
using LorvoTix.Shadow;
using MiroLor;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The battle's orders over the real-time session of a multiplayer battle: the human side's
    /// attacks go out to the other players, and theirs come in as attacks of the sender's side (a
    /// player's side is its peer number). In a multiplayer battle the human side is this player's
    /// and no peer's side is played by the AI. Outside a multiplayer battle it does nothing.
    /// </summary>
    public class Command_Network : Command<Command_Network>
    {
        const int opCodeAttack = 1;

        protected override void OnInstance()
        {
            base.OnInstance();
            IService_GameSparks.instance.onRecievedPacket += Execute;
            Model_LevelHost.instance.levelLoaded.Listener += OnLevelLoaded;
        }

        void OnLevelLoaded()
        {
            var service = IService_GameSparks.instance;
            if (!service.isMultiplayerBattle) return;
            var level = Model_LevelHost.instance;
            level.humanID = service.GetCurrentPlayer().peerId;
            foreach (var player in service.SessionInfo.players) level.players[player.peerId].AI = false;
        }

        public void Execute(LevelVO_Building from, LevelVO_Building to)
        {
            var service = IService_GameSparks.instance;
            if (!service.isMultiplayerBattle || !service.RTSession) return;
            service.RTSession.SendData(opCodeAttack, GameSparksRT.DeliveryIntent.RELIABLE, new RTData().SetInt(1, from.nodeID).SetInt(2, to.nodeID));
        }

        void Execute(RTPacket packet)
        {
            if (packet.OpCode != opCodeAttack || !IService_GameSparks.instance.isMultiplayerBattle) return;
            var level = Model_LevelHost.instance;
            LevelVO_Building from = level.listOfBuildings.Find(b => b.nodeID == packet.Data.GetInt(1));
            LevelVO_Building to = level.listOfBuildings.Find(b => b.nodeID == packet.Data.GetInt(2));
            if (from != null && from.playerID == packet.Sender) level.Attack(from, to);
        }
    }
}
