/*
 * Defines the file-transfer, rename, delete and CRC bodies of the general command, each as a
 * subclass that sets its own DataLength and serializes its fields after the common part handled by
 * base.WriteBody and base.ReadBody. Requests compute DataLength in their constructors, or in
 * BeforeWrite when it depends on a field set later. Classes that are only sent throw
 * NotSupportedException from ReadBody, and those only received throw it from WriteBody.
 * FileTransferMessage, CloseFileTransferMessage and GetFileCrc32Reuqest support both directions.
 * Name lengths are measured in ASCII bytes.
 */
using System;
using System.Text;
using SystemEditor.AT2500Comm;

namespace SystemEditor.AT2500Comm.RalroroProtocol
{
    public class InitDownloadFileRequest : InitFileTransferRequest
    {
        public InitDownloadFileRequest(string remoteFile)
        {
            FileName = remoteFile;
            // The length is counted in ASCII bytes and must fit the one-byte FileNameLength field,
            // so names over 255 bytes are rejected before anything is sent.
            int len = Encoding.ASCII.GetByteCount(remoteFile);
            if (len > 255)
            {
                throw new ProtocolException();
            }
            FileNameLength = (byte)len;           
            // DataLength is 22 plus the name bytes; e.g. a 6-byte name gives 28.
            DataLength = 22 + FileNameLength;
        }
    }

    public class InitUploadFileRequest : InitFileTransferRequest
    {
        public InitUploadFileRequest(string remoteFile, int fileSize)
        {
            // IsUpload set to 1 marks this as an upload; the download constructor does not set it.
            IsUpload = 1;
            FileName = remoteFile;
            FileLength = (uint)fileSize;
            int len = Encoding.ASCII.GetByteCount(remoteFile);
            if (len > 255)
            {
                // Same 255-byte limit as the download request, but reported with
                // InvalidOperationException rather than ProtocolException.
                throw new InvalidOperationException();
            }
            FileNameLength = (byte)len;
            DataLength = 22 + FileNameLength;
        }
    }

    public class InitFileTransferResponse : GeneralCommand
    {

        public InitFileTransferResponse()
            : base(GeneralMessageTypes.InitFileTransfer)
        {

        }

        public byte IsUpload;
        public byte ProtocolVersion;
        public uint FileLength;
        public ushort SuggestBlockSize;
        public byte[] Revered8;

        /// <summary>
        /// Reads the reply in wire order: direction flag, protocol version, file length and
        /// suggested block size, then skips 8 reserved bytes without storing them in Revered8.
        /// </summary>
        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);

            IsUpload = r.ReadByte();
            ProtocolVersion = r.ReadByte();
            FileLength = r.ReadUInt32();
            SuggestBlockSize = r.ReadUInt16();
            r.Skip(8);
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            // Only ever received, so writing it is refused.
            throw new NotSupportedException();
        }
    }

    public class FileTransferMessage : GeneralCommand
    {
        public FileTransferMessage()
            : base(GeneralMessageTypes.FileTransfer)
        {

        }

        // Sequence number.
        public byte SequenceNum;

        // Reserved bytes.
        public byte Reserved3;

        // Position within file.
        public uint BlockPosition;

        // Block size.
        public ushort BlockSize;

        // Block contents.
        public byte[] BlockData;

        protected override void BeforeWrite()
        {
            // Runs before serialization, so DataLength follows whatever BlockSize was set. The
            // fields below take 8 bytes plus the block, and DataLength adds 4 on top; e.g.
            // BlockSize 1024 gives 1036.
            DataLength = 12 + BlockSize;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);

            SequenceNum = r.ReadByte();
            Reserved3 = r.ReadByte();
            BlockPosition = r.ReadUInt32();
            BlockSize = r.ReadUInt16();
            // The BlockSize just read from the stream decides how many data bytes follow.
            BlockData = r.ReadBytes(BlockSize);
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);

            w.Write(SequenceNum);
            w.Write(Reserved3);
            w.Write(BlockPosition);
            w.Write(BlockSize);
            // Only the first BlockSize bytes of BlockData are sent, so the array may be larger
            // than the block but must hold at least BlockSize bytes.
            w.Write(BlockData, 0, BlockSize);
        }
    }

    public class CloseFileTransferMessage : GeneralCommand
    {
        public CloseFileTransferMessage()
            : base(GeneralMessageTypes.CloseFileTransfer)
        {
        }

        public CloseFileTransferMessage(uint transferedBytes, uint transferedBlocks)
            : base(GeneralMessageTypes.CloseFileTransfer)
        {
            this.TransferedBytes = transferedBytes;
            // The block count is narrowed to ushort to fit its 2-byte field, so only its low 16
            // bits are kept.
            this.TransferedBlocks = (ushort)transferedBlocks;
            // Fixed length: the 16 bytes of fields written below plus the same 4 the other
            // commands add.
            this.DataLength = 20;
        }

        // @PROTOCOL_VERSION

        public byte ProtocolVersion;

        // Reserved bytes.
        public byte Reserved3;

        // Transfered bytes.
        public uint TransferedBytes;

        public ushort TransferedBlocks;

        public byte[] Revered8;

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);

            ProtocolVersion = r.ReadByte();
            Reserved3 = r.ReadByte();
            TransferedBytes = r.ReadUInt32();
            TransferedBlocks = r.ReadUInt16();
            // The 8 reserved bytes are skipped rather than read into Revered8, which stays null.
            r.Skip(8);
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);

            w.Write(this.ProtocolVersion);
            w.Write(this.Reserved3);
            w.Write(this.TransferedBytes);
            w.Write(this.TransferedBlocks);
            // The 8 reserved bytes go out as zeros, matching the 8 that ReadBody skips.
            w.WriteBytes(0, 8);
        }

    }

    public class DeleteFilesReuqest : GeneralCommand //自定义类
    {
        private byte NumFilesToDelete;

        // null-term strings concatenated together.
        private byte[] NamesInfo;

        public DeleteFilesReuqest(string[] files)
            : base(GeneralMessageTypes.DeleteFile)
        {
            // The count is stored in one byte, so it holds the array length modulo 256.
            NumFilesToDelete = (byte)files.Length;

            int namesLen = 0;
            foreach (string name in files)
            {
                // An empty name would put two zero bytes in a row, the same as the list's end
                // marker, so it is refused here before any buffer is built.
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentException();
                }

                // Each name needs its ASCII bytes plus one terminating zero.
                namesLen += Encoding.ASCII.GetByteCount(name) + 1;
            }

            // One extra byte holds the closing zero; e.g. {"a.bin", "b"} takes 6 + 2 + 1 = 9
            // bytes.
            NamesInfo = new byte[namesLen + 1];
            int pos = 0;

            foreach (string name in files)
            {
                // GetBytes returns the number of bytes written, which moves pos to where the
                // terminator goes.
                pos += Encoding.ASCII.GetBytes(name, 0, name.Length, NamesInfo, pos);
                NamesInfo[pos++] = 0;
            }
            NamesInfo[pos++] = 0;

            // One count byte plus the names plus 4; the 9-byte example above gives 14.
            DataLength = 5 + NamesInfo.Length;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            throw new NotSupportedException();
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);

            w.Write(NumFilesToDelete);
            w.Write(NamesInfo);
        }
    }

    public class RenameFileReuqest : GeneralCommand
    {
        // null-term strings concatenated together.
        private byte[] NamesInfo;

        public RenameFileReuqest(string oldName, string newName)
            : base(GeneralMessageTypes.RenameFile)
        {

            if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName))
            {
                throw new InvalidOperationException();
            }

            int oldLen = Encoding.ASCII.GetByteCount(oldName);
            int newLen = Encoding.ASCII.GetByteCount(newName);

            // Two terminators are added; the new array is all zeros, so the byte after each name
            // is already a terminator and needs no explicit write.
            NamesInfo = new byte[oldLen + newLen + 2];

            Encoding.ASCII.GetBytes(oldName, 0, oldName.Length, NamesInfo, 0);
            // The new name starts just past the old name's terminator.
            Encoding.ASCII.GetBytes(newName, 0, newName.Length, NamesInfo, oldLen + 1);

            // E.g. "a" and "bb" give a 5-byte block and a DataLength of 9.
            DataLength = 4 + NamesInfo.Length;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            throw new NotSupportedException();
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);

            w.Write(NamesInfo);
        }
    }

    public class GetFileCrc32Reuqest : GeneralCommand
    {
        private string m_fileName;
        private int m_fileNameLen;

        public GetFileCrc32Reuqest(string filename)
            : base(GeneralMessageTypes.GetFileCRC32)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException();
            }

            // The stored length includes one byte for the null terminator.
            m_fileNameLen = Encoding.ASCII.GetByteCount(filename) + 1;
            m_fileName = filename;

            DataLength = 4 + m_fileNameLen;
        }

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);
            // The name length is not sent separately; it is whatever DataLength leaves after the 4
            // it adds, terminator included.
            m_fileNameLen = (int)DataLength - 4;
            m_fileName = r.ReadBytesAsString(m_fileNameLen);
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            base.WriteBody(w);
            // The length passed includes the terminator byte, matching how DataLength was
            // computed.
            w.WriteBytes(m_fileName, m_fileNameLen);
        }
    }

    public class GetFileCrc32Response : GeneralCommand
    {
        public GetFileCrc32Response()
            : base(GeneralMessageTypes.GetFileCRC32)
        {
        }

        public uint Crc32Value;
        public uint FileLength;

        protected override void ReadBody(ProtocolReader r)
        {
            base.ReadBody(r);

            // The reply holds the CRC first, then the file length, each 4 bytes.
            Crc32Value = r.ReadUInt32();
            FileLength = r.ReadUInt32();
        }

        protected override void WriteBody(ProtocolWriter w)
        {
            throw new NotSupportedException();
        }
    }
}
