// Shared by the stand-in servers in stubs/: a TCP listener on 127.0.0.1 that serves each
// connection on a thread of its own.
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIns
{
    public abstract class LoopbackServer
    {
        readonly TcpListener listener;

        protected LoopbackServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        public virtual void Stop()
        {
            listener.Stop();
        }

        protected abstract void Serve(TcpClient client);
    }
}
