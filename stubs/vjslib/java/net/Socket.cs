// Stand-in for the J# class library: java.net.Socket over System.Net.Sockets.TcpClient.
namespace java.net
{
    public class Socket
    {
        private readonly System.Net.Sockets.TcpClient _client;
        public Socket(string host, int port) { _client = new System.Net.Sockets.TcpClient(host, port); }
        public void close() => _client.Close();
    }
}
