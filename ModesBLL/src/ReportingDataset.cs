/*
 * Builds a DataSet that feeds report generation. AppendTableFromProperties adds one single-row
 * table per PropertyGrid-ready object, with every property value stored as formatted text plus a
 * boolean column that carries the object's ShouldBeShown flag. SetReportImage adds a separate
 * table holding a picture encoded as JPEG bytes. Each table is added to the set as soon as it is
 * built. Table names come from each object's ToString and from a fixed image name, so they must
 * differ between calls, because DataSet rejects duplicate table names.
 */
using System;
using System.Data;
using ObroTo.Attributes;
using ObroTo;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace ModesBLL
{
    public class ReportingDataset : DataSet
    {
        public ReportingDataset(String dataSetName) : base(dataSetName)
        {
            // Constructor that sets the dataset name.
        }

        /// <summary>
        /// A null argument adds nothing. For example, an object whose ToString gives "Info" and
        /// which has Identifier and Comment properties yields table "Info" with string columns
        /// Identifier and Comment plus a bool column ShowInfo.
        /// </summary>
        public void AppendTableFromProperties(IPropertiesBLL iProps)
        {
            if (iProps != null) {
                DataTable tbl = new DataTable(iProps.ToString());
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(iProps);

                DataColumn col;

                foreach (PropertyDescriptor prop in props) {
                    col = new DataColumn(prop.Name, typeof(string));
                    // The caption attached to each column comes from the property's attributes, so
                    // reports can show a label instead of the raw property name.
                    col.Caption = CaptionAttribute.GetStandardLabelCaption(prop);
                    tbl.Columns.Add(col);
                }

                // The flag column's name is built from the table name, so each table's visibility
                // flag has a distinct name.
                DataColumn toShowCol = new DataColumn("Show" + tbl.TableName, typeof(bool));
                tbl.Columns.Add(toShowCol);

                base.Tables.Add(tbl);

                DataRow row = tbl.NewRow();

                if (row != null) {

                    String value;
                    foreach (PropertyDescriptor prop in props) {
                        // Each value goes through the property's Format attribute before being
                        // stored as text, so dates or numbers keep their display formatting in the
                        // report.
                        value = FormatAttribute.GetPropertyFormattedValue(prop, iProps);
                        row[prop.Name] = value;
                    }

                    row["Show" + tbl.TableName] = iProps.ShouldBeShown;

                    tbl.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Encodes the image as JPEG in memory and stores the bytes in a one-row table
        /// "ModesBLL.Image", column "Image".
        /// </summary>
        public void SetReportImage(Image reportImage)
        {
            // provide for buffer safety & adequacy - width of image by x lines plus header buffer.
            int bufferSize = reportImage.Size.Width * reportImage.Size.Height + 2048;

            // The initial capacity is width times height plus 2048. A 1024×727 image gives 744,448
            // + 2048 = 746,496 bytes, and the stream grows if the JPEG needs more.
            MemoryStream stream = new MemoryStream(bufferSize);
            reportImage.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            stream.Flush();

            DataColumn bytes = new DataColumn("Image", System.Type.GetType("System.Byte[]"));
            DataTable tbl = new DataTable("ModesBLL.Image");
            tbl.Columns.Add(bytes);

            base.Tables.Add(tbl);
            DataRow reportImageRow = tbl.NewRow();

            //
            // Insert buffer into dataset table
            //

            reportImageRow[bytes.ColumnName] = stream.GetBuffer();
            base.Tables[tbl.TableName].Rows.Add(reportImageRow);
            // Marks the new row as unchanged once it is in the table.
            reportImageRow.AcceptChanges();
            stream.Close();
        }
    }
}
