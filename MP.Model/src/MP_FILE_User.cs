/*
 * Holds one user's ID, name, password and state flag as a serializable object with plain get/set
 * properties.
 */
using System;

namespace MP.Model
{
    /// <summary>
    /// 用户以及用户权限
    /// </summary>
    [Serializable]
    public class MP_FILE_User
    {
        #region 模型
        /// <summary>
        /// The user ID is a string, matching the string FD_UploaderID on MP_FILE_FileData.
        /// </summary>
        private string _u_userid;
        private string _u_username;
        private string _u_password;
        /// <summary>
        /// The initializer makes U_State read true, not the bool default false, on every newly
        /// constructed instance until a caller sets it.
        /// </summary>
        private bool _u_state = true;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string U_UserID
        {
            set { _u_userid = value; }
            get { return _u_userid; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string U_UserName
        {
            set { _u_username = value; }
            get { return _u_username; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string U_PassWord
        {
            set { _u_password = value; }
            get { return _u_password; }
        }
        /// <summary>
        /// 用户状态
        /// </summary>
        public bool U_State
        {
            set { _u_state = value; }
            get { return _u_state; }
        }
        #endregion Model
    }
}
