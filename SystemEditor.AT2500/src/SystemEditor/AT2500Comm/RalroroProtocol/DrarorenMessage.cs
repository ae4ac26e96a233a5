using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SystemEditor.AT2500Comm.RalroroProtocol
{
    // The analyzer protocol's wire layer. Its layout is this project's own (README): every message
    // is an 8-byte header, little-endian u16 message type, u16 reserved, u32 DataLength, then
    // DataLength bytes of body. A general command's body starts with u16 sub-type and u16 status
    // (0 for success).

    /// <summary>
    /// A message of the analyzer protocol: its type, body length and body.
    /// </summary>
    public abstract class DrarorenMessage
    {
        public const int HeaderLength = 8;

        private MessageTypes _Type;
        private int _DataLength;

        protected DrarorenMessage(MessageTypes type)
        {
            _Type = type;
        }

        public MessageTypes Type
        {
            get { return _Type; }
        }

        public int DataLength
        {
            get { return _DataLength; }
            set { _DataLength = value; }
        }

        protected virtual void BeforeWrite()
        {
        }

        protected virtual void ReadBody(ProtocolReader r)
        {
        }

        protected virtual void WriteBody(ProtocolWriter w)
        {
        }

        public byte[] ToBytes()
        {
            BeforeWrite();
            MemoryStream stream = new MemoryStream();
            ProtocolWriter w = new ProtocolWriter(stream);
            w.Write((ushort)_Type);
            w.Write((ushort)0);
            w.Write((uint)_DataLength);
            WriteBody(w);
            if (stream.Length != HeaderLength + _DataLength)
                throw new ProtocolException();
            return stream.ToArray();
        }

        public void Read(byte[] body)
        {
            _DataLength = body.Length;
            ReadBody(new ProtocolReader(new MemoryStream(body)));
        }
    }

    /// <summary>
    /// A general command: its sub-type, and in answers the status (0 for success).
    /// </summary>
    public class GeneralCommand : DrarorenMessage
    {
        public GeneralMessageTypes SubType;
        public ushort Status;

        public GeneralCommand(GeneralMessageTypes subType)
            : base(MessageTypes.GeneralCommand)
        {
            SubType = subType;
            DataLength = 4;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            SubType = (GeneralMessageTypes)r.ReadUInt16();
            Status = r.ReadUInt16();
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            w.Write((ushort)SubType);
            w.Write(Status);
        }
    }

    public class AckMessage : DrarorenMessage
    {
        public AckMessage() : base(MessageTypes.Ack) { }
    }

    /// <summary>
    /// A refusal; its body is the error code.
    /// </summary>
    public class NackMessage : DrarorenMessage
    {
        public uint ErrorCode;

        public NackMessage() : base(MessageTypes.Nack) { }

        protected override void ReadBody(ProtocolReader r)
        {
            ErrorCode = DataLength >= 4 ? r.ReadUInt32() : 0;
        }
    }

    /// <summary>
    /// Opens a session: the protocol version the client speaks.
    /// </summary>
    public class LogonMessage : DrarorenMessage
    {
        public const byte Version = 1;
        public byte ProtocolVersion = Version;

        public LogonMessage() : base(MessageTypes.Logon)
        {
            DataLength = 4;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            ProtocolVersion = r.ReadByte();
            r.Skip(3);
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            w.Write(ProtocolVersion);
            w.WriteBytes(0, 3);
        }
    }

    public class LogoffMessage : DrarorenMessage
    {
        public LogoffMessage() : base(MessageTypes.Logoff) { }
    }

    /// <summary>
    /// A general command answered with a text (the firmware version, the hardware).
    /// </summary>
    public class TextResponse : GeneralCommand
    {
        public string Text = string.Empty;

        public TextResponse(GeneralMessageTypes subType) : base(subType) { }

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);
            Text = r.ReadBytesAsString(DataLength - 4);
        }
    }

    public class GetFirmwareVersionResponse : TextResponse
    {
        public GetFirmwareVersionResponse() : base(GeneralMessageTypes.FirmwareVersion) { }
    }

    public class GetHardwareInfoResponse : TextResponse
    {
        public GetHardwareInfoResponse() : base(GeneralMessageTypes.GetHardwareConfig) { }
    }

    /// <summary>
    /// Opens a transfer of one file: after the sub-type, IsUpload, protocol version, file length,
    /// suggested block size, 9 reserved bytes, the name's length and the name (18 + name bytes).
    /// </summary>
    public class InitFileTransferRequest : GeneralCommand
    {
        public string FileName;
        public byte FileNameLength;
        public byte IsUpload;
        public uint FileLength;

        public InitFileTransferRequest() : base(GeneralMessageTypes.InitFileTransfer) { }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);
            w.Write(IsUpload);
            w.Write(LogonMessage.Version);
            w.Write(FileLength);
            w.Write((ushort)0);
            w.WriteBytes(0, 9);
            w.Write(FileNameLength);
            w.WriteBytes(FileName, FileNameLength);
        }
    }

    /// <summary>
    /// Asks for a folder's entries (the sub-type GetNodeNames): the folder's name, NUL-ended.
    /// </summary>
    public class GetNodeNamesRequest : GeneralCommand
    {
        private string _Folder;

        public GetNodeNamesRequest(string folder) : base(GeneralMessageTypes.GetNodeNames)
        {
            _Folder = folder;
            DataLength = 4 + Encoding.ASCII.GetByteCount(folder) + 1;
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);
            w.WriteBytes(_Folder, DataLength - 4);
        }
    }

    /// <summary>
    /// A folder's entries: a u16 count, then per entry u8 attributes (1: folder), u32 size, u32
    /// modification time (seconds since 1970, UTC) and the NUL-ended name.
    /// </summary>
    public class GetNodeNamesResponse : GeneralCommand
    {
        public class Node
        {
            public bool IsFolder;
            public long Size;
            public DateTime Time;
            public string Name;
        }

        public List<Node> Nodes = new List<Node>();

        public GetNodeNamesResponse() : base(GeneralMessageTypes.GetNodeNames) { }

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);
            if (Status != 0)
                return;
            int count = r.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                Node node = new Node();
                node.IsFolder = r.ReadByte() == 1;
                node.Size = r.ReadUInt32();
                node.Time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(r.ReadUInt32()).ToLocalTime();
                node.Name = r.ReadString();
                Nodes.Add(node);
            }
        }
    }

    /// <summary>
    /// Asks the analyzer to restart (a RebootTypes value).
    /// </summary>
    public class RebootRequest : GeneralCommand
    {
        private byte _Type;

        public RebootRequest(RebootTypes type) : base(GeneralMessageTypes.RebootRequest)
        {
            _Type = (byte)type;
            DataLength = 5;
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);
            w.Write(_Type);
        }
    }

    public class ProtocolReader
    {
        private BinaryReader _Reader;

        public ProtocolReader(Stream stream)
        {
            _Reader = new BinaryReader(stream);
        }

        public byte ReadByte() { return _Reader.ReadByte(); }
        public ushort ReadUInt16() { return _Reader.ReadUInt16(); }
        public uint ReadUInt32() { return _Reader.ReadUInt32(); }

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = _Reader.ReadBytes(count);
            if (bytes.Length != count)
                throw new ProtocolException();
            return bytes;
        }

        public void Skip(int count)
        {
            ReadBytes(count);
        }

        /// <summary>
        /// A text of count bytes, up to its first NUL.
        /// </summary>
        public string ReadBytesAsString(int count)
        {
            string text = Encoding.ASCII.GetString(ReadBytes(count));
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>
        /// A NUL-ended text.
        /// </summary>
        public string ReadString()
        {
            List<byte> bytes = new List<byte>();
            for (byte b = ReadByte(); b != 0; b = ReadByte())
                bytes.Add(b);
            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }

    public class ProtocolWriter
    {
        private BinaryWriter _Writer;

        public ProtocolWriter(Stream stream)
        {
            _Writer = new BinaryWriter(stream);
        }

        public void Write(byte value) { _Writer.Write(value); }
        public void Write(ushort value) { _Writer.Write(value); }
        public void Write(uint value) { _Writer.Write(value); }
        public void Write(byte[] value) { _Writer.Write(value); }
        public void Write(byte[] value, int offset, int count) { _Writer.Write(value, offset, count); }

        /// <summary>
        /// count bytes of the same value.
        /// </summary>
        public void WriteBytes(byte value, int count)
        {
            for (int i = 0; i < count; i++)
                _Writer.Write(value);
        }

        /// <summary>
        /// The text's ASCII bytes in a field of length bytes, NUL-padded.
        /// </summary>
        public void WriteBytes(string value, int length)
        {
            byte[] field = new byte[length];
            Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, length), field, 0);
            _Writer.Write(field);
        }
    }

    /// <summary>
    /// A TCP connection to the analyzer that sends a message and reads the next one.
    /// </summary>
    public class MessageSocket : IDisposable
    {
        private TcpClient _Client;
        private NetworkStream _Stream;

        public MessageSocket(string address, int port, int timeout)
        {
            _Client = new TcpClient();
            IAsyncResult connecting = _Client.BeginConnect(address, port, null, null);
            if (!connecting.AsyncWaitHandle.WaitOne(timeout))
            {
                _Client.Close();
                throw new IOException("The analyzer does not answer.");
            }
            _Client.EndConnect(connecting);
            _Client.ReceiveTimeout = _Client.SendTimeout = timeout;
            _Stream = _Client.GetStream();
        }

        public void Send(DrarorenMessage message)
        {
            byte[] bytes = message.ToBytes();
            _Stream.Write(bytes, 0, bytes.Length);
        }

        public DrarorenMessage Receive()
        {
            byte[] header = ReadFully(DrarorenMessage.HeaderLength);
            int type = BitConverter.ToUInt16(header, 0);
            int length = (int)BitConverter.ToUInt32(header, 4);
            byte[] body = ReadFully(length);
            int subType = type == (int)MessageTypes.GeneralCommand && length >= 2 ? BitConverter.ToUInt16(body, 0) : 0;
            DrarorenMessage message = MessageFactory.CreateMessage(type, subType);
            if (message == null)
                throw new ProtocolException();
            message.Read(body);
            return message;
        }

        private byte[] ReadFully(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = _Stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("The analyzer closed the connection.");
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            _Client.Close();
        }
    }
}
