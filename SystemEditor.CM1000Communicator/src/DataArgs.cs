/*
 * Carries a received byte buffer from the link to tasks, together with a count that is clamped to
 * the buffer's length.
 */
using System;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// CM1000向task传递数据时的参数
    /// </summary>
    public class DataArgs
    {
        /// <summary>
        /// 数据
        /// </summary>
        public byte[] Buffer;

        private int _count;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="count">数据数量</param>
        public DataArgs(byte[] buffer, int count)
        {
            this.Buffer = buffer;
            // Buffer is assigned before Count so that the Count setter can clamp against it.
            this.Count = count;
        }

        /// <summary>
        /// 数据数量
        /// </summary>
        public int Count
        {
            get { return _count; }
            // A count larger than the buffer is cut to its length: a count of 15 on a 10-byte
            // buffer is stored as 10, and a null buffer always gives 0.
            set
            {
                if (Buffer == null)
                {
                    _count = 0;
                }
                else if (value < Buffer.Length)
                {
                    _count = value;
                }
                else
                {
                    _count = Buffer.Length;
                }
            }
        }
    }
}
