/*
 * Carries the descriptive record of one document as a serializable object of get/set properties
 * with no logic. Several lookups are kept twice, as an ID and as a display name (location, secrecy
 * level, sort, uploader), and since each setter only stores its own field, the class does not keep
 * a pair in step. Size, version and document numbers are strings, while the integer IDs and both
 * dates are nullable so an unset value reads null. Unlike View_MP_FILE_FileData it has no F_Data
 * byte array.
 */
using System;


namespace MP.Model
{
    /// <summary>
    /// 涉密文档数据
    /// </summary>
    [Serializable]
    public class MP_FILE_FileData
    {
        #region 模型
        /// <summary>
        /// The document key is a string; the same property name and type, FD_ID, also appear on
        /// MP_FILE_Files and View_MP_FILE_FileData.
        /// </summary>
        private string _fd_id;
        private string _fd_filename;
        private string _fd_extension;
        /// <summary>
        /// Size is free text, not a number, so comparing or summing sizes needs parsing first; as
        /// strings, "900" sorts after "1000" because '9' comes after '1'.
        /// </summary>
        private string _fd_filesize;
        /// <summary>
        /// Nullable so that a document without a location reads null instead of 0; FD_Location
        /// holds the matching name and is set separately.
        /// </summary>
        private int? _fd_locationid;
        private string _fd_location;
        /// <summary>
        /// As with the location, this nullable ID and the FD_SecrecyLevel name are separate fields;
        /// MP_FILE_SecrecyLeve.ID is a plain int, so a null here has no counterpart there.
        /// </summary>
        private int? _fd_secrecylevelid;
        private string _fd_secrecylevel;
        private string _fd_version;
        private string _fd_num;
        /// <summary>
        /// Uses the FS_ prefix and string type of MP_FILE_FileSort.FS_ID rather than the FD_ prefix
        /// of the other fields in this class.
        /// </summary>
        private string _fs_id;
        private string _fs_sortname;
        private string _fd_uploaderid;
        private string _fd_uploader;
        /// <summary>
        /// Upload and creation dates are nullable, so an unset date reads null rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _fd_uploaddate;
        private string _fd_other;
        private string _fd_remark;
        private string _fd_content;
        private DateTime? _fd_creatdate;
        /// <summary>
        /// Kept apart from FD_Num; both are strings with no format check.
        /// </summary>
        private string _fd_handnum;
        /// <summary>
        /// 文档ID
        /// </summary>
        public string FD_ID
        {
            set { _fd_id = value; }
            get { return _fd_id; }
        }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FD_FileName
        {
            set { _fd_filename = value; }
            get { return _fd_filename; }
        }
        /// <summary>
        /// 文件后缀名
        /// </summary>
        public string FD_Extension
        {
            set { _fd_extension = value; }
            get { return _fd_extension; }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string FD_FileSize
        {
            set { _fd_filesize = value; }
            get { return _fd_filesize; }
        }
        /// <summary>
        /// 所在位置地区ID
        /// </summary>
        public int? FD_LocationID
        {
            set { _fd_locationid = value; }
            get { return _fd_locationid; }
        }
        /// <summary>
        /// 地区名字
        /// </summary>
        public string FD_Location
        {
            set { _fd_location = value; }
            get { return _fd_location; }
        }
        /// <summary>
        /// 密级ID
        /// </summary>
        public int? FD_SecrecyLevelID
        {
            set { _fd_secrecylevelid = value; }
            get { return _fd_secrecylevelid; }
        }
        /// <summary>
        /// 密级名称
        /// </summary>
        public string FD_SecrecyLevel
        {
            set { _fd_secrecylevel = value; }
            get { return _fd_secrecylevel; }
        }
        /// <summary>
        /// 版本
        /// </summary>
        public string FD_Version
        {
            set { _fd_version = value; }
            get { return _fd_version; }
        }
        /// <summary>
        /// 文号
        /// </summary>
        public string FD_Num
        {
            set { _fd_num = value; }
            get { return _fd_num; }
        }
        /// <summary>
        /// 文字分类ID
        /// </summary>
        public string FS_ID
        {
            set { _fs_id = value; }
            get { return _fs_id; }
        }
        /// <summary>
        /// 文件分类名称
        /// </summary>
        public string FS_SortName
        {
            set { _fs_sortname = value; }
            get { return _fs_sortname; }
        }
        /// <summary>
        /// 上传人ID
        /// </summary>
        public string FD_UploaderID
        {
            set { _fd_uploaderid = value; }
            get { return _fd_uploaderid; }
        }
        /// <summary>
        /// 上传人
        /// </summary>
        public string FD_Uploader
        {
            set { _fd_uploader = value; }
            get { return _fd_uploader; }
        }
        /// <summary>
        /// 上传时间
        /// </summary>
        public DateTime? FD_UploadDate
        {
            set { _fd_uploaddate = value; }
            get { return _fd_uploaddate; }
        }
        /// <summary>
        /// 其他
        /// </summary>
        public string FD_Other
        {
            set { _fd_other = value; }
            get { return _fd_other; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string FD_Remark
        {
            set { _fd_remark = value; }
            get { return _fd_remark; }
        }
        /// <summary>
        /// 内容摘要
        /// </summary>
        public string FD_Content
        {
            set { _fd_content = value; }
            get { return _fd_content; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? FD_CreatDate
        {
            set { _fd_creatdate = value; }
            get { return _fd_creatdate; }
        }
        /// <summary>
        /// 交接文件编号
        /// </summary>
        public string FD_HandNum
        {
            set { _fd_handnum = value; }
            get { return _fd_handnum; }
        }
        #endregion Model

    }
}
