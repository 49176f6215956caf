/*
 * Connects the two puzzle server messages to PuzzleData: a full sync replaces the cached puzzle
 * data and a fill success marks one piece. CreateLogic only builds the object; the handlers are
 * added when RegistNetMessage runs.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Puzzle;

namespace LoveDance.Client.Logic.Puzzle
{
    public class PuzzleLogic : BaseLogic
    {
        public PuzzleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        { }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsg_S2C_SyncPuzzleData.Type, OnGetPuzzleData);
            NetObserver.AddNetMsgProcessor(GameMsg_S2C_FillPuzzleSuc.Type, OnFillPuzzleSuc);
        }

        public static PuzzleLogic CreateLogic(NetMsgObserver netObserver)
        {
            PuzzleLogic logic = new PuzzleLogic(netObserver);

            return logic;
        }

        private void OnGetPuzzleData(GameMsgBase msg)
        {
            // The processor is registered under this message's type, so the incoming message is
            // cast directly to it.
            GameMsg_S2C_SyncPuzzleData data = (GameMsg_S2C_SyncPuzzleData)msg;

            PuzzleData.SerializePuzzleData(data);
        }

        private void OnFillPuzzleSuc(GameMsgBase msg)
        {
            GameMsg_S2C_FillPuzzleSuc data = (GameMsg_S2C_FillPuzzleSuc)msg;

            PuzzleData.FillPuzzle(data.m_PuzzleID, data.m_PieceIndex, data.m_CompleteTime);
        }
    }
}
