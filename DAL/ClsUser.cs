/*
 * Looks up a user row in Xt_User by user name and stored password.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 用户 Xt_User
    /// </summary>
    public class ClsUser
    {
        /// <summary>
        /// All queries go through this connection helper, which belongs to this instance.
        /// </summary>
        private ClsCN oCN = new ClsCN();

        /// <summary>
        /// 用户名和密码都对时返回该用户的行，否则返回没有行的表（查询出错返回 null）。
        /// sPsd 是 ClsPub.StrToPsd 之后的密码，和表里存的形式相同
        /// </summary>
        public DataSet CheckMainID(string sUserName, string sPsd)
        {
            SqlParameter[] oParams = {
                MySqlParameter.CreateSqlParamter("@HUserName", SqlDbType.NVarChar, ClsPub.isStrNull(sUserName)),
                MySqlParameter.CreateSqlParamter("@HPassWord", SqlDbType.NVarChar, ClsPub.isStrNull(sPsd)) };
            // Both values must match exactly. If several rows share the same name and password,
            // all of them are returned.
            return oCN.RunProcReturn("select HItemID,HUserName from Xt_User where HUserName=@HUserName and HPassWord=@HPassWord", oParams, "Xt_User");
        }
    }
}
