/*
 * Pairs an integer secrecy-level ID with its name as a serializable object; ID reads 0 until set,
 * while the name starts null.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 密级表
    /// </summary>
    [Serializable]
    public  class MP_FILE_SecrecyLeve
    {
        #region 模型
        /// <summary>
        /// FD_SecrecyLevelID on MP_FILE_FileData is int?, not int.
        /// </summary>
        private int _id;
        private string _secrecyleve;

        /// <summary>
        /// 密级ID
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 名字
        /// </summary>
        public string SecrecyLeve
        {
            set { _secrecyleve = value; }
            get { return _secrecyleve; }
        }
        #endregion Model
    }
}
