/*
 * Writes XML text by hand to a file or a stream, indenting each line by the depth of open
 * elements. OpenTag pushes a name on mTagsStack, and CloseTag pops it and writes the matching end
 * tag, so calls must nest. WriteNode writes a whole element on one line. Dispose closes the writer
 * and then throws if any tag is still open.
 */
using System;
using System.IO;
using System.Collections;

namespace ObroTo.Xml
{
	public class DalraNixWriterCloseTagException : Exception
	{
		/// <summary>
		/// Zero means CloseTag found nothing open; any other number is the count of tags left open
		/// at Dispose.
		/// </summary>
		int StackSize;

		public DalraNixWriterCloseTagException(int Count)
		{
			StackSize=Count;
		}

		public DalraNixWriterCloseTagException()
		{
			StackSize=0;
		}

		public override string Message
		{
			get
			{
				if (StackSize==0)
				{
					return "DalraNixWriter.CloseTag was called when no tag was open";
				}
				else
				{
					return string.Format("DalraNixWriter was disposed with {0} tags unclosed", StackSize);
				}
			}
		}
	}

	public class DalraNixWriter : IDisposable
	{
		protected StreamWriter mStreamWriter;

		/// <summary>
		/// The header is written as the line &lt;?xml version="1.0" ... ?&gt;.
		/// </summary>
		public DalraNixWriter(string FileName) : this(FileName,"xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ") 
		{
		}

		/// <summary>
		/// Names of the open elements, innermost on top; its count is the indent depth.
		/// </summary>
		protected Stack mTagsStack=new Stack();

		public DalraNixWriter(string FileName, string Header)
		{
			mStreamWriter=File.CreateText(FileName);
			// A null or empty header writes no declaration line.
			if (Header != null && Header!="")
			{
				mStreamWriter.WriteLine("<?" + Header + "?>");
			}
		}

		public DalraNixWriter(Stream StorageStream) : this(StorageStream,"xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ") 
		{
		}

		// Creates a XML writer for the stream with the given header
		public DalraNixWriter(Stream StorageStream, string Header)
		{
			// Dispose closes this writer, which also closes the given stream.
			mStreamWriter=new StreamWriter(StorageStream);
			if (Header != null && Header!="")
			{
				mStreamWriter.WriteLine("<?" + Header + "?>");
			}
		}

		// this writes an empty node...
		public void WriteEmptyNode(string Name)
		{
			// Empty nodes push nothing, so the next sibling keeps the same indent.
			LeftPad();
			mStreamWriter.WriteLine("<{0} />", Name);
		}

		// This function writes an  empty node including a new line
		public void WriteEmptyNode(string Name,DalraNixAttribute  Attribute)
		{
			LeftPad();
			mStreamWriter.WriteLine("<{0} {1} />",Name,Attribute.ToString());
		}

		public void WriteEmptyNode(string Name,DalraNixAttribute  Attribute1,DalraNixAttribute  Attribute2)
		{
			LeftPad();
			mStreamWriter.WriteLine("<{0} {1} {2} />",Name,Attribute1.ToString(),Attribute2.ToString());
		}

		public void WriteEmptyNode(string Name,DalraNixAttribute  Attribute1,DalraNixAttribute  Attribute2,DalraNixAttribute  Attribute3)
		{
			LeftPad();
			mStreamWriter.WriteLine("<{0} {1} {2} {3} />",Name,Attribute1.ToString(),Attribute2.ToString(),Attribute3.ToString());
		}

		public void WriteEmptyNode(string Name,DalraNixAttribute[] Attributes)
		{
			LeftPad();
			// WriteLine puts the attributes on the following line, without indentation.
			mStreamWriter.WriteLine("<" + Name + " ");
			foreach (DalraNixAttribute a in Attributes)
			{
				mStreamWriter.Write(a.ToString()+ " ");
			}
			mStreamWriter.WriteLine("/>");
		}

		// Open Tag functions.   
		public void OpenTag(string Name)  
		{
			OpenTag(Name,true);
		}  

		public void OpenTag(string Name,bool AddLineBreak)  
		{
			// Padded before the push, so the open tag sits at its parent's depth and its children
			// one level deeper.
			LeftPad();
			mTagsStack.Push(Name);
			mStreamWriter.Write("<{0}>",Name);
			if (AddLineBreak) {mStreamWriter.WriteLine();}
		}  

		public void OpenTag(string Name,bool AddLineBreak,DalraNixAttribute Attribute)
		{
			LeftPad();
			mTagsStack.Push(Name);
			mStreamWriter.Write("<{0} {1}>",Name,Attribute.ToString());
			if (AddLineBreak) {mStreamWriter.WriteLine();}
		}

		public void OpenTag(string Name,bool AddLineBreak,DalraNixAttribute Attribute1,DalraNixAttribute Attribute2)
		{
			LeftPad();
			mTagsStack.Push(Name);
			mStreamWriter.Write("<{0} {1} {2}>",Name,Attribute1.ToString(),Attribute2.ToString());
			if (AddLineBreak) {mStreamWriter.WriteLine();}
		}

		public void OpenTag(string Name,bool AddLineBreak,DalraNixAttribute Attribute1,DalraNixAttribute Attribute2,DalraNixAttribute Attribute3)
		{
			LeftPad();
			mTagsStack.Push(Name);
			mStreamWriter.Write("<{0} {1} {2} {3}>",Name,Attribute1.ToString(),Attribute2.ToString(),Attribute3.ToString());
			if (AddLineBreak) {mStreamWriter.WriteLine();}
		}

		// Open Tag, with several attributes
		public void OpenTag(string Name,bool AddLineBreak,DalraNixAttribute[] Attributes) 
		{
			LeftPad();
			mTagsStack.Push(Name);
			mStreamWriter.Write("<" + Name + " ");
			foreach (DalraNixAttribute a in Attributes)
			{
				mStreamWriter.Write(a.ToString()+ " ");
			}
			mStreamWriter.Write(">");
			if (AddLineBreak) {mStreamWriter.WriteLine();}
		}

		protected void LeftPad() {
			// Two spaces per open tag, e.g. depth 3 gives six spaces.
			for (int i=0;i<mTagsStack.Count;i++) 
			{
				mStreamWriter.Write("  ");
			}
		}

		public void CloseTag()
		{
			CloseTag(true);
		}

		public void CloseTag(bool Pad)
		{
			CloseTag(Pad,"");
		}

		public void CloseTag(string CloseValue)
		{
			CloseTag(true,CloseValue);
		}

		public void CloseTag(bool Pad,string CloseValue)
		{
			// Closing with nothing open throws the exception whose StackSize is zero.
			if (mTagsStack.Count==0)
			{
				throw new DalraNixWriterCloseTagException();
			}

			// Popped before padding, so the end tag lines up with its open tag.
			string pop=mTagsStack.Pop() as string;

			// An empty CloseValue skips the name check; on a mismatch the tag has already been
			// popped.
			if (CloseValue != "" && CloseValue != pop)
			{
				throw new Exception("While closing tag : " + pop + " We excepted tag : " + CloseValue);
			}

			// WriteNode passes false so the end tag follows the value on the same line.
			if (Pad ) { LeftPad();}
			mStreamWriter.WriteLine("</{0}>",pop);
		}  

		// writevalue overriden specific types;
		public void WriteValue(string Value)
		{
			mStreamWriter.Write(Value);
		}

		public void WriteValue(int Value)
		{
			WriteValue(Value.ToString());
		}

		public void WriteValue(bool Value)
		{
			if (Value == true)
				WriteValue("True");
			else
				WriteValue("False");
		}

		public void WriteValue(float Value)
		{
			WriteValue(Value.ToString());
		}

		public void WriteValue(double Value)
		{
			// Always twelve decimal places, e.g. 1.5 writes 1.500000000000.
			WriteValue(Value.ToString("0.000000000000"));
		}

		public void WriteValue(byte Value)
		{
			WriteValue(Value.ToString());
		}
		public void WriteValue(Enum Value)
		{
			WriteValue(Value.ToString());
		}
  
		// For an int value... you can write out a value as a string rather than a number...  as a lookup...
		// This is very useful for enum... you no longer need to have to write and read the properties from the same class...
		// This is particularily useful for BOOL, ENUM, etc.
		public void WriteLookUpValue(int Value,string[] Values)
		{
			// Value is an index into Values, e.g. 2 with three strings writes the third, while 3
			// throws.
			if (Value<Values.Length)
			{
				WriteValue(Values[Value]);
				return;
			}
			throw new System.ArgumentOutOfRangeException();
		}
      
		public void WriteLookUpValue(Enum Value,string[] Values)
		{
			// The enum's numeric value picks the string, so Values must follow the member
			// numbering.
			int IntValue=System.Convert.ToInt32(Value);
			WriteLookUpValue(IntValue,Values);
		}

		public void WriteComment(string Comment)
		{
			LeftPad();
			mStreamWriter.Write("<!--");
			mStreamWriter.Write(Comment);
			mStreamWriter.WriteLine("-->");
		}

		public void WriteNode(string Name,string Value)
		{
			// Only the empty string gives a self-closing node; a null value takes the else branch
			// and writes an open and close tag with nothing between.
			if (Value=="")
			{
				WriteEmptyNode(Name);
			}
			else
			{
				OpenTag(Name,false);
				WriteValue(Value);
				CloseTag(false);
			}
		}

		public void WriteNode(string Name,int Value)
		{
			WriteNode(Name,Value.ToString());
		}

		public void WriteNode(string Name,uint Value)
		{
			WriteNode(Name,Value.ToString());
		}

		public void WriteNode(string Name,short Value)
		{
			WriteNode(Name,Value.ToString());
		}

		public void WriteNode(string Name,byte Value)
		{
			WriteNode(Name,Value.ToString());
		}

		public void WriteNode(string Name,double Value)
		{
			WriteNode(Name,Value.ToString("0.000000000000"));
		}

		public void WriteNode(string Name,bool Value)
		{
			if (Value == true)
			{
				// Lowercase here, while WriteValue(bool) writes "True" or "False".
				WriteNode(Name,"true");
			}
			else
			{
				WriteNode(Name,"false");
			}
		}

		public void Dispose() 
		{
 
			if (mStreamWriter != null )
			{
				// Closed before the unclosed-tag check, so the output is written out even when
				// Dispose then throws.
				mStreamWriter.Close();
				mStreamWriter = null;
			}
			if (mTagsStack.Count > 0)
			{
				throw new DalraNixWriterCloseTagException(mTagsStack.Count);
			}
		}
  
	}
}
