using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SolmeRio
{
    /// <summary>
    /// Per-read state for an asynchronous stream receive, holding up to BUFFER_SIZE bytes per read.
    /// </summary>
    public class StateObject
    {
        // Size of receive buffer.
        public const int BUFFER_SIZE = 4096;

        // Receive buffer.
        public byte[] buffer = new byte[BUFFER_SIZE];
        // Received data string.
        public StringBuilder sb = new StringBuilder();
        public Stream workStream = null;
    }
}
