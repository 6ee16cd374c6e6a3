using GameSparks.RT;
using LorvoTix.Shadow;
using MiroLor;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The battle's orders over the real-time session of a multiplayer battle: the human side's
    /// attacks go out to the other players, and theirs come in as attacks of the sender's side (a
    /// player's side is its peer number). Outside a multiplayer battle it does nothing.
    /// </summary>
    public class Command_Network : Command<Command_Network>
    {
        const int opCodeAttack = 1;

        protected override void OnInstance()
        {
            base.OnInstance();
            IService_GameSparks.instance.onRecievedPacket += Execute;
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
