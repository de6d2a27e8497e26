/*
 * Holds one company as a serializable pair of an integer ID and a name, with plain get/set
 * properties and no validation.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 公司表
    /// </summary>
    [Serializable]
    public class MP_FILE_Company
    {
        #region 模型
        private string _cp_companyname;
        /// <summary>
        /// Being a non-nullable int, CP_ID reads 0 until it is assigned.
        /// </summary>
        private int _cp_id;

        /// <summary>
        /// 公司名
        /// </summary>
        public string CP_CompanyName
        {
            set { _cp_companyname = value; }
            get { return _cp_companyname; }
        }
        /// <summary>
        /// 公司ID
        /// </summary>
        public int CP_ID
        {
            set { _cp_id = value; }
            get { return _cp_id; }
        }
        #endregion Model
    }
}
