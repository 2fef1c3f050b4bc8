/*
 * Holds a UdpClient and an IPEndPoint together as one object.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SolmeRio 
{
    public class UdpState 
    {
        public UdpClient u;
        public IPEndPoint e;
    }
}
