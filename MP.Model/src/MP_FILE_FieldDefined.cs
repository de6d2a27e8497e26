/*
 * Pairs a field name with its display text as a serializable object; both properties are plain
 * strings that start as null and accept any value, including null or empty, without checks.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 字段定义表
    /// </summary>
    [Serializable]
    public class MP_FILE_FieldDefined
    {
        #region 模型
        private string _fde_fieldname;
        private string _fde_displaytext;

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FDE_FieldName
        {
            set { _fde_fieldname = value; }
            get { return _fde_fieldname; }
        }
        /// <summary>
        /// 字段说明
        /// </summary>
        public string FDE_DisplayText
        {
            set { _fde_displaytext = value; }
            get { return _fde_displaytext; }
        }
        #endregion Model

    }
}
