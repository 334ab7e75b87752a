using System.Net.Sockets;

namespace PPLib.Net
{
    /// <summary>
    /// The TCP client of the port 30003 feed; the form only disconnects it.
    /// </summary>
    public class EventDrivenTCPClient
    {
        private TcpClient client;

        public void Disconnect()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }
    }
}
