/*
 * Implements a Marker whose amplitude, position, enabled and noise flags can live inside a
 * BufferParser byte buffer instead of in the base class. For each property the caller sets a byte
 * offset and a width in the public fields after construction. A property whose offset is above
 * zero reads and writes the buffer at that offset, using the width to choose the accessor;
 * otherwise it falls through to the base Marker. Because zero means "not in the buffer", offset 0
 * can't be mapped to a property.
 */
using System;
using DeviceInfo;
using DeviceInfo.DataTypes;
using SystemFile;
using ObroTo;
using ObroTo.Storage;
using ObroTo.BufferParser;

namespace AvDataFormats.Settings
{
    public class BufferMarker : Marker
    {
        /// <summary>
        /// All buffer-backed reads and writes go through this buffer.
        /// </summary>
        private BufferParser mBuffer = null;
        /// <summary>
        /// Byte offsets into mBuffer; zero or negative leaves that property with the base class.
        /// </summary>
        public short AmplitudePosition;
        public short PositionPosition;
        public short EnabledPosition;
        public short IsNoiseMarkerPosition;

        /// <summary>
        /// Widths in bytes; for flags, 2 selects the 16-bit accessor and any other value the
        /// single-byte one.
        /// </summary>
        public byte AmplitudeLength;
        public byte PositionLength;
        public byte EnabledLength;
        public byte IsNoiseMarkerLength;

        public BufferMarker(SettingsInterfaces.eMarkerType Type, BufferParser Buffer) : base(Type)
        {
            mBuffer = Buffer;
        }

        private bool GetBool(short Position, byte Length)
        {
            if (Length == 2)
            {
                return mBuffer.GetBool16(Position);
            }
            else
            {
                return mBuffer.GetBool(Position);
            }
        }

        private void SetBool(short Position, byte Length, bool Value)
        {
            if (Length == 2)
            {
                mBuffer.SetBool16(Value, Position);
            }
            else
            {
                mBuffer.SetBool(Value, Position);
            }
        }

        /// <summary>
        /// Widths 1 and 2 read a byte or short in both modes. Width 4 reads an Int32 when IntValue
        /// is set and a float otherwise, and width 8 is accepted only for floating-point. Any other
        /// width throws.
        /// </summary>
        private Double GetValue(short Position, byte Length, bool IntValue)
        {
            if (IntValue)
                switch (Length)
                {
                    case 1: return mBuffer.GetByte(Position);
                    case 2: return mBuffer.GetShort(Position);
                    case 4: return mBuffer.GetInt32(Position);
                    default: throw new Exception("In BufferMarker : Invalid integer number length");
                }
            else
                switch (Length)
                {
                    case 1: return mBuffer.GetByte(Position);
                    case 2: return mBuffer.GetShort(Position);
                    case 4: return mBuffer.GetFloat(Position);
                    case 8: return mBuffer.GetDouble(Position);
                    default: throw new Exception("In BufferMarker : Invalid Floating point number length");
                }
        }

        /// <summary>
        /// The casts drop any fraction, so 3.7 written with width 2 stores 3, and width 4 in
        /// floating-point mode stores a float with less precision than the double.
        /// </summary>
        private void SetValue(short Position, byte Length, bool IntValue, Double Value)
        {
            if (IntValue)
                switch (Length)
                {
                    case 1: mBuffer.SetByte((byte)Value, Position); break;
                    case 2: mBuffer.SetShort((short)Value, Position); break;
                    case 4: mBuffer.SetInt32((Int32)Value, Position); break;
                    default: throw new Exception("In BufferMarker : Invalid integer number length");
                }
            else
                switch (Length)
                {
                    case 1: mBuffer.SetByte((byte)Value, Position); break;
                    case 2: mBuffer.SetShort((short)Value, Position); break;
                    case 4: mBuffer.SetFloat((float)Value, Position); break;
                    case 8: mBuffer.SetDouble(Value, Position); break;
                    default: throw new Exception("In BufferMarker : Invalid Floating point number length");
                }
        }

        /// <summary>
        /// IntAmplitude picks integer or floating-point decoding for width 4 and decides whether
        /// width 8 is allowed.
        /// </summary>
        public override double Amplitude
        {
            get
            {
                if (AmplitudePosition > 0)
                    return GetValue(AmplitudePosition, AmplitudeLength, IntAmplitude);
                else
                    return base.Amplitude;
            }
            set
            {
                if (AmplitudePosition > 0)
                    SetValue(AmplitudePosition, AmplitudeLength, IntAmplitude, value);
                else
                    base.Amplitude = value;
            }
        }

        /// <summary>
        /// IntPosition plays the same role for the marker's position that IntAmplitude plays for
        /// amplitude.
        /// </summary>
        public override double Position
        {
            get
            {
                if (PositionPosition > 0)
                    return GetValue(PositionPosition, PositionLength, IntPosition);
                else
                    return base.Position;
            }
            set
            {
                if (PositionPosition > 0)
                    SetValue(PositionPosition, PositionLength, IntPosition, value);
                else
                    base.Position = value;
            }
        }

        /// <summary>
        /// Flag properties use GetBool and SetBool, so their width only chooses between 16-bit and
        /// single-byte storage.
        /// </summary>
        public override bool IsNoiseMarker
        {
            get
            {
                if (IsNoiseMarkerPosition > 0)
                    return GetBool(IsNoiseMarkerPosition, IsNoiseMarkerLength);
                else
                    return base.IsNoiseMarker;
            }
            set
            {
                if (IsNoiseMarkerPosition > 0)
                    SetBool(IsNoiseMarkerPosition, IsNoiseMarkerLength, value);
                else
                    base.IsNoiseMarker = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                if (EnabledPosition > 0)
                    return GetBool(EnabledPosition, EnabledLength);
                else
                    return base.Enabled;
            }
            set
            {
                if (EnabledPosition > 0)
                    SetBool(EnabledPosition, EnabledLength, value);
                else
                    base.Enabled = value;
            }
        }

    }
}
