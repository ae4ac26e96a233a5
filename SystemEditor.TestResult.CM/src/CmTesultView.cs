/*
 * Shows a test result file in a web browser by pointing it at a local HTML reporter page with
 * query parameters. A caller constructs the control with a data path, then must call the instance
 * IsHandled(), which caches its answer, before ShowResult. ShowResult converts legacy extensions
 * through CmResultHandler, picks a reporter file under SubFolder, and navigates either the
 * embedded or an external browser. A converted copy's path is kept in RemoveOnDispose and deleted
 * on Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Web;

namespace SystemEditor.TestResult.CM
{
    public partial class CmTesultView : UserControl, IDisposable
    {
        /// <summary>
        /// Set only by the instance IsHandled(); ShowResult throws while it is false.
        /// </summary>
        private bool isHandled;

        public static bool IsHandled(string path)
        {
            return CmResultHandler.IsHandled(path);
        }

        /// <summary>
        /// Ends with a separator so file names can be appended by plain concatenation, as Play and
        /// ShowResult do.
        /// </summary>
        public static string SubFolder = Path.Combine("Flashes", "cm2000") + Path.DirectorySeparatorChar;

        public static bool IsSupported(string extension)
        {
            // Case-insensitive, so ".XML" also passes.
            if (string.Compare(extension, ".xml", true) == 0)
            {
                return true;
            }

            if (CmResultHandler.LegacyTypes.ContainsKey(extension.ToUpper()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When set, Play navigates this browser instead of the embedded one.
        /// </summary>
        public WebBrowser externalWebBrower;

        private string dataFilePath = string.Empty;
        /// <summary>
        /// Set only when ShowResult produced a converted copy.
        /// </summary>
        public string RemoveOnDispose = string.Empty;

        public CmTesultView(string dataFilePath, Control parent, System.Windows.Forms.DockStyle type)
        {
            this.Parent = parent;
            this.Dock = type;

            this.dataFilePath = dataFilePath;
            // Parent and Dock are already applied when this throws.
            if (string.IsNullOrEmpty(dataFilePath))
            {
                throw new Exception("Path is error!");
            }

            InitializeComponent();
        }

        public bool IsHandled()
        {
            return isHandled = CmResultHandler.IsHandled(this.dataFilePath);
        }

        public bool ShowResult(string levelUnit)
        {
            if (!isHandled)
            {
                throw new Exception("Can't to handle this file");
            }

            string baseFolder = Path.GetDirectoryName(Application.ExecutablePath);
            string extension = Path.GetExtension(dataFilePath).ToUpper();

            // After conversion, every later step, including the error message and displayed name,
            // uses the converted path.
            if (CmResultHandler.LegacyTypes.ContainsKey(extension))
            {
                string target = CmResultHandler.LegacyTypes[extension];
                this.dataFilePath = CmResultHandler.ConvertTestResult(this.dataFilePath, target);
                // A null path means the conversion failed; no message is shown here.
                if (this.dataFilePath == null) return false;

                this.RemoveOnDispose = this.dataFilePath;
            }

            string reporter = CmResultHandler.GetCM2000TestResultType(this.dataFilePath);

            // The reporter resolves to the executable folder plus SubFolder plus the returned
            // name; a null name or missing file shows the error instead.
            if (reporter != null) reporter = Path.Combine(baseFolder, CmTesultView.SubFolder + reporter);
            if (reporter == null || !File.Exists(reporter))
            {
                string message = string.Format(Properties.Resources.ReporterNotSupported, this.dataFilePath);
                MessageBox.Show(message, Properties.Resources.TestResult, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                this.Play(reporter, this.dataFilePath, Path.GetFileName(this.dataFilePath), levelUnit);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.ReporterNotSupported, Properties.Resources.TestResult, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void Dispose()
        {
            if (!string.IsNullOrEmpty(this.RemoveOnDispose))
            {
                try
                {
                    File.Delete(this.RemoveOnDispose);
                }
                catch {
                    //Ignore if cannot delete
                }
            }
            // Lets base disposal run once even when reached again through Dispose(bool).
            if (!IsDisposed)
                base.Dispose();
        }

        #region private method
        private void Play(string movie, string filename, string levelUnit)
        {
            this.Play(movie, filename, null, levelUnit);
        }

        private void Play(string movie, string fileName, string displayName, string levelUnit)
        {
            var baseFolder1 = AppDomain.CurrentDomain.BaseDirectory; 

            var baseFolder2 = baseFolder1 + SubFolder;

            string reportFile = Path.GetFileName(fileName);

            // Only the full path is URL-encoded; the other values go in as they are.
            var fileName1 = HttpUtility.UrlEncode(fileName);

            string displayName1 = displayName ?? Path.GetFileName(reportFile);

            // For fileName C:\r\a.xml and levelUnit mm this ends in
            // index.html?f=C%3a%5cr%5ca.xml&d=a.xml&o=a.xml&u=mm.
            var url2 = $@"{baseFolder2}index.html?f={fileName1}&d={displayName1}&o={reportFile}&u={levelUnit}";

            if (this.externalWebBrower == null)
            {
                this.webBrowser.Navigate(url2);
            }
            else
            {
                this.externalWebBrower.Navigate(url2);
            }

        }

        #endregion 
    }
}
