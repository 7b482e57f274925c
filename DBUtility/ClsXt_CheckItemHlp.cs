/*
 * Loads and picks approval items from the Xt_CheckItem table. GetInfoByID and GetInfoByNumber fill
 * the public fields from the first matching row, and they return false on no match or on any
 * exception. RefreshView instead lists every item in a modal help form and fills HItemID, HNumber
 * and HName from the row the user confirms. The constructor sets the title and item key that
 * RefreshView passes to the form and query.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Microsoft.VisualBasic;

namespace DBUtility
{
	internal class ClsXt_CheckItemHlp
	{
    	string mvarReportTitle;
		public string MvarReportTitle
		{
			get
			{
				return mvarReportTitle;
			}
			set
			{
				mvarReportTitle = value;
			}
		}
		/// <summary>
		/// RefreshView copies this into the help form's search box; it is not added to the SQL
		/// there.
		/// </summary>
		public string WherePart;//用于内部传递查询条件         
        public string ClsName;//实体类名称
        public long HItemID;
		public string HNumber;   //编码
		public string HName;     //名称
		public bool HStopflag;   //停用标志
		public string HRemark;   //备注
		/// <summary>
		/// One connection helper per instance, used by both lookup methods; RefreshView creates its
		/// own Pub_Class helper instead.
		/// </summary>
		private SQLHelper.ClsCN oCN=new SQLHelper.ClsCN();  
		public string MvarItemKey;//记录功能标识
        public ClsXt_CheckItemHlp()
		{
			mvarReportTitle="审批项目设置";
			ClsName="审批项目";
			MvarItemKey="11111";
		}
		/// <summary>
		/// Only suppresses finalization; no field is released here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		public bool GetInfoByID(long sItemID)
		{
			try
			{
				// The long ID is embedded inside quotes in the filter, and on a match only the
				// first row is read.
				DataSet mvarDataSet=oCN.RunProcReturn("Select * from Xt_CheckItem Where HItemID='"+sItemID+"'","Xt_CheckItem");
				if(mvarDataSet.Tables[0].Rows.Count==0)
				{
					return false;
				}
				HItemID=Convert.ToInt64(mvarDataSet.Tables[0].Rows[0]["HItemID"]);
				HNumber=mvarDataSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				HName=mvarDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				HRemark=mvarDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				// Direct cast, so a DBNull HStopflag throws and the catch returns false, while the
				// fields assigned above keep their new values.
				HStopflag=(bool)mvarDataSet.Tables[0].Rows[0]["HStopflag"];
				mvarDataSet=null;
				return true;
			}
			catch(Exception Err)
			{
				return false;
			}
		}
		public bool GetInfoByNumber(string sNumber)
		{
			try
			{
				// Single quotes in the code are doubled and null becomes an empty string before
				// the code is placed in the filter.
				DataSet mvarDataSet=oCN.RunProcReturn("Select * from Xt_CheckItem Where HNumber='"+(sNumber ?? "").Replace("'","''")+"'","Xt_CheckItem");
				if(mvarDataSet.Tables[0].Rows.Count==0)
				{
					return false;
				}
				HItemID=Convert.ToInt64(mvarDataSet.Tables[0].Rows[0]["HItemID"]);
				HNumber=mvarDataSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				HName=mvarDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				HRemark=mvarDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				HStopflag=(bool)mvarDataSet.Tables[0].Rows[0]["HStopflag"];
				mvarDataSet=null;
				return true;
			}
			catch(Exception Err)
			{
				return false;
			}
		}
    

		#region ---帮助程序段
		
		//显示帮助信息
		public virtual bool RefreshView(string sLike)
		{
			try
			{
				DataSet mvarDataSet;
				Pub_Control.frmHlpInfo_View frmHlp=new Pub_Control.frmHlpInfo_View();
				// Columns are fetched in this fixed order because the grid is read back by
				// position 0, 1 and 2 after the dialog.
				string SQLString=" select HitemID,HNumber,HName from Xt_CheckItem order by hnumber";
				frmHlp.sTitle=MvarReportTitle;
				frmHlp.sBill=MvarItemKey;
				frmHlp.txtFindInfo.Text=WherePart;
				Pub_Class.ClsSqlHelper pubCN = new Pub_Class.ClsSqlHelper();
				mvarDataSet=pubCN.RunProcReturn(SQLString,MvarItemKey);    
				// With nothing to choose, the form is disposed without being shown and false is
				// returned.
				if(mvarDataSet==null || mvarDataSet.Tables[0].Rows.Count==0)
				{
					frmHlp.Dispose();
					return false;
				}

				frmHlp.grdShow.DataSource = mvarDataSet.Tables[0].DefaultView;
				mvarDataSet.Dispose();
				mvarDataSet=null;
				frmHlp.grdShow.SuspendLayout(); 
					// Hides the ID column only from view; its value is still read from cell 0
					// after the dialog closes.
					frmHlp.grdShow.Columns[0].Visible=false;
				frmHlp.ShowDialog();
				int gHId=0;
				int gHNumber=1;
				int gHName=2;
				// Only an OK close updates the fields, taken from the grid's current row; for
				// example, confirming the third row copies that row's HitemID, HNumber and HName.
				if(frmHlp.OKTag==Pub_Class.ClsPub.Enum_OKTag.OK)
				{
					HItemID=Pub_Class.ClsPub.isLong(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[gHId].Value);
					HNumber=Pub_Class.ClsPub.isStrNull(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[gHNumber].Value);
					HName=Pub_Class.ClsPub.isStrNull(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[gHName].Value);
				}
				else
				{
				  frmHlp.Dispose();
				  return false;
				}
				frmHlp.Dispose();
				frmHlp=null;
				return true;
			}
			catch(Exception e)
			{
				// Unlike the lookup methods, which return false, this method passes any error on
				// to the caller.
				throw (e);
			}
		}
		#endregion
  }

}
