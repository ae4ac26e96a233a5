using System;

namespace DeviceInfo.AT2000.Monitoring
{
    // Responsible for converting between index and file name.
    // There is a need for converting between index and file name, because 
    // the file name could be retreived by index or by name.
    public class IngressTestPlanFileNames : AT2x00TestPlanFileNames
    {
        public override string GetFileName(uint FileIndex)
        {
            // For example, index 1 gives "SCH", which gives "monitor.sch".
            return this.GetFileName(GetFileKeyFromIndex(FileIndex));
        }

        public override string GetFileName(string FileKey)
        {
            return "monitor." + FileKey.ToLower();
        }

        public override string GetFileKeyFromIndex(uint FileIndex)
        {
            // An index with no name is returned as its number, such as "7".
            return ((FileKeys)FileIndex).ToString();
        }

        // returns the total number of files in the plan file system.
        public override uint GetNumberOfFiles()
        {
            return (uint)FileKeys.NUMBER_OF_FILES;
        }

        /// <summary>
        /// The value order defines the file indices. NUMBER_OF_FILES must stay last and equal the
        /// count.
        /// </summary>
        private enum FileKeys
        {
            ITP  = 0,
            SCH  = 1,
            REF  = 2,
            SIG  = 3,
            NUMBER_OF_FILES = 4,
        }
    }
}
