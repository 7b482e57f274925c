using System;
using System.Windows.Forms;
using DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>Ten-step approval and reversal through DBUtility.ClsPub and its dialog.</summary>
    public class ApprovalTests
    {
        public ApprovalTests()
        {
            TestEnv.UseDb();
            // Approvals are recorded against this current user name, so step 1, which names no
            // approver, accepts it and step 2 refuses it until the user is switched.
            Pub_Class.ClsPub.CurUserName = "张三";
        }

        private static long BillStatus(long HInterID)
        {
            return Convert.ToInt64(TestEnv.Query("select HBillStatus from T_Bill where HInterID=" + HInterID).Rows[0][0]);
        }

        [Fact]
        public void TwoStepFlow_ApprovedStepByStep_ThenReversed_NoFlowApprovesAtOnce()
        {
            // Flow 7 has two steps: step 1 with an empty approver and step 2 tied to one named
            // user; flow 8 has no rows, so bill 2 has no flow at all.
            TestEnv.Exec("create table T_Bill (HInterID bigint, HBillStatus int); insert into T_Bill values (1,1), (2,1), (3,1);" +
                         "insert into Xt_CheckFlowStep values (7,1,''), (7,2,'老板')");
            TestEnv.WithMessageBoxesClosed(() =>
            {
                // The expected codes trace the flow: 0 after step 1 with status 6, -1 when the
                // wrong user tries step 2, 1 with status 2 when the final step is approved, then
                // -3 once nothing is left to approve.
                Assert.Equal(0, ClsPub.Xt_BillCheckFlowStatus(1, "WW0001", "1201", 7, "同意", "T_Bill"));
                Assert.Equal(6, BillStatus(1));
                Assert.Equal(-1, ClsPub.Xt_BillCheckFlowStatus(1, "WW0001", "1201", 7, "同意", "T_Bill"));
                Assert.Contains("第2步应由 老板 审核！", TestEnv.Messages);
                Pub_Class.ClsPub.CurUserName = "老板";
                Assert.Equal(1, ClsPub.Xt_BillCheckFlowStatus(1, "WW0001", "1201", 7, "同意", "T_Bill"));
                Assert.Equal(2, BillStatus(1));
                Assert.Equal(-3, ClsPub.Xt_BillCheckFlowStatus(1, "WW0001", "1201", 7, "", "T_Bill"));

                // Reversal walks back: 0 undoes step 2 and returns the status to 6, 1 undoes step
                // 1 and gives status 1, and -3 when nothing remains to reverse.
                Assert.Equal(0, ClsPub.Xt_BillCheckFlowStatusback(1, "WW0001", "1201", 7, "T_Bill"));
                Assert.Equal(6, BillStatus(1));
                Assert.Equal(1, ClsPub.Xt_BillCheckFlowStatusback(1, "WW0001", "1201", 7, "T_Bill"));
                Assert.Equal(1, BillStatus(1));
                Assert.Equal(-3, ClsPub.Xt_BillCheckFlowStatusback(1, "WW0001", "1201", 7, "T_Bill"));

                Assert.Equal(-2, ClsPub.Xt_BillCheckFlowStatus(2, "WW0002", "1201", 8, "", "T_Bill"));
                Assert.Equal(2, BillStatus(2));
                Assert.Contains("全部审核完毕！没有审核流！", TestEnv.Messages);
            });

            // The dialog in approve mode: its button runs the approval, the wrapper returns the status.
            int iStatus = -9;
            // A WinForms timer ticks on this thread's message loop, so the click can happen only
            // while the call below is pumping messages with the dialog open; the poll stops at the
            // first match so that the button is clicked once.
            using (Timer oTimer = new Timer { Interval = 100 })
            {
                oTimer.Tick += (s, e) =>
                {
                    foreach (Form oFrm in Application.OpenForms)
                    {
                        if (oFrm is Xt_BillCheckFlowStatusNow)
                        {
                            oTimer.Stop();
                            Assert.Equal("审核", ((Xt_BillCheckFlowStatusNow)oFrm).button1.Text);
                            ((Xt_BillCheckFlowStatusNow)oFrm).button1.PerformClick();
                            break;
                        }
                    }
                };
                oTimer.Start();
                TestEnv.WithMessageBoxesClosed(() => iStatus = ClsPub.Xt_BillCheckFlowStatus(3, "WW0003", "1201", 7, "T_Bill"));
            }
            Assert.Equal(0, iStatus);
            Assert.Equal(6, BillStatus(3));
        }
    }
}
