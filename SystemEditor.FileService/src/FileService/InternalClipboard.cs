using System;
using System.Windows.Forms;

// Represents the internal clipboard handler
namespace SystemEditor.FileService {
    /// <summary>
    /// Handles the actions of the framework internal clipboard.
    /// Calls static methods of System.Windows.Forms.Clipboard to 
    /// perform actions
    /// </summary>
    public class InternalClipboard
    {
        /// <summary>
        /// Reprents the static instance of the data object instance
        /// </summary>
        static IDataObject _DataObject = null;
        
        /// <summary>
        /// Handles when the clipboard changes to raise DataChanged event
        /// </summary>
        public static event System.EventHandler DataChanged;
        
        /// <summary>
        /// Sets the clipboard to contain the specified data object
        /// </summary>
        /// <param name="data"></param>
        public static void SetDataObject(IDataObject data)
        {
            // Replaces the whole stored object, not just one format. Listeners are notified even
            // when data is null.
            _DataObject = data;
            if (DataChanged != null)
                DataChanged(null, null);
        }
        
        /// <summary>
        /// Gets a data object that represents the data currently 
        /// in the clipboard
        /// </summary>
        /// <returns></returns>
        public static IDataObject GetDataObject()
        {
            return _DataObject;
        }
        
        /// <summary>
        /// Determines whether the data object contained in the clipboard is in 
        /// the specified format
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static bool GetDataPresent(string format)
        { 
            // An empty clipboard reports no format as present instead of throwing.
            if (_DataObject == null) return false;
            return _DataObject.GetDataPresent(format); 
        }
        
        /// <summary>
        /// Determines whether the data object contained in the clipboard is in
        /// the specified format
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool GetDataPresent(Type type)
        { 
            if(_DataObject == null) return false;
            return _DataObject.GetDataPresent(type); 
        }
        
        /// <summary>
        /// Retrieves the data currently placed in the clipboard and is in 
        /// the specified format
        /// </summary>
        /// <param name="format"></param>
        public static object GetData(string format)
        { 
            // With nothing stored, this returns the boxed bool false, not null, so callers that
            // cast the result must allow for that.
            if(_DataObject == null) return false;
            return _DataObject.GetData(format); 
        }
        
        /// <summary>
        /// Retrieves the data currently placed in the clipbboard and is in
        /// the specified format
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object GetData(Type type)
        {
            if (_DataObject == null) return false;
            return _DataObject.GetData(type);
        }
        
        /// <summary>
        /// Places data in the clipboard using the specified data format
        /// </summary>
        /// <param name="format"></param>
        /// <param name="data"></param>
        public static void SetData(string format, object data)
        {
            // The first SetData creates a DataObject, so later calls add formats to that same
            // object.
            if (_DataObject == null) _DataObject = new DataObject();
            _DataObject.SetData(format, data);
            // DataChanged always passes null as sender and null as args, so handlers must not read
            // either one.
            if (DataChanged != null) DataChanged(null, null);
        }
        
        /// <summary>
        /// Places data in the clipboard
        /// </summary>
        /// <param name="data"></param>
        public static void SetData(object data)
        { 
            if (_DataObject == null) _DataObject = new DataObject();
            _DataObject.SetData(data);
            if (DataChanged != null)
                DataChanged(null, null);
        }
        
        /// <summary>
        /// Removes the contents of the clipboard
        /// </summary>
        public static void Clear()
        {
            // Clearing drops the stored object. GetDataPresent then returns false and GetData
            // returns false until new data is set.
            _DataObject = null;
            if (DataChanged != null) DataChanged(null, null);
        }
    }
}
