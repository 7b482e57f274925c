/*
 * Drives bill approval and unapproval. The short overloads open a modal form and then return
 * whatever status it left in the shared Pub_Class.ClsPub.HCheckStatus. The longer methods call a
 * stored procedure directly and update the bill table's HBillStatus from the sStatus it returns.
 * Status 1 or -2 sets HBillStatus to 2 on approve or to 1 on unapprove, -3 only shows a message,
 * -1 shows the procedure's sMsg, and any other value sets 6. Callers treat -1 as failure.
 */
using Microsoft.VisualBasic;

namespace DBUtility
{
	public class ClsPub:Pub_Class.ClsPub
	{


      /// <summary>
      /// 十步审批
      /// </summary>
      public static int Xt_BillCheckFlowStatus(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
      {
          // Reset to -1 first, so a value left over from an earlier call is not returned if the
          // form never sets the shared status.
          Pub_Class.ClsPub.HCheckStatus = -1;
          // Mode 1 opens the form in approve mode with an empty message; this call blocks until
          // the modal dialog closes.
          Xt_BillCheckFlowStatusNow(mvarItemKey, lngBillKey, sBillNo, HCheckFlowID, "", 1, HBillName);
          return Pub_Class.ClsPub.HCheckStatus;
      }

      /// <summary>
      /// 十步审批
      /// </summary>
      public static int Xt_BillCheckFlowStatus(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HCheckNote, string HBillName)
      {
          System.Data.DataSet objDataSet;
          SQLHelper.ClsCN pubCN = new SQLHelper.ClsCN();
          string strSql = "";
          // Builds the argument list with a leading comma before each value. Numbers go in bare,
          // and strings are quoted with embedded single quotes doubled and null treated as empty.
          // The order is flow ID, item key, bill key, note, current user.
          strSql = strSql + "," + HCheckFlowID + "";
          strSql = strSql + ",'" + (mvarItemKey ?? "").Replace("'", "''") + "'";
          strSql = strSql + "," + lngBillKey + "";
          strSql = strSql + ",'" + (HCheckNote ?? "").Replace("'", "''") + "'";
          strSql = strSql + ",'" + (Pub_Class.ClsPub.CurUserName ?? "").Replace("'", "''") + "'";

          if (strSql.Trim().Length > 0)
          {
              // Drops the leading comma; the string is never empty here, because a number was
              // always appended first. For example, ",5,'A',12,'','u'" becomes "5,'A',12,'','u'".
              strSql = strSql.Substring(1, strSql.Length - 1);
          }
          // The procedure's first row carries sStatus, which picks the branch below, and sMsg, the
          // text shown for -1.
          objDataSet = pubCN.RunProcReturn("exec h_p_Xt_BillCheckFlowStatus " + strSql, "h_p_Xt_BillCheckFlowStatus");
          // A null data set or an empty first table is reported as failure with -1, before any
          // status is read.
          if (objDataSet == null || objDataSet.Tables[0].Rows.Count == 0)
          {
              System.Windows.Forms.MessageBox.Show("判断审核状态失败！");
              return -1;
          }
          if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -1)
          {
              System.Windows.Forms.MessageBox.Show(objDataSet.Tables[0].Rows[0]["sMsg"].ToString());
              return -1;
          }
          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -2)
          {
              System.Windows.Forms.MessageBox.Show("全部审核完毕！没有审核流！");
              // HBillName is concatenated in as the table name and lngBillKey as the HinterID key.
              pubCN.RunProc("update " + HBillName + " set HBillStatus=2 Where HinterID=" + lngBillKey);
              return -2;
          }
          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -3)
          {
              System.Windows.Forms.MessageBox.Show("全部审核完毕！不需要再审核！");
              return -3;
          }

          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == 1)
          {
              // Status 1 sets the same HBillStatus 2 as -2 but shows no message, so the return
              // value is the only way the caller can tell the two apart.
              pubCN.RunProc("update " + HBillName + " set HBillStatus=2 Where HinterID=" + lngBillKey);
              return 1;
          }
          else
          {
              // Any sStatus other than -1, -2, -3 or 1 marks the bill with HBillStatus 6 and
              // returns 0.
              pubCN.RunProc("update " + HBillName + " set HBillStatus=6 Where HinterID=" + lngBillKey);
              return 0;
          }
      }

      /// <summary>
      /// Same as the first overload, but mode 2 opens the form for unapproval; it uses the same -1
      /// reset and shared-status return.
      /// </summary>
      public static int Xt_BillCheckFlowStatusback1(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
      {
          Pub_Class.ClsPub.HCheckStatus = -1;
          Xt_BillCheckFlowStatusNow(mvarItemKey, lngBillKey, sBillNo, HCheckFlowID, "", 2, HBillName);
          return Pub_Class.ClsPub.HCheckStatus;
      }

      /// <summary>
      /// 十步反审批
      /// </summary>
      public static int Xt_BillCheckFlowStatusback(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
      {
          System.Data.DataSet objDataSet;
          SQLHelper.ClsCN pubCN = new SQLHelper.ClsCN();
          string strSql = "";
          // Same argument layout as approval but without the note: flow ID, item key, bill key,
          // user.
          strSql = strSql + "," + HCheckFlowID + "";
          strSql = strSql + ",'" + (mvarItemKey ?? "").Replace("'", "''") + "'";
          strSql = strSql + "," + lngBillKey + "";
          strSql = strSql + ",'" + (Pub_Class.ClsPub.CurUserName ?? "").Replace("'", "''") + "'";

          if (strSql.Trim().Length > 0)
          {
              strSql = strSql.Substring(1, strSql.Length - 1);
          }
          // The sStatus mapping mirrors approval, except that outcomes 1 and -2 set HBillStatus to
          // 1 instead of 2.
          objDataSet = pubCN.RunProcReturn("exec h_p_Xt_BillCheckFlowStatusback " + strSql, "h_p_Xt_BillCheckFlowStatus");
          if (objDataSet == null || objDataSet.Tables[0].Rows.Count == 0)
          {
              System.Windows.Forms.MessageBox.Show("判断审核状态失败！");
              return -1;
          }
          if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -1)
          {
              System.Windows.Forms.MessageBox.Show(objDataSet.Tables[0].Rows[0]["sMsg"].ToString());
              return -1;
          }
          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -2)
          {
              System.Windows.Forms.MessageBox.Show("全部反审完毕！");
              pubCN.RunProc("update " + HBillName + " set HBillStatus=1 Where HinterID=" + lngBillKey);
              return -2;
          }
          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == -3)
          {
              System.Windows.Forms.MessageBox.Show("还没有审核，不需要反审核！");
              return -3;
          }

          else if (Pub_Class.ClsPub.isInt(objDataSet.Tables[0].Rows[0]["sStatus"]) == 1)
          {
              pubCN.RunProc("update " + HBillName + " set HBillStatus=1 Where HinterID=" + lngBillKey);
              return 1;
          }
          else
          {
              pubCN.RunProc("update " + HBillName + " set HBillStatus=6 Where HinterID=" + lngBillKey);
              return 0;
          }
      }

      //调用窗体
      public static void Xt_BillCheckFlowStatusNow(string HBillTypeID, long HBillInterID, string sBillNo, long HCheckFlowID, string sMsg, int sStatus, string HBillName)
      {
          // Copies the bill identity and mode onto the form before showing it; sMsg goes straight
          // into the label.
          Xt_BillCheckFlowStatusNow frm = new Xt_BillCheckFlowStatusNow();
          frm.HBillTypeID = HBillTypeID;
          frm.HBillInterID = HBillInterID;
          frm.HCheckFlowID = HCheckFlowID;
          frm.sBillNo = sBillNo;
          frm.lblMsg.Text = sMsg;
          frm.HBillName = HBillName;
          frm.sStatus = sStatus;
          // sStatus picks the button caption: 1 is approve, 2 is unapprove, and 0 hides the
          // button; any other value keeps the form's own caption.
          if (sStatus == 1)
          {
              frm.button1.Text = "审核";
          }
          else if (sStatus == 2)
          {
              frm.button1.Text = "反审";
          }
          else if (sStatus == 0)
          {
              frm.button1.Text = "确定";
              frm.button1.Visible= false; 
          }
          // Modal, so this returns only after the form closes, which is when the wrapper overloads
          // read HCheckStatus.
          frm.ShowDialog();
      }
	  				  		
	}
}
