using System;
using System.Text;
using System.IO;
using System.Data;

namespace SystemEditor
{
    /// <summary>
    /// Writes a DataTable as comma-separated text, one header line and then one line per row.
    /// </summary>
    public class CSVFileHelper
    {
        public static void SaveCSV(DataTable dt,string path)
        {
            // A null table or an empty path is rejected before any file is created or truncated.
            if(dt==null||string.IsNullOrEmpty(path))
            {
                throw new Exception("Table is null or path is error");
            }
            FileInfo fi=new FileInfo(path);

            // FileMode.Create overwrites an existing file, so its old content is lost once this
            // line runs.
            FileStream fs=new FileStream(path,FileMode.Create,FileAccess.Write);
            // UTF-8 without a byte order mark keeps non-ASCII characters, such as in a channel label.
            StreamWriter sw=new StreamWriter(fs,new UTF8Encoding(false));
            try
            {
                //写入列标题
                string data="";
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    data += dt.Columns[i].ColumnName.ToString(); 
                    // Only the first column can match here, because data holds just its name at
                    // that point. A column titled " " therefore gives an empty first header cell.
                    if (data==" ")
                    {
                         data="";
                    }
                    if (i < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                sw.WriteLine(data);

                //写入各行数据
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    data = "";
                    // Values are joined with commas; one that holds a comma, a quote or a line break
                    // is quoted, its quotes doubled, so each line still has Columns.Count cells.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        string value = dt.Rows[i][j].ToString();
                        if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                        {
                            value = "\"" + value.Replace("\"", "\"\"") + "\"";
                        }
                        data += value;
                        if (j < dt.Columns.Count - 1)
                        {
                            data += ",";
                        }
                    }
                    sw.WriteLine(data);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The writer is closed before the stream so that buffered text is flushed into the
                // file.
                sw.Close();
                fs.Close();
            }
        }
    }
}
