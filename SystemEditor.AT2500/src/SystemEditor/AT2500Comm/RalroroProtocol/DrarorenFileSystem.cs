/*
 * Turns the type numbers read from a message header into empty message objects that can then
 * decode their own body, and defines the exception the protocol classes throw when a value will
 * not fit the wire format. CreateMessage switches on the main type and hands general commands on
 * to CreateGenernalMessage, which switches on the sub-type. Both return null for any number they
 * have no class for, so callers must check the result before reading into it.
 */
using System;

namespace SystemEditor.AT2500Comm.RalroroProtocol
{
    public class ProtocolException : Exception
    {
        public ProtocolException()
            : base()
        {
        }
    }

    class MessageFactory
    {
        // Create a message type object based on an message type number and sub-message type number
        //
        // type     Message type number (MessageTypes).
        // subType  Message sub-type number (GeneralMessageTypes).
        public static DrarorenMessage CreateMessage(int type, int subType)
        {
            // The int is cast to the enum without checking that it is defined; unknown values fall
            // through to the null return.
            switch ((MessageTypes)type)
            {
                case MessageTypes.Ack:
                    return new AckMessage();

                case MessageTypes.Nack:
                    return new NackMessage();

                case MessageTypes.Logon:
                    return new LogonMessage();

                case MessageTypes.Logoff:
                    return new LogoffMessage();

                case MessageTypes.GeneralCommand:
                    // For general commands the sub-type picks the class; e.g. type 20 with
                    // sub-type 18 gives a GetFileCrc32Response.
                    return CreateGenernalMessage((GeneralMessageTypes)subType);
            }

            return null;
        }

        // Create a message type object based on an sub-message type number
        public static DrarorenMessage CreateGenernalMessage(GeneralMessageTypes subTypes)
        {
            switch (subTypes)
            {
                case GeneralMessageTypes.FirmwareVersion:
                    return new GetFirmwareVersionResponse();

                case GeneralMessageTypes.GetHardwareConfig:
                    return new GetHardwareInfoResponse();

                case GeneralMessageTypes.InitFileTransfer:
                    return new InitFileTransferResponse();

                case GeneralMessageTypes.FileTransfer:
                    return new FileTransferMessage();

                case GeneralMessageTypes.CloseFileTransfer:
                    return new CloseFileTransferMessage();

                case GeneralMessageTypes.GetFileCRC32:
                    return new GetFileCrc32Response();

                case GeneralMessageTypes.GetNodeNames:
                    return new GetNodeNamesResponse();
            }
            return null;
        }
    }
}
