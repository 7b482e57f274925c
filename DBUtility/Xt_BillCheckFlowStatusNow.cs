/*
 * Dialog that runs a check or uncheck of one bill through ClsPub when its button is pressed. The
 * caller fills the public bill fields and sStatus before showing it, then reads
 * ClsPub.HCheckStatus after it closes.
 */
using System;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 审核状态窗体：sStatus 1 审核、2 反审、0 只显示。按钮执行后把结果放进 HCheckStatus 并关闭。
    /// </summary>
    public partial class Xt_BillCheckFlowStatusNow : Form
    {
        public string HBillTypeID;      //单据类型
        public long HBillInterID;       //单据内码
        public long HCheckFlowID;       //审核流ID
        public string sBillNo;          //单据号
        public string HBillName;        //单据表名
        public int sStatus;             //1 审核 2 反审 0 只显示

        public Xt_BillCheckFlowStatusNow()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With sStatus 0 or any other value no call runs, and HCheckStatus keeps whatever
            // value it held before the dialog opened.
            if (sStatus == 1)
            {
                ClsPub.HCheckStatus = ClsPub.Xt_BillCheckFlowStatus(HBillInterID, sBillNo, HBillTypeID, HCheckFlowID, "", HBillName);
            }
            else if (sStatus == 2)
            {
                ClsPub.HCheckStatus = ClsPub.Xt_BillCheckFlowStatusback(HBillInterID, sBillNo, HBillTypeID, HCheckFlowID, HBillName);
            }
            this.Close();
        }
    }
}
