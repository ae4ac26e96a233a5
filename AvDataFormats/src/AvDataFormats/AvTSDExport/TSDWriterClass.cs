/*
 * Groups records by the first four characters of their identifiers and writes each group to its
 * own .tsd text file in a chosen directory. The constructor sorts the records, cuts identifiers to
 * four characters and numbers the VSL traces within each group. WriteToFiles then walks each run
 * of records sharing a four-character prefix and calls WriteToTSD on every record once per pass, 0
 * to 3. WriteDataString formats one "D" line and gets its stream from GetTsdFile, which keeps a
 * single open StreamWriter and the prefix it belongs to. When that prefix changes, GetTsdFile
 * closes the old file and opens a new one with a header line.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

namespace AvDataFormats.AvTSDExport
{
    public class TSDWriterClass
    {
        /// <summary>
        /// Array.Sort in the constructor reorders this array in place, so the caller's array is
        /// reordered too.
        /// </summary>
        protected ITSDWriter[] m_Records;

        protected string m_strDirectory = "";
        private StreamWriter m_sw = null;
        /// <summary>
        /// Four-character prefix of the file open in m_sw; GetTsdFile compares against it only
        /// while m_sw is non-null.
        /// </summary>
        private string m_strLastIdentifier = "";

        public TSDWriterClass(ITSDWriter[] Records)
        {
            m_Records = Records;
            // Both the numbering and WriteToFiles treat adjacent records with equal identifiers as
            // one group, so the sort must run first.
            Array.Sort(m_Records, new TSDTracesComparer());
            NumerateVSLTraces();
        }


        /// <summary>
        /// Example: "ABCDE"(VSL), "ABCD"(VSL), "ABCD"(other) become "ABCD-1", "ABCD-2", "ABCD",
        /// because the run is detected on the truncated name before the suffix is added.
        /// </summary>
        protected void NumerateVSLTraces()
        {
            int counter = 1;
            // This start value is longer than four characters, so it can never equal a truncated
            // identifier.
            string oldidentifier = "NOIMPORTCODEBYDEFAULT";
            foreach (ITSDWriter writer in m_Records)
            {
                if (writer.Identifier.Length > 4)
                    writer.Identifier = writer.Identifier.Substring(0, 4); 
                if (writer.Identifier != oldidentifier)
                {
                    oldidentifier = writer.Identifier;
                    counter = 1;
                }
                
                if (writer.GetTestId(0) == "VSL")
                {
                    string s = writer.Identifier; 
                    writer.Identifier = string.Format("{0}-{1}", s, counter++);
                }
            }

        }

        public void WriteToFiles(string Directory)
        {
            m_strDirectory = Directory;
            
            int i = 0;
            int j = 0;

            // i is the first record of the current group and j is the highest index written so
            // far, so i = j + 1 jumps to the next group.
            while (i < m_Records.GetLength(0))
            {
                string identifier = m_Records[i].Identifier;
                // All of a group's pass-0 lines are written before any pass-1 line, so each file
                // is ordered by pass first.
                for (byte pass = 0; pass < 4; pass++)
                {
                    // Only the prefix is compared because VSL records now carry a "-n" suffix.
                    for (int k = i; k < m_Records.GetLength(0) && m_Records[k].Identifier.Substring(0, 4) == identifier.Substring(0, 4); k++)
                    {
                        m_Records[k].WriteToTSD(this, pass);
                        if (k > j)
                            j = k;
                    }
                }
                i = j + 1;
            }
            // m_sw stays null when no line was ever written, and then no file is created at all.
            if (m_sw != null)
            { 
                WriteFileFooter();
                m_sw.Close();
            }
        }

        /// <summary>
        /// Example: "ABCD-1" and then "ABCD-2" share ABCD.tsd, while a following "EFGH" closes that
        /// file and opens EFGH.tsd; File.CreateText overwrites any existing file of that name.
        /// </summary>
        protected StreamWriter GetTsdFile(string Identifier)
        {
            if (m_sw != null && Identifier.Substring(0, 4) != m_strLastIdentifier.Substring(0, 4))
            {
                WriteFileFooter();
                m_sw.Close();
            }
            if (m_sw == null || (Identifier.Substring(0,4) != m_strLastIdentifier.Substring(0,4)))
            {
                m_sw = File.CreateText(GetTSDFileName(Identifier.Substring(0, 4)));
                WriteFileHeader();
                m_strLastIdentifier = Identifier.Substring(0, 4);
            }
            return m_sw;
       }

        private string GetTSDFileName(string Identifier)
        {
            // A missing trailing backslash is appended to the field itself, so later calls find it
            // already present.
            if (!m_strDirectory.EndsWith(@"\"))
                m_strDirectory += @"\";
            return m_strDirectory + Identifier + ".tsd";
        }

        private void WriteFileHeader()
        {
            m_sw.WriteLine(string.Format(
                "\"X\",\"BrasaTor, Inc. TSD File created by WinCom v{0} on {1} at {2}\"",
                Application.ProductVersion, GetDateString(DateTime.Now),GetTimeString(DateTime.Now)));

        }

        private void WriteFileFooter()
        {

        }

        public string GetTimeString(DateTime dt)
        {
            // The invariant "t" pattern gives a 24-hour hours:minutes time.
            return dt.ToString("t", DateTimeFormatInfo.InvariantInfo);
        }

        public string GetDateString(DateTime dt)
        {
            return dt.ToString("MM-dd-yy", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Nothing is written when the writer is null or has no test id for this pass. Each
        /// non-null value is quoted and appended on its own, so a null in the middle is skipped
        /// without stopping the later values.
        /// </summary>
        public void WriteDataString(ITSDWriter Writer, byte PassNumber, string Value1, string Value2, string Value3, string Value4, string Value5)
        {


            if (Writer != null && Writer.GetTestId(PassNumber) != null)

            {
                // Frequency 1234567 gives 1.234567, which the "##00.00#" format writes as
                // "01.235"; 5000000 gives "05.00".
                double freq = Writer.Frequency / 1000000.0;


                string t = "\"D\",\"{0}\",\"{1}\",\"{2}\",\"{3}\"";
                string str = string.Format(t, Writer.GetTestId(PassNumber), Writer.Identifier, Writer.ChannelName,
                     freq.ToString("##00.00#", CultureInfo.InvariantCulture));

                if (Value1 != null)
                    str += string.Format(",\"{0}\"", Value1);
                if (Value2 != null)
                    str += string.Format(",\"{0}\"", Value2);
                if (Value3 != null)
                    str += string.Format(",\"{0}\"", Value3);
                if (Value4 != null)
                    str += string.Format(",\"{0}\"", Value4);
                if (Value5 != null)
                    str += string.Format(",\"{0}\"", Value5);

                GetTsdFile(Writer.Identifier).WriteLine(str);
                
            }
        }
        /// <summary>
        /// The shorter overloads pad the missing values with nulls, which the full overload leaves
        /// out of the line.
        /// </summary>
        public void WriteDataString(ITSDWriter Writer, byte PassNumber, string Value1, string Value2, string Value3, string Value4)
        {
            WriteDataString(Writer, PassNumber, Value1, Value2, Value3, Value4, null);
        }
        public void WriteDataString(ITSDWriter Writer, byte PassNumber, string Value1, string Value2, string Value3)
        {
            WriteDataString(Writer, PassNumber, Value1, Value2, Value3, null, null);
        }
        public void WriteDataString(ITSDWriter Writer, byte PassNumber, string Value1, string Value2)
        {
            WriteDataString(Writer, PassNumber, Value1, Value2, null, null, null);
        }
        public void WriteDataString(ITSDWriter Writer, byte PassNumber, string Value1)
        {
            WriteDataString(Writer, PassNumber, Value1, null, null, null, null);
        }

    }
}
