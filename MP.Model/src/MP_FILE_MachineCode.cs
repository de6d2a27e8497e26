/*
 * Holds a machine code entry as a serializable object: a string ID, the code string and a nullable
 * remaining count.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 机器码
    /// </summary>
    [Serializable]
    public class MP_FILE_MachineCode
    {
        #region 模型
        private string _mc_id;
        private string _mc_code;
        /// <summary>
        /// Nullable, so null (never set) stays distinct from 0; nothing here decrements it or stops
        /// it going below zero.
        /// </summary>
        private int? _mc_readcount;
        /// <summary>
        /// 机器码ID号
        /// </summary>
        public string MC_ID
        {
            set { _mc_id = value; }
            get { return _mc_id; }
        }
        /// <summary>
        /// 机器码
        /// </summary>
        public string MC_Code
        {
            set { _mc_code = value; }
            get { return _mc_code; }
        }
        /// <summary>
        /// 机器码剩余条数
        /// </summary>
        public int? MC_ReadCount
        {
            set { _mc_readcount = value; }
            get { return _mc_readcount; }
        }
        #endregion Model
    }
}
