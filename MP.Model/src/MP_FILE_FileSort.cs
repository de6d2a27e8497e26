/*
 * Describes one file category as a serializable object: its string ID, name, creation date, parent
 * ID and a permission given both as a number and as text.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 文件分类表
    /// </summary>
    [Serializable]
    public class MP_FILE_FileSort
    {
        #region 模型
        private string _fs_id;
        private string _fs_sortname;
        private DateTime? _fs_date;
        /// <summary>
        /// FS_FID has the same string type as FS_ID, so one category can point to another as its
        /// parent; nothing here checks that the parent exists.
        /// </summary>
        private string _fs_fid;
        /// <summary>
        /// Nullable, so a category with no permission set reads null; FS_Power carries the text
        /// form and is not derived from this value.
        /// </summary>
        private int? _fs_powerid;
        private string _fs_power;
        /// <summary>
        /// 文件分类ID
        /// </summary>
        public string FS_ID
        {
            set { _fs_id = value; }
            get { return _fs_id; }
        }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string FS_SortName
        {
            set { _fs_sortname = value; }
            get { return _fs_sortname; }
        }
        /// <summary>
        /// 创建分类时间
        /// </summary>
        public DateTime? FS_Date
        {
            set { _fs_date = value; }
            get { return _fs_date; }
        }
        /// <summary>
        /// 父级ID
        /// </summary>
        public string FS_FID
        {
            set { _fs_fid = value; }
            get { return _fs_fid; }
        }
        /// <summary>
        /// 权限id
        /// </summary>
        public int? FS_PowerID
        {
            set { _fs_powerid = value; }
            get { return _fs_powerid; }
        }
        /// <summary>
        /// 权限id，文字话
        /// </summary>
        public string FS_Power
        {
            set { _fs_power = value; }
            get { return _fs_power; }
        }
        #endregion Model

    }
}
