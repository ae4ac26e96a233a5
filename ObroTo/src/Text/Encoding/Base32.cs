using System;

namespace ObroTo.Text.Encoding
{
	/// <summary>
	/// Implements Base 32 encoding for log output etc.
	/// </summary>
	public class Base32
	{
		/// <summary>
		/// the set of characters used by Base 32:  base 64 without the lower letters and some special chars
		/// </summary>
		public const string Base32Characters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

		/// <summary>
		/// encodes raw data into base 32 string
		/// </summary>
		/// <param name="source">raw input</param>
		/// <param name="sourceOffset">offset where to start </param>
		/// <param name="sourceSize">end index (exclusive) i.e. sourceSize-1 is the last element processed</param>
		/// <returns>base32 encoded of source</returns>
		public static string Encode(byte[] source,int sourceOffset,int sourceSize)
		{
			// Encodes bytes from sourceOffset up to sourceSize, which is an end index rather than
			// a length, five bits per character. Each string concatenation builds a new string.
			string r = "";
			byte next = 0;
			byte simplya = 0;
			byte rh = 0;        //right hand bits
			byte lh = 0; ;      //left hand bits
			byte avail = 0;

			for(int i=sourceOffset; i<sourceSize; i++)
			{
				simplya = source[i];
				do
				{
					next = lh;
					if(avail<5)
					{
						// When fewer than 5 bits are carried over, the top bits of the new byte
						// fill the rest of the character. For example, with 3 bits carried, the
						// byte is shifted right by 3 and its top 5 bits complete the group.
						rh = (byte)(simplya >> avail);
						next |= rh;
						// The byte's bits that were not used yet are kept left-justified in lh for
						// the next character.
						lh = (byte)(simplya << 5 - avail);
						// Bits left after this character: 8 minus the bits just taken, which is 5
						// - avail. For example, avail 3 becomes 6.
						avail = (byte)(8 - (5 - avail));
					}
					else
					{
						avail = (byte)(avail - 5);
						next |= lh;
						lh <<= 5;
					}
					// The 5-bit group sits in the top bits of the byte, so it is shifted down to a
					// value from 0 to 31 before the table lookup.
					next >>= 3;
					r = r + ObroTo.Text.Encoding.Base32.ByteToBase32(next);
					if (i == sourceSize - 1)
					{
						// On the last byte, 1 to 4 leftover bits are padded with one bits and
						// avail is forced to 5, so the do-while loop writes one final character.
						if (avail > 0 && avail < 5)
						{
							byte mask = 255;
							mask >>= avail;
							lh |= mask;
							avail = 5;
						}
					}
				}
				while (avail >= 5);
			}
			return r;
		}

		/// <summary>
		/// converts a single byte into the corresponding base32 character.
		/// All bytes over 31 will yield no char at all.  
		/// </summary>
		/// <param name="val">byte</param>
		/// <returns>base32 character or char 0 if no base32 possible</returns>
		public static char ByteToBase32(byte val)
		{
			char r = '\0';
			if(val<32)
			{
				r = ObroTo.Text.Encoding.Base32.Base32Characters[val];
			}
			return r;
		}

		/// <summary>
		/// Decodes a source string containing base32 chars into a 
		/// corresponding byte. This array isn't wider than necessary.
		/// </summary>
		/// <param name="sourceBase32">a string containing only valid base32 chars</param>
		/// <returns>the array of bytes in normal order i.e. first=byte[0]</returns>
		public static byte[] Decode(string sourceBase32)
		{
			// The buffer holds every byte that a character's first bit falls into, so the last
			// character always has a byte to write to.
			byte[] r = new byte[sourceBase32.Length == 0 ? 0 : (sourceBase32.Length - 1) * 5 / 8 + 1];
			int insertAt = 0;
			int last = -1;
			int wasAt;
			int align=0;
			byte mask=0;
			byte next=0;
			byte simplya=0;
			int available=0;
			for(int i=0; i<sourceBase32.Length; i++)
			{
				// Index of the output byte that this character's first bit falls into. For
				// example, character 3 starts at bit 15, which is byte 1.
				wasAt = i*5/8;
				if(last!=wasAt)
				{
					last = wasAt;
					r[last]=0;
					insertAt++;
				}
				if(available>0)
				{
					// Bits that spilled over from the previous character go into the new byte
					// before this character's bits are added.
					r[last] |= mask;
				}
				align = (i * 5) % 8;
				simplya = ObroTo.Text.Encoding.Base32.Base32ToByte(char.ToUpper(sourceBase32[i]));

				// Invalid characters map to 255, and their shifted bits mix into the output;
				// validating with IsValidBase32 first avoids that.
				simplya <<= 3;			// left justify
				next = (byte)(simplya >> align);  //move right justified to align
				// The number of this character's bits that fall past the current byte. For
				// example, align 6 gives 3 spilled bits.
				available = System.Math.Max(0, 5 - (8 - align));
				mask = (byte)(simplya << 5 - available);    //remember subsequently unused
				r[last] |= next;
			}
			byte[] trimmed;
			if(last<r.Length-1)
			{
				trimmed = new byte[last+1];
				r.CopyTo(trimmed,last+1);
			}
			else
			{
				trimmed = r;
			}
			return trimmed;
		}

		/// <summary>
		/// Converts a single character of base32 type into byte.
		/// </summary>
		/// <param name="base32char">a valid base32 char</param>
		/// <returns>a byte with a value from 0 to 31. An invalid input will return 255</returns>
		public static byte Base32ToByte(char base32char)
		{
			byte r = 255;
			int pos = ObroTo.Text.Encoding.Base32.Base32Characters.IndexOf(base32char);
			if(pos>=0)
			{
				r = (byte)pos;
			}
			return r;
		}


		/// <summary>
		/// Calculates the maximum number of bytes to hold an input
		/// </summary>
		/// <param name="sourceSize">size of a base32 input in chars</param>
		/// <returns>maximum size of an array of bytes to hold this amount of characters</returns>
		public static int GetMaximalDecodedSize(int sourceSize)
		{
			// Integer division rounds down. For example, 8 characters give 40 bits, which is 5
			// bytes.
			return sourceSize*5/8;
		}


		/// <summary>
		/// validates a string for being a valid base32 char sequence
		/// </summary>
		/// <param name="toValidate">input string to validate</param>
		/// <returns>true if the input is valid i.e only contains valid base32 chars but is not empty</returns>
		public static bool IsValidBase32(string toValidate) 
		{
			bool r = false;
			// Null and empty input count as invalid, and lowercase characters count as valid
			// because of the ToUpper call.
			if (toValidate != null && toValidate != string.Empty)
			{
				r = true;
				foreach (char ch in toValidate)
				{
					if (ObroTo.Text.Encoding.Base32.Base32Characters.IndexOf(Char.ToUpper(ch)) < 0)
					{
						r = false;
						break;
					}
				}
			}
			return r;
		}
	}
}
