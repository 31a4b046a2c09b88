// Stand-in for the J# class library: java.net.InetAddress and UnknownHostException over System.Net.Dns.
namespace java.net
{
    public class InetAddress
    {
        private readonly string _host;
        private readonly System.Net.IPAddress _address;
        private InetAddress(string host, System.Net.IPAddress address) { _host = host; _address = address; }

        public static InetAddress getLocalHost()
        {
            string host = System.Net.Dns.GetHostName();
            try
            {
                // Only an IPv4 address is chosen, and loopback is returned when none is found,
                // while Java can return an IPv6 address.
                foreach (var a in System.Net.Dns.GetHostAddresses(host))
                    if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return new InetAddress(host, a);
                return new InetAddress(host, System.Net.IPAddress.Loopback);
            }
            catch (System.Net.Sockets.SocketException e) { throw new UnknownHostException(host + ": " + e.Message); }
        }

        public override string ToString() => _host + "/" + _address;
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException(string message) : base(message) { }
    }
}
