/*
 * Keeps one TCP connection to the game server, frames outgoing messages and decodes incoming ones
 * on a background thread. ConnectServer closes any earlier connection, connects asynchronously,
 * and on success starts Receive on its own thread with that client and stream. Receive puts
 * decoded frames into the received queue, and the main thread drains it through TryGetMessage. One
 * lock on the queue guards the queue, the lost flag and the client swap in CloseNet. Each
 * receiving thread checks that its client is still the current one, so a closed connection neither
 * adds messages nor reports a loss.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Util;

namespace GameClientNet
{
    /// <summary>
    /// The connection to the game server. Messages received on the socket's thread wait in a
    /// queue until the game takes them on the main thread.
    /// </summary>
    public class NetManager
    {
        private static NetManager instance;

        private TcpClient client;
        private NetworkStream stream;
        private bool connecting;
        private bool lost;
        /// <summary>
        /// Shared with the receiving threads; every access locks this queue, and the same lock also
        /// covers lost and the clearing of client.
        /// </summary>
        private Queue<KeyValuePair<ushort, ByteBuffer>> received = new Queue<KeyValuePair<ushort, ByteBuffer>>();

        public static NetManager GetInstance()
        {
            if (instance == null)
            {
                instance = new NetManager();
            }
            return instance;
        }

        public bool Connected
        {
            get { return stream != null && client != null && client.Connected; }
        }

        public bool IsConnecting()
        {
            return connecting;
        }

        public void ConnectServer(string ip, ushort port, int type)
        {
            CloseNet();
            // Stays true until the connect callback runs, whether the connect succeeded or failed.
            connecting = true;
            TcpClient tcp = new TcpClient();
            // Stored before connecting so CloseNet can close a connection still in progress, and
            // so the receiving thread can tell whether it is current.
            client = tcp;
            tcp.BeginConnect(ip, port, result =>
            {
                try
                {
                    tcp.EndConnect(result);
                    NetworkStream opened = tcp.GetStream();
                    stream = opened;
                    // The thread gets this client and stream as arguments rather than reading the
                    // fields, which CloseNet may clear at any time; as a background thread it does
                    // not keep the process alive.
                    new Thread(() => Receive(tcp, opened)) { IsBackground = true }.Start();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log("Connect failed: " + e.Message);
                }
                connecting = false;
            }, null);
        }

        public void CloseNet()
        {
            TcpClient closing = client;
            lock (received)
            {
                // Once client no longer equals the old TcpClient, that connection's receiving
                // thread stops queuing messages and will not set lost.
                client = null;
                stream = null;
                lost = false;
                received.Clear();
            }
            if (closing != null)
            {
                // Closed outside the lock; closing makes the pending read in Receive fail, which
                // ends its loop.
                closing.Close();
            }
        }

        /// <summary>
        /// Frame: UInt16 length of the rest, UInt16 message id, body.
        /// </summary>
        public void Send(ushort msgId, byte[] body)
        {
            if (!Connected)
            {
                return;
            }
            // Example: a 5-byte body gives a 9-byte frame whose length field is 7, counting the id
            // and the body.
            byte[] frame = new byte[4 + body.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 2), (ushort)(2 + body.Length));
            BitConverter.TryWriteBytes(new Span<byte>(frame, 2, 2), msgId);
            body.CopyTo(frame, 4);
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (IOException e)
            {
                UnityEngine.Debug.Log("Send failed: " + e.Message);
            }
        }

        /// <summary>
        /// Returns the oldest queued message, or false with id 0 and a null buffer when the queue
        /// is empty.
        /// </summary>
        public bool TryGetMessage(out ushort msgId, out ByteBuffer buffer)
        {
            lock (received)
            {
                if (received.Count > 0)
                {
                    KeyValuePair<ushort, ByteBuffer> message = received.Dequeue();
                    msgId = message.Key;
                    buffer = message.Value;
                    return true;
                }
            }
            msgId = 0;
            buffer = null;
            return false;
        }

        /// <summary>
        /// True once after the server side dropped the connection that the game had not closed itself.
        /// </summary>
        public bool TakeLost()
        {
            lock (received)
            {
                bool was = lost;
                lost = false;
                return was;
            }
        }

        private void Receive(TcpClient tcp, NetworkStream from)
        {
            try
            {
                BinaryReader reader = new BinaryReader(from);
                while (true)
                {
                    // A length below 2 gives a negative count, which ReadBytes rejects with an
                    // exception that ends the loop.
                    ushort length = reader.ReadUInt16();
                    ushort msgId = reader.ReadUInt16();
                    byte[] body = reader.ReadBytes(length - 2);
                    lock (received)
                    {
                        if (client == tcp)
                        {
                            received.Enqueue(new KeyValuePair<ushort, ByteBuffer>(msgId, new ByteBuffer(body)));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any read failure, including the end of the stream, ends this connection.
                tcp.Close();
                lock (received)
                {
                    // Only a drop of the current connection is reported, and TakeLost clears the
                    // flag after one read.
                    lost |= client == tcp;
                }
            }
        }
    }
}
