using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using Xunit;

namespace Tests
{
    public class DataAccessTests
    {
        public DataAccessTests()
        {
            TestEnv.UseDb();
        }

        [Fact]
        public void ConfigIsSeen()
        {
            Assert.Equal(TestEnv.sConnString, ConfigurationSettings.AppSettings["ConnectionString"]);
            Assert.Equal(1, new ClsCN().RunProcReturn("select 1 as a", "t").Tables[0].Rows[0][0]);
        }
    }
}
