// Stand-in for the SNMP library (see Data.cs): the engine and the handlers it dispatches to.
using System;
using System.Net;
using System.Net.Sockets;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Security;

namespace Lextm.SharpSnmpLib.Pipeline
{
    public abstract class MessageHandler<TArgs> where TArgs : EventArgs
    {
        public event EventHandler<TArgs> MessageReceived;

        internal void Handle(TArgs args)
        {
            EventHandler<TArgs> handler = MessageReceived;
            if (handler != null)
                handler(this, args);
        }
    }

    public sealed class TrapV1MessageHandler : MessageHandler<TrapV1MessageReceivedEventArgs>
    {
    }

    public sealed class TrapV2MessageHandler : MessageHandler<TrapV2MessageReceivedEventArgs>
    {
    }

    public sealed class InformRequestMessageHandler : MessageHandler<InformRequestMessageReceivedEventArgs>
    {
    }

    public sealed class TrapV1MessageReceivedEventArgs : EventArgs
    {
        internal TrapV1MessageReceivedEventArgs(IPEndPoint sender, TrapV1Message message)
        {
            Sender = sender;
            TrapV1Message = message;
        }

        public IPEndPoint Sender { get; private set; }
        public TrapV1Message TrapV1Message { get; private set; }
    }

    public sealed class TrapV2MessageReceivedEventArgs : EventArgs
    {
        internal TrapV2MessageReceivedEventArgs(IPEndPoint sender, TrapV2Message message)
        {
            Sender = sender;
            TrapV2Message = message;
        }

        public IPEndPoint Sender { get; private set; }
        public TrapV2Message TrapV2Message { get; private set; }
    }

    public sealed class InformRequestMessageReceivedEventArgs : EventArgs
    {
        internal InformRequestMessageReceivedEventArgs(IPEndPoint sender, InformRequestMessage message)
        {
            Sender = sender;
            InformRequestMessage = message;
        }

        public IPEndPoint Sender { get; private set; }
        public InformRequestMessage InformRequestMessage { get; private set; }
    }

    /// <summary>
    /// Accepts v1 and v2c messages whose community is the get community and raises the handler of
    /// their kind; an inform is answered with a response. SNMPv3 messages are not decoded.
    /// </summary>
    public sealed class SnmpEngine
    {
        private const byte TrapV1Pdu = 0xA4, InformPdu = 0xA6, TrapV2Pdu = 0xA7, ResponsePdu = 0xA2;
        private readonly TrapV1MessageHandler trapV1Handler;
        private readonly TrapV2MessageHandler trapV2Handler;
        private readonly InformRequestMessageHandler informHandler;

        public SnmpEngine(UserRegistry users, OctetString getCommunity, OctetString setCommunity, OctetString engineId,
            TrapV1MessageHandler trapV1Handler, TrapV2MessageHandler trapV2Handler, InformRequestMessageHandler informHandler)
        {
            Users = users;
            GetCommunity = getCommunity;
            SetCommunity = setCommunity;
            EngineId = engineId;
            this.trapV1Handler = trapV1Handler;
            this.trapV2Handler = trapV2Handler;
            this.informHandler = informHandler;
            Listener = new Listener();
        }

        public Listener Listener { get; private set; }
        public UserRegistry Users { get; private set; }
        public OctetString GetCommunity { get; private set; }
        public OctetString SetCommunity { get; private set; }
        public OctetString EngineId { get; private set; }

        public void Start()
        {
            Listener.Start(Receive);
        }

        public void Stop()
        {
            Listener.Stop();
        }

        private void Receive(byte[] bytes, IPEndPoint sender, UdpClient client)
        {
            BerReader message = new BerReader(bytes, 0, bytes.Length).Enter(0x30);
            long version = message.ReadInteger();
            if (version > 1)
                return;
            OctetString community = (OctetString)message.ReadData();
            if (!community.Equals(GetCommunity))
                return;
            int tagAt = message.Position, start, length;
            byte tag = message.Next(out start, out length);
            BerReader pdu = new BerReader(bytes, start, start + length);
            if (tag == TrapV1Pdu && version == 0)
                trapV1Handler.Handle(new TrapV1MessageReceivedEventArgs(sender, new TrapV1Message(community, pdu)));
            else if (tag == TrapV2Pdu && version == 1)
                trapV2Handler.Handle(new TrapV2MessageReceivedEventArgs(sender, new TrapV2Message(community, pdu)));
            else if (tag == InformPdu && version == 1)
            {
                InformRequestMessage inform = new InformRequestMessage(community, pdu);
                byte[] response = (byte[])bytes.Clone();
                response[tagAt] = ResponsePdu;
                client.Send(response, response.Length, sender);
                informHandler.Handle(new InformRequestMessageReceivedEventArgs(sender, inform));
            }
        }
    }
}
