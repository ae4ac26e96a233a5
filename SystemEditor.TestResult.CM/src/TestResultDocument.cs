using System.Windows.Forms;
using SystemEditor.TestResult.AT;

namespace SystemEditor.TestResult.CM
{
    /// <summary>
    /// An opened test result: handed to the first viewer that handles it. An AT result is shown
    /// by TraceViewer in its own process, so it leaves no window here; a CM result is shown in
    /// this document's window.
    /// </summary>
    public class TestResultDocument : IDocument
    {
        TestResultFactory _Factory;
        TestResultView _View;
        string _Filename = string.Empty;

        public event BeforeSaveHandler BeforeSave;
        public event AfterSavedHandler AfterSave;

        public TestResultDocument(TestResultFactory factory)
        {
            _Factory = factory;
            _View = new TestResultView(this);
        }

        public IDocumentFactory Factory { get { return _Factory; } }
        public string Filename { get { return _Filename; } }
        public bool TrackChanges { get; set; }
        public bool Modified { get { return false; } set { } }
        public DocumentView View { get { return _View; } }
        public IPrintSupport PrintSupport { get { return null; } }

        /// <summary>
        /// A file neither viewer handles is refused by the CM view.
        /// </summary>
        public bool Load(string file, OpenDocFlags flags)
        {
            _Filename = file;
            ATTesultViewer at = new ATTesultViewer(file);
            if (at.IsHandled())
                return at.ShowResult();

            _View.Result = new CmTesultView(file, _View, DockStyle.Fill);
            _View.Result.IsHandled();
            // Volt is the default level unit (Settings.LevelUnit), "1" chooses dBm.
            return _View.Result.ShowResult(Extension.Framework.GetSetting("LevelUnit") == "1" ? "dBm" : "dBmV");
        }

        public bool Save(string file)
        {
            return false;
        }
    }

    public class TestResultView : DocumentView
    {
        TestResultDocument _Document;
        public CmTesultView Result;

        public TestResultView(TestResultDocument document)
        {
            _Document = document;
        }

        public override IDocument Document { get { return _Document; } }

        /// <summary>
        /// The converted copy of a legacy result goes with the window.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (Result != null)
                Result.Dispose();
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The test result document type: opens .xml results and the legacy CM types.
    /// </summary>
    public class TestResultFactory : IDocumentFactory
    {
        public string Name { get { return Properties.Resources.TestResult; } }
        public string Description { get { return Properties.Resources.TestResult; } }
        public bool CanCreate { get { return false; } }
        public bool CanSave { get { return false; } }
        public TemplateInfo[] Templates { get { return new TemplateInfo[0]; } }
        public string OpenFilters { get { return Properties.Resources.OpenDocFilters; } }
        public string SaveFilters { get { return string.Empty; } }

        public bool IsSupported(string extension)
        {
            return CmTesultView.IsSupported(extension);
        }

        public IDocument CreateDocument()
        {
            return new TestResultDocument(this);
        }

        public bool SaveAsTemplate(string name, IDocument doc)
        {
            return false;
        }
    }

    /// <summary>
    /// The test result plug-in: registers the document type.
    /// </summary>
    public class Extension : IExtension
    {
        public static ISystemEditor Framework;

        public string Name { get { return Properties.Resources.TestResult; } }
        public string Description { get { return Properties.Resources.TestResult; } }
        public string Company { get { return string.Empty; } }
        public string Version { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        public bool Init(ISystemEditor framework)
        {
            Framework = framework;
            framework.RegisterDocumentFactory(new TestResultFactory());
            return true;
        }

        public bool Term()
        {
            return true;
        }
    }
}
