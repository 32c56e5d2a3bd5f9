using Util;

namespace GameClientNet
{
    /// <summary>
    /// Sends requests to the game server; while stopped, nothing is sent.
    /// </summary>
    public class NetMsg
    {
        private static bool stop;

        public static void SetStop(bool isStop)
        {
            stop = isStop;
        }

        public static void SendMsg(ushort msgId, ByteBuffer buffer)
        {
            if (stop)
            {
                return;
            }
            NetManager.GetInstance().Send(msgId, buffer == null ? new byte[0] : buffer.ToArray());
        }
    }
}
