namespace SystemEditor.FileService.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SystemEditor.FileService.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找类似 Bytes 的本地化字符串。
        /// </summary>
        internal static string Bytes
        {
            get
            {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似  Source file Cannot be copied 的本地化字符串。
        /// </summary>
        internal static string CannotCopyFile
        {
            get
            {
                return ResourceManager.GetString("CannotCopyFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 File of huge Size cannot be copied. 的本地化字符串。
        /// </summary>
        internal static string CannotCopyLargeFile
        {
            get
            {
                return ResourceManager.GetString("CannotCopyLargeFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 You cannot copy a folder to his sub folder. 的本地化字符串。
        /// </summary>
        internal static string CannotCopyToSubFolder
        {
            get
            {
                return ResourceManager.GetString("CannotCopyToSubFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Target file cannot be created 的本地化字符串。
        /// </summary>
        internal static string CannotCreateTarget
        {
            get
            {
                return ResourceManager.GetString("CannotCreateTarget", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Read-Only file cannot be deleted by copy oerpation. The file might be Read-Only or access denied. 的本地化字符串。
        /// </summary>
        internal static string CannotDeleteExisting
        {
            get
            {
                return ResourceManager.GetString("CannotDeleteExisting", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 File cannot be deleted.
        ///The file might be Read-Only or access denied. 的本地化字符串。
        /// </summary>
        internal static string CannotDeleteFile
        {
            get
            {
                return ResourceManager.GetString("CannotDeleteFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Cannot enumerate files. The file might be damaged or access denied. 的本地化字符串。
        /// </summary>
        internal static string CannotEnumFiles
        {
            get
            {
                return ResourceManager.GetString("CannotEnumFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Cannot move file 的本地化字符串。
        /// </summary>
        internal static string CannotMoveFile
        {
            get
            {
                return ResourceManager.GetString("CannotMoveFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似  File Cannot Be Opened From 的本地化字符串。
        /// </summary>
        internal static string CannotOpenFileBecause
        {
            get
            {
                return ResourceManager.GetString("CannotOpenFileBecause", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Target folder contains read only file cannot be overwriten. The file might be Read-Only or access denied. 的本地化字符串。
        /// </summary>
        internal static string CannotOverwirte
        {
            get
            {
                return ResourceManager.GetString("CannotOverwirte", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Source file cannot be read 的本地化字符串。
        /// </summary>
        internal static string CannotReadSource
        {
            get
            {
                return ResourceManager.GetString("CannotReadSource", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Source file cannot be rename to new name 的本地化字符串。
        /// </summary>
        internal static string CannotRenameFileTo
        {
            get
            {
                return ResourceManager.GetString("CannotRenameFileTo", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Target file cannot be writed to 的本地化字符串。
        /// </summary>
        internal static string CannotWriteTarget
        {
            get
            {
                return ResourceManager.GetString("CannotWriteTarget", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Copying 的本地化字符串。
        /// </summary>
        internal static string Copying
        {
            get
            {
                return ResourceManager.GetString("Copying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Copy{0}Of_{1} 的本地化字符串。
        /// </summary>
        internal static string CopyNumOfFilename
        {
            get
            {
                return ResourceManager.GetString("CopyNumOfFilename", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Deleting 的本地化字符串。
        /// </summary>
        internal static string Deleting
        {
            get
            {
                return ResourceManager.GetString("Deleting", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Confirm file delete 的本地化字符串。
        /// </summary>
        internal static string DeletingConfirmContent
        {
            get
            {
                return ResourceManager.GetString("DeletingConfirmContent", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Delete Read-Only file - 的本地化字符串。
        /// </summary>
        internal static string DeletingReadOnlyContent
        {
            get
            {
                return ResourceManager.GetString("DeletingReadOnlyContent", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Downloading 的本地化字符串。
        /// </summary>
        internal static string Downloading
        {
            get
            {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Cannot write to file. The file might be damaged. 的本地化字符串。
        /// </summary>
        internal static string FileCorrupted
        {
            get
            {
                return ResourceManager.GetString("FileCorrupted", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 File name required. 的本地化字符串。
        /// </summary>
        internal static string FilenameRequired
        {
            get
            {
                return ResourceManager.GetString("FilenameRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 FileService 的本地化字符串。
        /// </summary>
        internal static string FileServiceName
        {
            get
            {
                return ResourceManager.GetString("FileServiceName", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Browse For Folder 的本地化字符串。
        /// </summary>
        internal static string FolderDlgTitle
        {
            get
            {
                return ResourceManager.GetString("FolderDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 From {0} 的本地化字符串。
        /// </summary>
        internal static string FromFormat
        {
            get
            {
                return ResourceManager.GetString("FromFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 From {0} To
        ///    {1} 的本地化字符串。
        /// </summary>
        internal static string FromToFormat
        {
            get
            {
                return ResourceManager.GetString("FromToFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 G Bytes/s 的本地化字符串。
        /// </summary>
        internal static string GBytes
        {
            get
            {
                return ResourceManager.GetString("GBytes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Invalid Filename 的本地化字符串。
        /// </summary>
        internal static string InvalidFilename
        {
            get
            {
                return ResourceManager.GetString("InvalidFilename", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 K Bytes/s 的本地化字符串。
        /// </summary>
        internal static string KBytes
        {
            get
            {
                return ResourceManager.GetString("KBytes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 M Bytes/s 的本地化字符串。
        /// </summary>
        internal static string MBytes
        {
            get
            {
                return ResourceManager.GetString("MBytes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Message 的本地化字符串。
        /// </summary>
        internal static string MessageCaption
        {
            get
            {
                return ResourceManager.GetString("MessageCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Moving 的本地化字符串。
        /// </summary>
        internal static string Moving
        {
            get
            {
                return ResourceManager.GetString("Moving", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 NA 的本地化字符串。
        /// </summary>
        internal static string NA
        {
            get
            {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Target file with the same name is existing.
        ///Overwrite it? 的本地化字符串。
        /// </summary>
        internal static string OverwriteExisting
        {
            get
            {
                return ResourceManager.GetString("OverwriteExisting", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 (Bitmap) 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ParentFolder
        {
            get
            {
                object obj = ResourceManager.GetObject("ParentFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 Preparing copy the file 的本地化字符串。
        /// </summary>
        internal static string PrepareCopyFile
        {
            get
            {
                return ResourceManager.GetString("PrepareCopyFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Preparing move the file 的本地化字符串。
        /// </summary>
        internal static string PrepareMoveFile
        {
            get
            {
                return ResourceManager.GetString("PrepareMoveFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Approximately {0} hour {1} minutes left 的本地化字符串。
        /// </summary>
        internal static string RemainedHourAndMinutes
        {
            get
            {
                return ResourceManager.GetString("RemainedHourAndMinutes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Approximately {0} minutes left 的本地化字符串。
        /// </summary>
        internal static string RemainedMinutes
        {
            get
            {
                return ResourceManager.GetString("RemainedMinutes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Approximately {0} seconds left 的本地化字符串。
        /// </summary>
        internal static string RemainedSeconds
        {
            get
            {
                return ResourceManager.GetString("RemainedSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Simplex file system 的本地化字符串。
        /// </summary>
        internal static string SimplexFileSystem
        {
            get
            {
                return ResourceManager.GetString("SimplexFileSystem", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Unexpected error occurred 的本地化字符串。
        /// </summary>
        internal static string UnexpectedErrorOccurred
        {
            get
            {
                return ResourceManager.GetString("UnexpectedErrorOccurred", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Unkown 的本地化字符串。
        /// </summary>
        internal static string UnkownError
        {
            get
            {
                return ResourceManager.GetString("UnkownError", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Uploading 的本地化字符串。
        /// </summary>
        internal static string Uploading
        {
            get
            {
                return ResourceManager.GetString("Uploading", resourceCulture);
            }
        }
    }
}
