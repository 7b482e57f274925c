/*
 * Loads, lists, validates and saves filter schemes, each stored as one xt_ICSchemeMain header row
 * plus xt_ICSchemeSub key/value rows that share its HInterID. The header fields and DetailColl are
 * the shared state: ShowBill or ShowDefault fill them from the database, and AddBill or ModifyBill
 * write them back, so callers set HName, HUserCode, HBillName and DetailColl before saving. Writes
 * run between BeginTran and Commit on the instance's own ClsSqlHelper and call RollBack when any
 * step throws, reporting the outcome through sReturn. SQL is built by concatenation, with every
 * text value passed through SqlText and keys formatted as numbers.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
namespace Pub_Control
{
    public class Clsxt_ICSchemeMain
    {
        public long HInterID;
        public string HName;
        public string HUserCode;
        public string HBillName;
        public string HBillType;
        public bool HStopflag;
        public Int16 HRowHeight;
        public Int16 HFixRowHeight;
        public Int16 HFontSize;
        /// <summary>
        /// Detail rows of the current scheme; ShowBill and ShowDefault clear and refill it, and
        /// AddBill and ModifyBill insert one xt_ICSchemeSub row per entry.
        /// </summary>
        public List<Clsxt_ICSchemeSub> DetailColl = new List<Clsxt_ICSchemeSub>();
        private string mvarItemKey;
        /// <summary>
        /// Stays null until GetBillList finds rows; it then holds header-only copies with no
        /// details loaded.
        /// </summary>
        public List<Clsxt_ICSchemeMain> MainColl;
        private string mvarReportTitle;
        ClsSqlHelper oCn = new ClsSqlHelper();
        public Clsxt_ICSchemeMain()
        {

            // The item key is written as HBillType on insert, scopes the duplicate-name check and
            // is passed to ClsPub.CreateBillID in AddBill, so set MvarItemKey before those calls.
            mvarItemKey = "0001";
            this.mvarReportTitle = "过滤方案";
        }
         public string MvarItemKey
        {
            get
            {
                return mvarItemKey;
            }
            set
            {
                mvarItemKey = value;
            }
        }
         public string MvarReportTitle
         {
             get
             {
                return this.mvarReportTitle;
             }
             set
             {
                 this.mvarReportTitle = value;

             }
         }
        ~Clsxt_ICSchemeMain()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL literal, e.g. O'Neil becomes
        /// O''Neil; null stays null and concatenates as an empty string, giving ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public void DeleteBillSub(long lngBillKey)
        {
            oCn.RunProc("Delete From xt_ICSchemeSub where HInterID=" + lngBillKey.ToString());         
        }
        public void DeleteBillMain(long lngBillKey)
        {
            oCn.RunProc("Delete From xt_ICSchemeMain where HInterID=" + lngBillKey.ToString());
        }
        /// <summary>
        /// Deletes relations, then details, then the header in one transaction; sReturn is set
        /// before Commit, so a failing Commit replaces it with the exception message and returns
        /// false.
        /// </summary>
        public bool DeleteBill(long lngBillKey, ref string sReturn)//删除单据
        {
            try
            {
                oCn.BeginTran();
                this.DeleteRelation(ref sReturn, lngBillKey);
                this.DeleteBillSub(lngBillKey);
                this.DeleteBillMain(lngBillKey);
                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// Returns true when another header with the same item key and name exists. In edit mode
        /// the scheme's own row is excluded: with lngBillKey 42, a row of the same name with
        /// HInterID 42 does not count, so saving under an unchanged name passes. On an exception
        /// sReturn holds the message and false is returned.
        /// </summary>
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string strSql="";
                if (oBillStatus == ClsPub.Enum_BillStatus.add)
                {
                    strSql = "Select HInterID from xt_ICSchemeMain where hbilltype='" + SqlText(this.MvarItemKey) + "'and HName ='" + SqlText(sBillNo) + "'";
                }
                else
                {
                    strSql = "Select HInterID from xt_ICSchemeMain where hbilltype='" + SqlText(this.MvarItemKey) + "'and HName ='" + SqlText(sBillNo) + "' and HInterID<>" + lngBillKey.ToString();
                }
                DataSet ds = oCn.RunProcReturn(strSql, "xt_ICSchemeMain");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    sReturn = "名称重复";
                    return true;
                }
                else
                {
                    sReturn = "未重复";
                    return false;
                }
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Works whether or not lngBillKey already exists, since the header insert follows an
        /// unconditional delete. HStopflag is always written as 0 and HEntryID is not written. A
        /// null HBillName, HKey or HValue throws on ToString, which rolls the whole save back.
        /// </summary>
        public bool ModifyBill(long lngBillKey, ref string sReturn)//保存单据
        {
            try
            {
                oCn.BeginTran();
                // The header and the detail rows are deleted and re-inserted under lngBillKey.
                this.DeleteBillMain(lngBillKey);  //直接删除单据主表的方式处理数据的更新保存。
                //写单据主体
                oCn.RunProc("Insert Into xt_ICSchemeMain   (HBillType,HInterID,HName,HUserCode,HBillName,HStopflag)  values('" + SqlText(this.MvarItemKey) + "'," + lngBillKey.ToString() + ",'" + SqlText(this.HName) + "','" + SqlText(this.HUserCode) + "','" + SqlText(this.HBillName.ToString()) + "',0) ");
                this.DeleteRelation(ref sReturn, lngBillKey);//关联数据的更改
                this.DeleteBillSub(lngBillKey); //修正的时候直接删除后重新插入
                foreach (Clsxt_ICSchemeSub oItemRecord in this.DetailColl)
                {
                    oCn.RunProc("Insert into xt_ICSchemeSub  (HInterID,HKey,HValue) values(" + lngBillKey + ",'" + SqlText(oItemRecord.HKey.ToString()) + "','" + SqlText(oItemRecord.HValue.ToString()) + "') ");
                }
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        public bool AddBill(ref string sReturn, long sInterID)//保存单据
        {
            try
            {
                // The ID is taken before BeginTran, so it is consumed even when the inserts later
                // fail and roll back; the new key is left in HInterID.
                this.HInterID = ClsPub.CreateBillID(this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                sInterID = this.HInterID;
                oCn.BeginTran();
                //写单据主体
                oCn.RunProc("Insert Into xt_ICSchemeMain   (HBillType,HInterID,HName,HUserCode,HBillName,HStopflag)  values('" + SqlText(this.MvarItemKey) + "'," + this.HInterID.ToString() + ",'" + SqlText(this.HName) + "','" + SqlText(this.HUserCode) + "','" + SqlText(this.HBillName.ToString()) + "',0) ");
                //写单据实体

                foreach (Clsxt_ICSchemeSub oItemRecord in this.DetailColl)
                {
                    oCn.RunProc("Insert into xt_ICSchemeSub  (HInterID,HKey,HValue) values(" + this.HInterID + ",'" + SqlText(oItemRecord.HKey.ToString()) + "','" + SqlText(oItemRecord.HValue.ToString()) + "') ");
                }
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }

        }
        public bool ShowBill(long lngBillKey, ref string sReturn)//显示单据
        {
            try
            {
                //得出查询返回DataSet
                DataSet ds = oCn.RunProcReturn("Select * from xt_ICSchemeMain Where HInterID=" + lngBillKey.ToString(), "xt_ICSchemeMain");
                // Only the first matching header row is read, and HStopflag is reset to false
                // rather than read from the row.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //将查询出来的结果赋予单据主体类
                HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"].ToString());
                HName = ds.Tables[0].Rows[0]["HName"].ToString().Trim();
                HUserCode = ds.Tables[0].Rows[0]["HUserCode"].ToString().Trim();
                HBillType = ds.Tables[0].Rows[0]["HBillType"].ToString().Trim();
                HBillName = ds.Tables[0].Rows[0]["HBillName"].ToString().Trim();
                this.HStopflag = false;
                //处理单据实体
                ds = oCn.RunProcReturn("Select * from xt_ICSchemeSub Where HInterID=" + HInterID, "xt_ICSchemeMain");
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Clsxt_ICSchemeSub oItemRecord = new Clsxt_ICSchemeSub();
                    oItemRecord.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oItemRecord.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    oItemRecord.HKey = ds.Tables[0].Rows[i]["HKey"].ToString().Trim();
                    oItemRecord.HValue = ds.Tables[0].Rows[i]["HValue"].ToString().Trim();
                    DetailColl.Add(oItemRecord);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Loads the current user's scheme named 默认方案 for the given bill name. The parameter hides
        /// the field, so the field is assigned through this.HBillName. Returns false with no
        /// message both when nothing matches and on any exception.
        /// </summary>
        public bool ShowDefault(string HBillName)//显示单据
        {
            try
            {
                //得出查询返回DataSet
                DataSet ds = oCn.RunProcReturn("Select * from xt_ICSchemeMain Where HName='默认方案' and HBillName='" + SqlText(HBillName) + "'and HUserCode='"+SqlText(ClsPub.CurUserName)+"'", "xt_ICSchemeMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                //将查询出来的结果赋予单据主体类
                HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"].ToString());
                HName = ds.Tables[0].Rows[0]["HName"].ToString().Trim();
                HUserCode = ds.Tables[0].Rows[0]["HUserCode"].ToString().Trim();
                HBillType = ds.Tables[0].Rows[0]["HBillType"].ToString().Trim();
                this.HBillName = ds.Tables[0].Rows[0]["HBillName"].ToString().Trim();
                this.HStopflag = false;
                //处理单据实体
                ds = oCn.RunProcReturn("Select * from xt_ICSchemeSub Where HInterID=" + HInterID, "xt_ICSchemeMain");
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Clsxt_ICSchemeSub oItemRecord = new Clsxt_ICSchemeSub();
                    oItemRecord.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oItemRecord.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    oItemRecord.HKey = ds.Tables[0].Rows[i]["HKey"].ToString().Trim();
                    oItemRecord.HValue = ds.Tables[0].Rows[i]["HValue"].ToString().Trim();
                    DetailColl.Add(oItemRecord);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool IsExistMainID(ref string sReturn, long lngBillKey)
        {
            sReturn = "";
            bool bReturn = false;
            return bReturn;
        }
        /// <summary>
        /// Called first by DeleteBill and ModifyBill inside their transactions; it clears sReturn,
        /// which both callers then overwrite.
        /// </summary>
        public void DeleteRelation(ref string sReturn, long lngBillKey)//删除关联数据
        {
            sReturn = "";
        }

        /// <summary>
        /// Lists the current user's schemes for sViewName, excluding the 默认方案 row that ShowDefault
        /// loads. When nothing matches it returns false and leaves MainColl unchanged, the same
        /// result as an error.
        /// </summary>
        public bool GetBillList(string sViewName, ref string sReturn)//false error
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from xt_ICSchemeMain Where Hname<>'默认方案' and HBillName='" + SqlText(sViewName) + "' and HUserCode='" + SqlText(ClsPub.CurUserName) + "'", "xt_ICSchemeMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // A new list replaces MainColl on each successful query, so earlier references
                // keep their old contents.
                MainColl = new List<Clsxt_ICSchemeMain>();
                MainColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Clsxt_ICSchemeMain oItemRecord = new Clsxt_ICSchemeMain();
                    oItemRecord.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oItemRecord.HName = ds.Tables[0].Rows[i]["HName"].ToString().Trim();
                    oItemRecord.HUserCode = ds.Tables[0].Rows[i]["HUserCode"].ToString().Trim();
                    oItemRecord.HBillType = ds.Tables[0].Rows[i]["HBillType"].ToString().Trim();
                    oItemRecord.HBillName = ds.Tables[0].Rows[i]["HBillName"].ToString().Trim();
                    oItemRecord.HStopflag = false;
                    MainColl.Add(oItemRecord);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
    }
}
