/*
 * Holds one entry of a test result list: a file name, a type string and a test time. All three are
 * set by the constructor and can be replaced later through the properties. Nothing here checks the
 * values, so null strings are stored as given.
 */
using System;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// 测试数据列表节点
    /// </summary>
    public class TestResultInfo
    {
        private string _fileName;
        private string _type;
        private DateTime _testDateTime;

        public TestResultInfo(string fileName, string type, DateTime testDateTime)
        {
            _fileName = fileName;
            _type = type;
            _testDateTime = testDateTime;
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 测试时间
        /// </summary>
        public DateTime TestDateTime
        {
            get { return _testDateTime; }
            set { _testDateTime = value; }
        }
    }
}
