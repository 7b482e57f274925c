/*
 * Runs data.sql from the program folder before anything else, then reads the system parameters,
 * whose company name heads the window title, and binds the first table of the order query to a
 * read-only grid. The warehouse button opens the lookup modally and copies the code and name of
 * the selected row into the bottom label, but only when the lookup closes with OK and has a
 * current row.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;

namespace Example
{
    /// <summary>
    /// 示例：加载系统参数，在表格里显示委外订单列表，用 frmHlpInfoForBig 选一个仓库。
    /// 连接来自程序目录的 HXErp.ini。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string sErrMsg = "";
            // Runs ahead of every query below.
            new SQLHelper.ClsCN().RunProc(File.ReadAllText(Path.Combine(ClsPub.AppPath, "data.sql")));
            ClsXt_SystemParameter oSystemParameter = new ClsXt_SystemParameter();
            oSystemParameter.ShowBill(ref sErrMsg);

            Form frmMain = new Form { Text = oSystemParameter.omodel.WMS_CampanyName + " - 委外订单", Width = 640, Height = 360 };
            DataGridView grdMain = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
            Label lblWarehouse = new Label { Dock = DockStyle.Bottom, Text = "仓库：" };
            Button cmdWarehouse = new Button { Dock = DockStyle.Top, Text = "选择仓库" };
            // The grid is added first, so it is docked last and fills only the space that the
            // button and label leave.
            frmMain.Controls.AddRange(new Control[] { grdMain, lblWarehouse, cmdWarehouse });
            grdMain.DataSource = new BLL.ClsKf_EntrustInBill().GetWW_WWOrderBillList(" Where 1=1 order by HBillNo", ref sErrMsg).Tables[0];

            cmdWarehouse.Click += (s, e) =>
            {
                // 以 H 开头的列在查询窗体里是隐藏的，所以代码和名称用中文列名
                frmHlpInfoForBig frmHlp = new frmHlpInfoForBig { sBill = "Gy_Warehouse", sOtherItem = "HItemID,HNumber 代码,HName 名称", sNumberColName = "HNumber", sNameColName = "HName", sLike = "", sOrderItem = " order by HNumber", sTitle = "仓库" };
                frmHlp.ShowDialog();
                if (frmHlp.OKTag == ClsPub.Enum_OKTag.OK && frmHlp.grdShow.CurrentRow != null)
                    lblWarehouse.Text = "仓库：" + frmHlp.grdShow.CurrentRow.Cells["代码"].Value + " " + frmHlp.grdShow.CurrentRow.Cells["名称"].Value;
                // ShowDialog does not dispose the form on close, so the form is disposed here
                // after its grid has been read.
                frmHlp.Dispose();
            };
            Application.Run(frmMain);
        }
    }
}
