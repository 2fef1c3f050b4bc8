// Stand-in for the SNMP library (see Data.cs): the messages the engine raises and its UDP listener.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lextm.SharpSnmpLib.Messaging
{
    public sealed class Pdu
    {
        public IList<Variable> Variables { get; internal set; }
    }

    public sealed class Scope
    {
        public Pdu Pdu { get; internal set; }
    }

    public sealed class TrapV1Message
    {
        internal TrapV1Message(OctetString community, BerReader pdu)
        {
            Community = community;
            Enterprise = pdu.ReadOid();
            AgentAddress = pdu.ReadData();
            Generic = pdu.ReadInteger();
            Specific = pdu.ReadInteger();
            TimeStamp = pdu.ReadInteger();
            Variables = pdu.ReadVariables();
        }

        public OctetString Community { get; private set; }
        public ObjectIdentifier Enterprise { get; private set; }
        public ISnmpData AgentAddress { get; private set; }
        public long Generic { get; private set; }
        public long Specific { get; private set; }
        public long TimeStamp { get; private set; }
        public IList<Variable> Variables { get; private set; }

        public override string ToString()
        {
            return "SNMPv1 trap: community " + Community + ", enterprise " + Enterprise + ", agent " + AgentAddress +
                   ", generic " + Generic + ", specific " + Specific + ", time stamp " + TimeStamp +
                   ", variables: " + string.Join("; ", Variables);
        }
    }

    /// <summary>
    /// A v2c trap or inform: the first two bindings are sysUpTime.0 and snmpTrapOID.0, whose value
    /// is the Enterprise; the Scope's Pdu holds the bindings after them.
    /// </summary>
    public abstract class NotificationMessage
    {
        internal NotificationMessage(OctetString community, BerReader pdu)
        {
            Community = community;
            RequestId = pdu.ReadInteger();
            pdu.ReadInteger();
            pdu.ReadInteger();
            IList<Variable> variables = pdu.ReadVariables();
            TimeStamp = variables[0].Data;
            Enterprise = (ObjectIdentifier)variables[1].Data;
            Scope = new Scope { Pdu = new Pdu { Variables = variables.Skip(2).ToList() } };
        }

        public OctetString Community { get; private set; }
        public long RequestId { get; private set; }
        public ISnmpData TimeStamp { get; private set; }
        public ObjectIdentifier Enterprise { get; private set; }
        public Scope Scope { get; private set; }

        public override string ToString()
        {
            return GetType().Name + ": community " + Community + ", request " + RequestId + ", time stamp " + TimeStamp +
                   ", enterprise " + Enterprise + ", variables: " + string.Join("; ", Scope.Pdu.Variables);
        }
    }

    public sealed class TrapV2Message : NotificationMessage
    {
        internal TrapV2Message(OctetString community, BerReader pdu) : base(community, pdu)
        {
        }
    }

    public sealed class InformRequestMessage : NotificationMessage
    {
        internal InformRequestMessage(OctetString community, BerReader pdu) : base(community, pdu)
        {
        }
    }

    /// <summary>Receives datagrams on each endpoint bound to it, one thread a socket.</summary>
    public sealed class Listener
    {
        private readonly List<IPEndPoint> bindings = new List<IPEndPoint>();
        private readonly List<UdpClient> clients = new List<UdpClient>();

        public void AddBinding(IPEndPoint endpoint)
        {
            bindings.Add(endpoint);
        }

        /// <summary>
        /// Internal and driven by the engine's callback, unlike the library's Listener, whose Start
        /// is public, takes no argument and raises a MessageReceived event.
        /// </summary>
        internal void Start(Action<byte[], IPEndPoint, UdpClient> received)
        {
            foreach (IPEndPoint binding in bindings)
            {
                UdpClient client = new UdpClient(binding);
                clients.Add(client);
                new Thread(() => Receive(client, received)) { IsBackground = true }.Start();
            }
        }

        internal void Stop()
        {
            foreach (UdpClient client in clients)
                client.Close();
            clients.Clear();
        }

        private static void Receive(UdpClient client, Action<byte[], IPEndPoint, UdpClient> received)
        {
            while (true)
            {
                IPEndPoint sender = null;
                byte[] bytes;
                try
                {
                    bytes = client.Receive(ref sender);
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                // A handler that throws is dropped here as well, where the library's Listener
                // reports errors through its ExceptionRaised event.
                try
                {
                    received(bytes, sender, client);
                }
                catch (Exception)
                {
                    // A message that does not decode is dropped.
                }
            }
        }
    }
}
