// Stand-in for the J# class library: java.net.Socket over System.Net.Sockets.TcpClient.
namespace java.net
{
    public class Socket
    {
        private readonly System.Net.Sockets.TcpClient _client;
        /// <summary>
        /// Failures throw SocketException here, where Java throws IOException.
        /// </summary>
        public Socket(string host, int port) { _client = new System.Net.Sockets.TcpClient(host, port); }
        public java.io.InputStream getInputStream() => java.io.InputStream.FromStream(_client.GetStream());
        public java.io.OutputStream getOutputStream() => java.io.OutputStream.FromStream(_client.GetStream());
        public void close() => _client.Close();
    }
}
