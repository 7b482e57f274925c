using System;
using System.IO;
using System.Windows.Forms;
using Pub_Class;
using Xunit;

namespace Tests
{
    public class PubClassTests
    {
        [Fact]
        public void Conversions_GiveDefaultsForNullDBNullAndBadText()
        {
            Assert.Equal("", ClsPub.isStrNull(null));
            Assert.Equal("", ClsPub.isStrNull(DBNull.Value));
            Assert.Equal("3", ClsPub.isStrNull(3));
            Assert.Equal(" a ", ClsPub.isStrNull(" a "));
            Assert.Equal(0, ClsPub.isLong(DBNull.Value));
            Assert.Equal(0, ClsPub.isLong("abc"));
            Assert.Equal(-3, ClsPub.isInt(" -3 "));
            Assert.Equal(0, ClsPub.isInt(null));
            Assert.Equal(1.5, ClsPub.isDoule("1.5"));
            Assert.Equal(0, ClsPub.isDoule("x"));
            Assert.False(ClsPub.isBool(0));
            Assert.False(ClsPub.isBool(DBNull.Value));
            Assert.False(ClsPub.isBool("no"));
            Assert.True(ClsPub.isBool(true));
            Assert.True(ClsPub.isBool("True"));
            Assert.True(ClsPub.isBool("1"));
            Assert.Equal("1", ClsPub.BoolToString(true));
            Assert.Equal("0", ClsPub.BoolToString(false));
        }

        [Fact]
        public void OKTag_AliasesMeanTheSameAndDefaultIsNotOK()
        {
            Assert.Equal(ClsPub.Enum_OKTag.OK, ClsPub.Enum_OKTag.OKTag_OK);
            Assert.Equal(ClsPub.Enum_OKTag.OK, ClsPub.Enum_OKTag.确定);
            Assert.NotEqual(ClsPub.Enum_OKTag.OK, default(ClsPub.Enum_OKTag));
        }

        [Fact]
        public void Ini_MissingGivesNotFound_WriteThenRead()
        {
            string sDir = TestEnv.NewDir();
            string sFile = sDir + "\\a.ini";
            Assert.Equal("没有找到！", ClsIni.ReadIni("S", "K", sFile));
            Assert.True(ClsIni.WriteIni("S", "K", "值1", sFile));
            Assert.True(ClsIni.WriteIni("S", "K2", "", sFile));
            Assert.True(ClsIni.WriteIni("S", "K", "值2", sFile));
            Assert.Equal("值2", ClsIni.ReadIni("S", "K", sFile));
            Assert.Equal("", ClsIni.ReadIni("S", "K2", sFile));
            Assert.Equal("没有找到！", ClsIni.ReadIni("S", "K3", sFile));
            Assert.Equal("没有找到！", ClsIni.ReadIni("T", "K", sFile));
        }

        [Fact]
        public void GridLayout_SavedAndRestored_NothingWhenColumnsDiffer()
        {
            string sDir = TestEnv.NewDir();
            DataGridView grd = new DataGridView();
            grd.Columns.Add("a", "A");
            grd.Columns.Add("b", "B");
            grd.Columns[0].Width = 55;
            grd.Columns[1].Width = 77;
            ClsPub.SaveGridView(grd, "frmX", sDir);
            ClsPub.DefaultGridView(grd);
            Assert.Equal(100, grd.Columns[0].Width);
            ClsPub.GetGridView(grd, "frmX", sDir);
            Assert.Equal(55, grd.Columns[0].Width);
            Assert.Equal(77, grd.Columns[1].Width);

            grd.Columns.Add("c", "C");
            grd.Columns[0].Width = 60;
            ClsPub.GetGridView(grd, "frmX", sDir);
            Assert.Equal(60, grd.Columns[0].Width);
            ClsPub.GetGridView(grd, "frmY", sDir);
            Assert.Equal(60, grd.Columns[0].Width);
        }
    }
}
