using System;
using System.Windows.Forms;
using Pub_Control;
using Xunit;

namespace Tests
{
    public class FormsTests
    {
        [Fact]
        public void FormsWithResources_CanBeCreated_WithTheirImageLists()
        {
            Form[] oForms = { new Gy_GridView_Hide(), new frmHlpInfoForBig(), new frmHlpInfo_View(), new frm_S_BillQueryCondition_Base(), new frm_G_BillQueryCondition_Base() };
            foreach (Form oFrm in oForms)
                oFrm.Dispose();
        }
    }
}
