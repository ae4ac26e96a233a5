/*
 * Builds a table of seventeen text columns with a fixed number of empty rows, fills rows one by
 * one from VesionRow values, and writes the table as CSV to the stored path through
 * CSVFileHelper.SaveCSV. Only rows set before SaveTable are saved with data; the rest become empty
 * cells.
 */
using System;
using System.Linq;
using System.Data;

namespace SystemEditor
{
    public class VesionDataTable
    {
        private DataTable table;
        private string filePath = "";
        /// <summary>
        /// SetRow addresses cells by these names; SaveCSV writes the single-space first name as an
        /// empty header cell.
        /// </summary>
        private string[] titles = new string[] { " ", "Channel", "Channel Label", "Modulation", "Video", "Audio1", "Audio2", "Scramble", "Frequency", "Symbol Rate", "Inverted Spectrum", "FEC Mode", "Tilt", "InstChk", "Advanced Digital", "Expert", "user" };

        /// <summary>
        /// rowCount fixes the number of rows; SetRow never adds one.
        /// </summary>
        public VesionDataTable(string filePath,int rowCount)
        {
            this.filePath = filePath;
            table = new DataTable();

            foreach (string title in titles)
            {
                table.Columns.Add(title);
            }

            for (int i = 0; i < rowCount; i++)
            {
                table.Rows.Add(table.NewRow());
            }
        }
        public void SetRow(VesionRow row,int index)
        {
            // An index equal to or above the row count is rejected here.
            if (index >= table.Rows.Count)
            {
                throw new Exception("Index out of table");
            }
            // isActive is stored via ToString; the other flags become Yes only when exactly true,
            // else No.
            table.Rows[index][titles[0]] = row.isActive.ToString();
            table.Rows[index][titles[1]] = row.channelNumber;
            table.Rows[index][titles[2]] = row.channelName;
            table.Rows[index][titles[3]] = row.modulation;
            table.Rows[index][titles[4]] = row.videoFreq;
            table.Rows[index][titles[5]] = row.auido1Freq;
            table.Rows[index][titles[6]] = row.audio2Freq;
            table.Rows[index][titles[7]] = (row.isScramble == true) ? "Yes" : "No";
            table.Rows[index][titles[8]] = row.centerFreq;
            table.Rows[index][titles[9]] = row.symbolRate;
            table.Rows[index][titles[10]] = (row.isInvertedSpectrum == true) ? "Yes" : "No";
            table.Rows[index][titles[11]] = row.FEC_Mode;
            table.Rows[index][titles[12]] = (row.isTilt == true) ? "Yes" : "No";
            table.Rows[index][titles[13]] = (row.isInstChk == true) ? "Yes" : "No";
            table.Rows[index][titles[14]] = (row.isAdvancedDigital == true) ? "Yes" : "No";
            table.Rows[index][titles[15]] = (row.isExpert == true) ? "Yes" : "No";
            table.Rows[index][titles[16]] = row.user;
        }

        /// <summary>
        /// Replaces any existing file at filePath; an empty path makes SaveCSV throw.
        /// </summary>
        public void SaveTable()
        {
            CSVFileHelper.SaveCSV(table,filePath);
        }
    }
}
