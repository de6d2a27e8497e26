/*
 * Holds a sort entry with an integer ID, a name and a field name string, as a serializable object
 * of plain properties.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 属于表示涉密文档的视图
    /// </summary>
    [Serializable]
    public class MP_FILE_Sort
    {
        #region 模型
        private int _sortid;
        private string _sortname;
        /// <summary>
        /// FieldName is a plain string; no code here checks it against
        /// MP_FILE_FieldDefined.FDE_FieldName or any other list of names.
        /// </summary>
        private string _fieldname;

        /// <summary>
        /// 种类ID
        /// </summary>
        public int SortID
        {
            set { _sortid = value; }
            get { return _sortid; }
        }
        /// <summary>
        /// 名字
        /// </summary>
        public string SortName
        {
            set { _sortname = value; }
            get { return _sortname; }
        }
        /// <summary>
        /// 对应 问的字段名
        /// </summary>
        public string FieldName
        {
            set { _fieldname = value; }
            get { return _fieldname; }
        }
        #endregion Model

    }
}
