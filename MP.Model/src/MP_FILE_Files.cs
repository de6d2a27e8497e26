/*
 * Holds a file's raw bytes with an integer key F_ID and a string FD_ID of the same type as
 * MP_FILE_FileData.FD_ID.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 文件
    /// </summary>
    [Serializable]
    public class MP_FILE_Files
    {
        #region 模型
        private int _f_id;
        /// <summary>
        /// The array is stored by reference, not copied, so edits made through the caller's or the
        /// getter's array change this object's data.
        /// </summary>
        private byte[] _f_data;

        /// <summary>
        /// 文件ID
        /// </summary>
        public int F_ID
        {
            set { _f_id = value; }
            get { return _f_id; }
        }
        ///<summary>
        /// 数据
        /// </summary>
        public byte[] F_Data
        {
            set { _f_data = value; }
            get { return _f_data; }
        }
        private string _fd_id;
        /// <summary>
        /// 文件编号
        /// </summary>
        public string FD_ID
        {
            set { _fd_id = value; }
            get { return _fd_id; }
        }

        #endregion Model

    }
}
