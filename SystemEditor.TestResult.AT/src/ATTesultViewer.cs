/*
 * Decides whether a file is an AT test result and opens it in an external viewer. IsHandled
 * accepts only `.xml` files whose name ends in a recognised type token; ShowResult then starts
 * `TraceViewer.exe` from an `ATTraceView` folder beside the running assembly. Both read the path
 * given to the constructor.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace SystemEditor.TestResult.AT
{
    public class ATTesultViewer
    {
        string filePath = string.Empty;

        public ATTesultViewer(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// 检查文件是否可以用此插件打开。如果是， true; 否则 false
        /// </summary>
        public bool IsHandled()
        {
            string ext = System.IO.Path.GetExtension(filePath);

            // The extension match ignores case, and the name check runs only once the extension is
            // `.xml`.
            return string.Compare(ext, ".xml", true) == 0 && IsATTestResultType(filePath);
        }

        /// <summary>
        /// 显示信息。如果有依赖界面，返回 true; 否则 false
        /// </summary>
        public bool ShowResult()
        { 
            // 打开程序通过使用绝对路径，允许软件可以作为插件运行在不同的目录下
			string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string exeFielPath = Path.Combine(dir, "ATTraceView", "TraceViewer.exe");

			ProcessStartInfo ps = new ProcessStartInfo();
			ps.FileName = exeFielPath;
			// Quoting keeps a path containing spaces as a single argument.
			ps.Arguments = "\"" + filePath + "\"";
			ps.UseShellExecute = false;

			Process.Start(ps);

            // The viewer runs as its own process and is not waited on, so false reports that no
            // host UI depends on it.
            return false;
        }
        bool IsATTestResultType(string filename)
        {
            filename = Path.GetFileNameWithoutExtension(filename);

            // For example, `run.sm1[2].xml` becomes `run.sm1[2]`, whose last segment `sm1[2]` is
            // cut at `[` to `sm1` and accepted; `sm1.xml` has no dot left and is rejected.
            string[] ss = filename.Split('.');
            if (ss.Length > 1)
            {
                string ext = ss[ss.Length - 1];
                int i = ext.IndexOf('[');
                if (i >= 0)
                {
                    ext = ext.Substring(0, i);
                }

                switch (ext.ToLower())
                {
                    case "sm1":
                    case "sm2":
                    case "sm6":
                    case "ni":
                    case "ifr":
                    case "hum":
                    case "tdma":
                    case "dm":
                    case "dcp":
                    case "bas":
                    case "vid":
                    case "systemsweep":
                    case "sa":
                    case "qam":
                    case "auto":
                    case "dom":
                    case "ss":
                        return true;
                    default:
                        break;
                }
            }

            return false;
        }
    }
}
