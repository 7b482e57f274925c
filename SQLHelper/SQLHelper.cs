/*
 * Provides the program's SQL Server access in three forms. Subclasses of Pub_Class.ClsSqlHelper
 * only set sServer, sDataBase, sUser and sPassword from sections of HXErp.ini in the application
 * folder. A static helper runs text or stored-procedure commands and returns a DataSet, DataTable,
 * reader, scalar, transaction or row count. A builder concatenates an INSERT statement field by
 * field. Most static methods take the ConnectionString app setting, but getConn, and through it
 * ExecuteDataTable and the reader overload of RunProcedure, build the connection from the Erp
 * section of the ini file. ClsSQLEdit needs set_BeginStr, then set_AddFiled calls, then one
 * set_EndStr, before sSQL_Last holds the statement.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace SQLHelper
{
    /// <summary>
    /// Adds nothing to Pub_Class.ClsSqlHelper; it keeps whatever connection settings the base
    /// constructor leaves, and ClsCNmaster builds on it.
    /// </summary>
    public class ClsCN : Pub_Class.ClsSqlHelper
    {
        public ClsCN()
            : base()
        {
           
        }
    }

    public class ClsCNmaster : ClsCN
    {
        public ClsCNmaster()
            : base()
        {
            // Server, user name and password come from the Erp section of the ini file, but the
            // database is fixed to master instead of being read from the file, so the lookups
            // below query HDSystem_DataBases through master.
            sServer = Pub_Class.ClsIni.ReadIni("Erp", "Server", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
            sDataBase = "master";
            sUser = Pub_Class.ClsIni.ReadIni("Erp", "UserName", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
            sPassword = Pub_Class.ClsIni.ReadIni("Erp", "PassWord", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
        }
        /// <summary>
        /// Resolves an account-set string such as "001-Main" to its database. It stores AccNumber
        /// "001" and AccName "Main" in Pub_Class.ClsPub before querying. On a match, sK3 receives
        /// the K3Erp column and DataBasesName is returned; with no match "" is returned and sK3
        /// keeps the caller's value.
        /// </summary>
        public string GetDataBase(String sItem,ref string sK3)
        {
            //通过帐套找到具体的数据库
            ClsCNmaster Cn = new ClsCNmaster();//数据库
            // A string without '-' makes sArray[1] throw IndexOutOfRangeException, and with
            // "001-Main-2" only the first two parts are used.
            String[] sArray =sItem.Split(Convert.ToChar("-"));
            Pub_Class.ClsPub.AccNumber = sArray[0];
            Pub_Class.ClsPub.AccName=  sArray[1];

            // Quotes in the number are doubled so it stays one SQL string literal, e.g. 0'1
            // becomes '0''1'.
            DataSet ds1 = Cn.RunProcReturn("select DataBasesName,K3Erp from HDSystem_DataBases where Number='" + sArray[0].Replace("'", "''") + "'", "HDSystem_DataBases");
            // Only the first matching row is read if the number occurs more than once.
            if (ds1.Tables[0].Rows.Count > 0)
            {
                sK3 = ds1.Tables[0].Rows[0]["K3Erp"].ToString();
                return ds1.Tables[0].Rows[0]["DataBasesName"].ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Same lookup and ClsPub side effects as the overload above, but it reads only
        /// DataBasesName, so no K3Erp value is passed back.
        /// </summary>
        public string GetDataBase(String sItem)
        {
            //通过帐套找到具体的数据库
            ClsCNmaster Cn = new ClsCNmaster();//数据库
            String[] sArray = sItem.Split(Convert.ToChar("-"));
            Pub_Class.ClsPub.AccNumber = sArray[0];
            Pub_Class.ClsPub.AccName = sArray[1];

            DataSet ds1 = Cn.RunProcReturn("select DataBasesName " +
                                 " From HDSystem_DataBases where Number='" + sArray[0].Replace("'", "''") + "'", "HDSystem_DataBases");
            if (ds1.Tables[0].Rows.Count > 0)
            {
                return ds1.Tables[0].Rows[0]["DataBasesName"].ToString();
            }
            else
            {
                return "";
            }
        }
    }
    /// <summary>
    /// Every setting, the database name included, comes from the K3Erp section of the ini file.
    /// </summary>
    public class ClsCNK3 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK3()
            : base()
        {
            sServer = Pub_Class.ClsIni.ReadIni("K3Erp", "Server", Pub_Class.ClsPub.AppPath +"/HXErp.ini");
            sDataBase = Pub_Class.ClsIni.ReadIni("K3Erp", "DataBase", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sUser = Pub_Class.ClsIni.ReadIni("K3Erp", "UserName", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sPassword = Pub_Class.ClsIni.ReadIni("K3Erp", "PassWord", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
        }
    }
    public static class MySqlParameter
    {
        public static SqlParameter CreateSqlParamter(string sParameterName, SqlDbType oSqlDbType, object value)
        {
            SqlParameter oParameter = new SqlParameter(sParameterName, oSqlDbType);
            oParameter.Value = value;

            return oParameter;
        }
        /// <summary>
        /// The size is the maximum length for variable-length types; output string parameters need
        /// it so SqlClient can size the returned value.
        /// </summary>
        public static SqlParameter CreateSqlParamter(string sParameterName, SqlDbType oSqlDbType, object value, int iSize, ParameterDirection iDirection)
        {
            SqlParameter oParameter = new SqlParameter(sParameterName, oSqlDbType, iSize);
            oParameter.Value = value;
            oParameter.Direction = iDirection;
            return oParameter;
        }
    }
    public static class SQLHelper222
    {
        /// <summary>
        /// ThreadStatic gives each thread its own Conn. It is assigned only by ExecuteNonQuery with
        /// a connection string and read by close, so close affects only the calling thread's last
        /// connection.
        /// </summary>
        [ThreadStatic]
        public static SqlConnection  Conn = null;
        /// <summary>
        /// The extra parameter named ReturnValue with direction ReturnValue receives the
        /// procedure's RETURN integer after execution; the rowsAffected overload of RunProcedure
        /// reads it back by that name.
        /// </summary>
        private static SqlCommand BuildIntCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
            command.Parameters.Add(new SqlParameter("ReturnValue",
                SqlDbType.Int, 4, ParameterDirection.ReturnValue,
                false, 0, 0, string.Empty, DataRowVersion.Default, null));
            return command;
        }

        /// <summary>
        /// The name is run as a stored procedure; null entries in parameters are skipped and a null
        /// array adds nothing.
        /// </summary>
        private static SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;

            if (parameters != null)
            {
                // Each IDataParameter is cast to SqlParameter, so any other implementation throws
                // InvalidCastException here.
                foreach (SqlParameter parameter in parameters)
                {
                    if (parameter != null)
                    {
                        // 检查未分配值的输出参数,将其分配以DBNull.Value.
                        if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                            (parameter.Value == null))
                        {
                            // SqlClient does not send a parameter whose Value is null, so the
                            // procedure would report it as missing; DBNull.Value sends SQL NULL
                            // instead.
                            parameter.Value = DBNull.Value;
                        }
                        // A SqlParameter can sit in only one command's collection, so passing the
                        // same array to a second call without clearing the first command throws
                        // ArgumentException.
                        command.Parameters.Add(parameter);
                    }
                }
            }
           
            return command;
        }
        public static void close()
        {
            // Closes only when Conn exists and is open; Conn is this thread's connection last
            // assigned in ExecuteNonQuery.
            if (!(Conn == null || Conn.State != System.Data.ConnectionState.Open))
            {
                Conn.Close();
                Conn.Dispose();
            }
        }
        /// <summary>
        /// Opens a connection from the ConnectionString app setting, keeps it in the thread's Conn,
        /// runs cmdText and returns the row count, which is -1 for statements other than INSERT,
        /// UPDATE and DELETE.
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            string sNew = ConfigurationSettings.AppSettings.Get("ConnectionString");
            
            using (Conn = new SqlConnection(sNew))
            {
                PrepareCommand(cmd, Conn, null, cmdType, cmdText, commandParameters);
                int val = cmd.ExecuteNonQuery();
                // Clearing detaches the caller's parameters so the same SqlParameter objects can
                // be added to another command afterwards.
                cmd.Parameters.Clear();
                Conn.Close();
                // Conn still references the disposed connection after return; close then sees it
                // is not open and does nothing.
                Conn.Dispose();
                return val;
            }
        }
        /// <summary>
        /// Returns an unopened connection; the caller opens and disposes it. Unlike ClsCNmaster,
        /// the database name is read from the DataBase key, e.g. Server S and DataBase D give "Data
        /// Source=S;DataBase=D;User ID=U;PWD=P ".
        /// </summary>
        public static SqlConnection getConn()
        {
            string sServer = Pub_Class.ClsIni.ReadIni("Erp", "Server", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
            
            string sDataBase = Pub_Class.ClsIni.ReadIni("Erp", "DataBase", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
            string sUser = Pub_Class.ClsIni.ReadIni("Erp", "UserName", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");
            string sPassword = Pub_Class.ClsIni.ReadIni("Erp", "PassWord", Pub_Class.ClsPub.AppPath + "\\HXErp.ini");

            String connectionString;


            connectionString = "Data Source=" + sServer
                            + ";DataBase=" + sDataBase
                            + ";User ID=" + sUser
                            + ";PWD=" + sPassword
                            + " ";
            return new SqlConnection(connectionString);

        }
        /// <summary>
        /// Opens the connection only when it is not already open, so a transaction's open
        /// connection is reused. Parameters are added as given, without the DBNull substitution
        /// that BuildQueryCommand applies.
        /// </summary>
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {

            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
        /// <summary>
        /// Fills one table named tableName from a text query on a connection from the app setting.
        /// </summary>
        public static System.Data.DataSet Query(string SQLString, string tableName)
        {
            string sNew = ConfigurationSettings.AppSettings.Get("ConnectionString");
            using (SqlConnection connection = new SqlConnection(sNew))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    SqlDataAdapter command = new SqlDataAdapter(SQLString, connection);
                    command.Fill(ds, tableName);
                    connection.Close();
                }
                catch (SqlException ex)
                {
                    // SqlException is rethrown as a plain Exception carrying only its message, so
                    // callers cannot catch it as SqlException; other exceptions pass through
                    // unchanged.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    // Closing an already closed SqlConnection does nothing, so the repeated Close
                    // after success is harmless.
                    connection.Close();
                }
                return ds;
            }
        }
        /// <summary>
        /// Runs sSQL against the getConn connection, read from the ini file rather than the app
        /// setting, and returns the rows in a new DataTable.
        /// </summary>
        public static System.Data.DataTable ExecuteDataTable(string sSQL)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter myda = new SqlDataAdapter();
            SqlConnection myConn = getConn();
            SqlCommand myCmd = new SqlCommand(sSQL, myConn);

            

            try
            {
                myda.SelectCommand = myCmd;
                myConn.Open();
                myda.Fill(dt);
                myConn.Close();
                myConn.Dispose();
            }
            catch
            {
                myConn.Close();
                myConn.Dispose();
                // The bare throw keeps the original exception type and stack trace, unlike the
                // other methods here.
                throw;
            }
            finally
            {
                myConn.Close();
            }

            return dt;
        }

        /// <summary>
        /// Runs on the transaction's own connection, which is already open, so PrepareCommand does
        /// not reopen it. Commit or rollback, and closing that connection, are left to the caller;
        /// GetSqlTransaction supplies such a transaction.
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// Returns an open reader over the procedure's results on a getConn connection.
        /// CloseConnection makes closing the reader close the connection, so the caller must close
        /// or dispose the reader.
        /// </summary>
        public static SqlDataReader RunProcedure(string storedProcName, IDataParameter[] parameters)
        {
            SqlConnection connection = getConn();
            try
            {
                connection.Open();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                command.CommandType = CommandType.StoredProcedure;
                SqlDataReader sReturn = command.ExecuteReader(CommandBehavior.CloseConnection);
                return sReturn;
            }
            catch (Exception ex)
            {
                // The connection is closed only on failure, because on success the reader still
                // needs it.
                connection.Close();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Returns the procedure's RETURN value and passes the ExecuteNonQuery count out through
        /// rowsAffected. SQL Server returns 0 when the procedure has no RETURN statement, and
        /// output parameters in the array are filled once the call completes.
        /// </summary>
        public static int RunProcedure(string storedProcName, IDataParameter[] parameters, out int rowsAffected)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                connection.Open();
                SqlCommand command = BuildIntCommand(connection, storedProcName, parameters);
                rowsAffected = command.ExecuteNonQuery();
                int result = (int)command.Parameters["ReturnValue"].Value;
                connection.Close();
                return result;
            }
        }
        /// <summary>
        /// Fills the DataSet with the procedure's result sets; the first is named tableName and any
        /// further ones tableName1, tableName2 and so on.
        /// </summary>
        public static DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                DataSet dataSet = new DataSet();
                connection.Open();
                SqlDataAdapter sqlDA = new SqlDataAdapter();
                sqlDA.SelectCommand = BuildQueryCommand(connection, storedProcName, parameters);
                sqlDA.Fill(dataSet, tableName);
                connection.Close();
                connection.Dispose();
                return dataSet;
            }
        }
        public static DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName, int Times)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                DataSet dataSet = new DataSet();
                connection.Open();
                SqlDataAdapter sqlDA = new SqlDataAdapter();
                sqlDA.SelectCommand = BuildQueryCommand(connection, storedProcName, parameters);
                // Times is in seconds; 0 waits without limit, and a negative value makes the
                // setter throw ArgumentException.
                sqlDA.SelectCommand.CommandTimeout = Times;
                sqlDA.Fill(dataSet, tableName);
                connection.Close();
                connection.Dispose();
                return dataSet;
            }
        }
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {
            // Uses the app-setting connection. A SqlException is rethrown as a plain Exception
            // with its message only, and other exceptions propagate unchanged.
            using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        connection.Close();
                        return rows;
                    }
                    catch (SqlException e)
                    {
                        connection.Close();
                        throw new Exception(e.Message);
                    }
                    finally
                    {
                        connection.Close();
                        if (cmd != null)
                        {
                            cmd.Dispose();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取事务
        /// </summary>
        /// <returns></returns>
        public static SqlTransaction GetSqlTransaction()
        {
            // The opened connection belongs to the returned transaction; the caller reaches it
            // through trans.Connection and must close it after Commit or Rollback.
            SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString"));
            conn.Open();

            SqlTransaction trans = conn.BeginTransaction();
            return trans;
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>		
        public static bool ExecuteSqlTran(System.Collections.ArrayList SQLStringList)
        {
            // Runs all statements through one command in one transaction on the app-setting
            // connection, so either all of them commit or, on SqlException, all roll back and
            // false is returned.
            using (SqlConnection conn = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                SqlTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    for (int n = 0; n < SQLStringList.Count; n++)
                    {
                        string strsql = SQLStringList[n].ToString();
                        // Entries whose trimmed length is 0 or 1 are skipped. A null entry throws
                        // NullReferenceException at ToString, which is not caught here and leaves
                        // the method.
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                    return true;
                }
                catch (SqlException )
                {
                    tx.Rollback();
                    return false;
                }
            }
        }
        

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        /// <param name="SQLString">计算查询结果语句</param>
        /// <returns>查询结果（object）</returns>
        public static object GetSingle(string SQLString)
        {
            // Returns the first column of the first row, with no rows and a SQL NULL both mapped
            // to null, so callers cannot tell those two cases apart.
            using (SqlConnection connection = new SqlConnection(ConfigurationSettings.AppSettings.Get("ConnectionString")))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object obj = cmd.ExecuteScalar();
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (SqlException e)
                    {
                        connection.Close();
                        throw new Exception(e.Message);
                    }
                    finally
                    {
                        if (cmd != null)
                        {
                            cmd.Dispose();
                        }
                    }
                }
            }
        }

        public static string strCon = "";
        
    }
    public class ClsCNK33 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK33()
            : base()
        {
            sServer = Pub_Class.ClsIni.ReadIni("K33Erp", "Server", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sDataBase = Pub_Class.ClsIni.ReadIni("K33Erp", "DataBase", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sUser = Pub_Class.ClsIni.ReadIni("K33Erp", "UserName", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sPassword = Pub_Class.ClsIni.ReadIni("K33Erp", "PassWord", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
        }
    }
    public class ClsCNK32 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK32()
            : base()
        {
            sServer = Pub_Class.ClsIni.ReadIni("K32Erp", "Server", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sDataBase = Pub_Class.ClsIni.ReadIni("K32Erp", "DataBase", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sUser = Pub_Class.ClsIni.ReadIni("K32Erp", "UserName", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
            sPassword = Pub_Class.ClsIni.ReadIni("K32Erp", "PassWord", Pub_Class.ClsPub.AppPath + "/HXErp.ini");
        }
    }


    /// <summary>
    /// Builds an INSERT as text. sSQL_Filed and sSQL_Value collect ",name" and ",value" pieces in
    /// matching order, and sSQL_Last receives the finished statement.
    /// </summary>
    public class ClsSQLEdit
    {
        public String sSQL_Table;
        public String sSQL_Filed;
        public String sSQL_Value;
        public String sSQL_Last;


        /// <summary>
        /// Resets all four fields, so one instance can build one statement after another.
        /// </summary>
        public void set_BeginStr(String sTableName)
        {
            sSQL_Table = sTableName;
            sSQL_Filed = "";
            sSQL_Value = "";
            sSQL_Last = "";
        }


        /// <summary>
        /// With table T, A=1 and B="x", ",A,B" and ",1,'x'" lose their leading commas and sSQL_Last
        /// becomes "Insert into T(A,B)   values(1,'x')". With no fields added, sSQL_Last is "".
        /// Each call strips one more leading character, so call it once per statement.
        /// </summary>
        public void set_EndStr()
        {
            if (sSQL_Filed.Trim() == "")
            {
                sSQL_Last = "";
                return;
            }

            sSQL_Filed = sSQL_Filed.Substring(1, sSQL_Filed.Length - 1);

            if (sSQL_Value.Trim() == "")
            {
                sSQL_Last = "";
                return;
            }

            sSQL_Value = sSQL_Value.Substring(1, sSQL_Value.Length - 1);
            sSQL_Last = "Insert into " + sSQL_Table + "(" + sSQL_Filed + ")   values(" + sSQL_Value + ")";
        }


        /// <summary>
        /// A null sFiledValue throws NullReferenceException at GetType before anything is appended,
        /// so SQL NULL cannot be written this way. The value's exact runtime type chooses its SQL
        /// text.
        /// </summary>
        public void set_AddFiled(String sFiledName, Object sFiledValue)
        {
            Type oType = sFiledValue.GetType();
            sSQL_Filed = sSQL_Filed + "," + sFiledName;
            if (oType == Type.GetType("System.Double"))
            {
                // Numeric values are written unquoted, with a point as the decimal separator
                // whatever the culture.
                sSQL_Value = sSQL_Value + "," + Convert.ToString(sFiledValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (oType == Type.GetType("System.Single"))
            {
                // A float such as 2.5f is written as 2.5.
                sSQL_Value = sSQL_Value + "," + Convert.ToString(sFiledValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (oType == Type.GetType("System.Int16"))
            {
                // Integer types are appended unquoted in their default string form.
                sSQL_Value = sSQL_Value + "," + sFiledValue;
            }
            else if (oType == Type.GetType("System.Int32"))
            {
                sSQL_Value = sSQL_Value + "," + sFiledValue;
            }
            else if (oType == Type.GetType("System.Int64"))
            {
                sSQL_Value = sSQL_Value + "," + sFiledValue;
            }
            else if (oType == Type.GetType("System.Decimal"))
            {
                // A decimal such as 1234.5m is written as 1234.5.
                sSQL_Value = sSQL_Value + "," + Convert.ToString(sFiledValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (oType == Type.GetType("System.String"))
            {
                if (sFiledValue.ToString().ToLower() == "getdate()")
                {
                     // "getdate()" in any letter case is inserted unquoted, so the server
                     // evaluates it as a function call.
                     sSQL_Value = sSQL_Value + "," + sFiledValue + "";
                }
               
                else
                {
                    // Any other string is quoted with its quotes doubled, e.g. O'Neil becomes
                    // 'O''Neil'.
                    sSQL_Value = sSQL_Value + ",'" + sFiledValue.ToString().Replace("'", "''") + "'";
                }

                

            }
            else if (oType == Type.GetType("System.DateTime"))
            {

                // The DateTime is written inside quotes in the sortable form yyyy-MM-ddTHH:mm:ss,
                // which the server reads the same whatever its language or the process culture.
                sSQL_Value = sSQL_Value + ",'" + ((DateTime)sFiledValue).ToString("s") + "'";

            }
            else if (oType == Type.GetType("System.Boolean"))
            {
                // Writes 1 when Pub_Class.ClsPub.isBool returns true for the value, otherwise 0.
                if (Pub_Class.ClsPub.isBool(sFiledValue))
                {
                    sSQL_Value = sSQL_Value + ",1";

                }
                else
                {
                    sSQL_Value = sSQL_Value + ",0";

                }
            }
            else
            {
                // Any other type is appended unquoted in its default string form.
                sSQL_Value = sSQL_Value + "," + sFiledValue;
            }

        }
    }


   


   
}
