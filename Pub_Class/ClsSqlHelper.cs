/*
 * Wraps one SqlConnection per instance, opened only when first needed. Every execute goes through
 * GetCommand, which opens the connection and binds the current transaction if there is one.
 * Outside a transaction the connection is closed after each call; after BeginTran it stays open
 * until Commit or RollBack, and both of those clear the transaction and close it. RunProc lets
 * errors propagate, while RunProcReturn stores the message in ClsPub.sExeReturnInfo and returns
 * null, so callers must check its result for null.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Pub_Class
{
    /// <summary>
    /// SQL Server 访问。连接来自程序目录 HXErp.ini 的 [Erp] 节；子类在构造后改写 sServer 等字段，
    /// 所以连接串在连接时才拼。BeginTran 之后的 RunProc / RunProcReturn 都在同一事务里执行。
    /// </summary>
    public class ClsSqlHelper
    {
        public string sServer;
        public string sDataBase;
        public string sUser;
        public string sPassword;
        private SqlConnection oCn;
        private SqlTransaction oTran;

        public ClsSqlHelper()
        {
            // Each setting reads the INI file again. A missing key leaves the not-found text in
            // the field, and that text is then put into the connection string.
            sServer = ClsIni.ReadIni("Erp", "Server", ClsPub.AppPath + "\\HXErp.ini");
            sDataBase = ClsIni.ReadIni("Erp", "DataBase", ClsPub.AppPath + "\\HXErp.ini");
            sUser = ClsIni.ReadIni("Erp", "UserName", ClsPub.AppPath + "\\HXErp.ini");
            sPassword = ClsIni.ReadIni("Erp", "PassWord", ClsPub.AppPath + "\\HXErp.ini");
        }

        #region 连接
        private SqlCommand GetCommand(string sSQL, SqlParameter[] oParams)
        {
            // The connection string is built on first use, so fields changed after construction
            // but before the first call take effect. Later changes are ignored until CnDispose
            // clears the connection.
            if (oCn == null)
                oCn = new SqlConnection("Data Source=" + sServer + ";DataBase=" + sDataBase + ";User ID=" + sUser + ";PWD=" + sPassword + " ");
            if (oCn.State != ConnectionState.Open)
                oCn.Open();
            // Passing oTran binds the command to the open transaction; SqlClient requires this for
            // every command on a connection that has a pending transaction.
            SqlCommand oCmd = new SqlCommand(sSQL, oCn, oTran);
            if (oParams != null)
            {
                foreach (SqlParameter oParam in oParams)
                    oCmd.Parameters.Add(((ICloneable)oParam).Clone());
            }
            return oCmd;
        }

        /// <summary>
        /// 没有事务时每次执行后关闭连接（连接池复用）
        /// </summary>
        private void CloseIfNoTran()
        {
            if (oTran == null)
                CnClose();
        }
        #endregion

        #region 执行
        /// <summary>
        /// 执行非查询语句，出错抛出异常（事务的回滚靠它）
        /// </summary>
        public void RunProc(string sSQL)
        {
            RunProc(sSQL, (SqlParameter[])null);
        }

        public void RunProc(string sSQL, ref string sReturn)
        {
            try
            {
                RunProc(sSQL, (SqlParameter[])null);
                sReturn = "执行成功！";
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn is set before the exception is rethrown, so the caller gets both the
                // message and the exception.
                throw;
            }
        }

        public void RunProc(string sSQL, SqlParameter[] oParams)
        {
            try
            {
                GetCommand(sSQL, oParams).ExecuteNonQuery();
            }
            finally
            {
                CloseIfNoTran();
            }
        }

        /// <summary>
        /// 执行查询，返回所有结果集；出错返回 null
        /// </summary>
        public DataSet RunProcReturn(string sSQL, string sTableName)
        {
            return RunProcReturn(sSQL, null, sTableName);
        }

        public DataSet RunProcReturn(string sSQL, SqlParameter[] oParams, string sTableName)
        {
            try
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(GetCommand(sSQL, oParams)).Fill(ds, sTableName);
                return ds;
            }
            catch (Exception ex)
            {
                ClsPub.sExeReturnInfo = ex.Message;
                return null;
            }
            finally
            {
                CloseIfNoTran();
            }
        }
        #endregion

        #region 事务
        public void BeginTran()
        {
            // The empty command is built only for its side effect of creating and opening the
            // connection.
            GetCommand("", null);
            oTran = oCn.BeginTransaction();
        }

        public void Commit()
        {
            if (oTran != null)
                oTran.Commit();
            oTran = null;
            CnClose();
        }

        /// <summary>
        /// 没有打开的事务时什么也不做（catch 里总会调用）
        /// </summary>
        public void RollBack()
        {
            try
            {
                // Connection turns null once the transaction has already ended on the server, and
                // in that case Rollback is not called.
                if (oTran != null && oTran.Connection != null)
                    oTran.Rollback();
            }
            finally
            {
                oTran = null;
                CnClose();
            }
        }

        public void CnClose()
        {
            if (oCn != null && oCn.State != ConnectionState.Closed)
                oCn.Close();
        }

        /// <summary>
        /// Unlike CnClose, this drops the connection object, so the next call builds a new
        /// connection string from the current field values.
        /// </summary>
        public void CnDispose()
        {
            if (oCn != null)
                oCn.Dispose();
            oCn = null;
        }
        #endregion
    }
}
