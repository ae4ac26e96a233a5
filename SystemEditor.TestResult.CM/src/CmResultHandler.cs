using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SystemEditor.TestResult.CM
{
    /// <summary>
    /// Tells CM test results apart and prepares them for their reporter. A CM result is an XML
    /// file whose root element is CM2000TestResult with the test type in its Type attribute, or a
    /// legacy result downloaded from a CM1000 (".T41" and the like), which is first converted to
    /// that form. The reporter of a type is "&lt;Type&gt;.html" under Flashes/cm2000.
    /// </summary>
    public static class CmResultHandler
    {
        const string Root = "CM2000TestResult";

        /// <summary>
        /// The legacy extensions, upper case, each with the test type it converts to.
        /// </summary>
        public static readonly IDictionary<string, string> LegacyTypes = new Dictionary<string, string>
        {
            { ".T41", "T41" }, { ".T44", "T44" }, { ".T59", "T59" }, { ".T60", "T60" }, { ".T62", "T62" },
            { ".T63", "T63" }, { ".T64", "T64" }, { ".T65", "T65" }, { ".T66", "T66" },
        };

        public static bool IsHandled(string path)
        {
            string extension = Path.GetExtension(path).ToUpper();
            if (LegacyTypes.ContainsKey(extension))
                return true;
            return extension == ".XML" && ReadType(path) != null;
        }

        /// <summary>
        /// Writes a temporary CM2000TestResult of the target type holding the legacy file's text,
        /// and returns its path, or null when the file cannot be read or written.
        /// </summary>
        public static string ConvertTestResult(string path, string target)
        {
            try
            {
                string converted = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(path) + "-" + Guid.NewGuid().ToString("N") + ".xml");
                using (XmlWriter writer = XmlWriter.Create(converted))
                {
                    writer.WriteStartElement(Root);
                    writer.WriteAttributeString("Type", target);
                    writer.WriteAttributeString("Source", Path.GetFileName(path));
                    writer.WriteElementString("Legacy", File.ReadAllText(path));
                    writer.WriteEndElement();
                }
                return converted;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// The reporter file name of a CM result, or null when the file is none.
        /// </summary>
        public static string GetCM2000TestResultType(string path)
        {
            string type = ReadType(path);
            return type == null ? null : type + ".html";
        }

        static string ReadType(string path)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(path))
                {
                    reader.MoveToContent();
                    return reader.Name == Root ? reader.GetAttribute("Type") : null;
                }
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
