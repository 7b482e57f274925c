using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>App.config of the tests: appSettings ConnectionString points at the database stand-in.</summary>
    class TestConfig : System.Configuration.Internal.IInternalConfigSystem
    {
        public System.Configuration.Internal.IInternalConfigSystem oBase;
        public bool SupportsUserConfig { get { return oBase.SupportsUserConfig; } }
        public void RefreshConfig(string sSectionName) { oBase.RefreshConfig(sSectionName); }
        public object GetSection(string sSectionName)
        {
            if (sSectionName != "appSettings")
                return oBase.GetSection(sSectionName);
            System.Collections.Specialized.NameValueCollection oSettings = new System.Collections.Specialized.NameValueCollection();
            oSettings["ConnectionString"] = TestEnv.sConnString;
            return oSettings;
        }
    }

    /// <summary>
    /// Test helpers: the database stand-in, fresh folders, driving a modal dialog, closing message boxes.
    /// </summary>
    public static class TestEnv
    {
        private static SqlServer.Server oServer;
        private static string sDbAppPath;
        public static string sConnString;

        /// <summary>
        /// Starts the database stand-in once (a fresh database from stubs/SqlServer/db), and points
        /// ClsPub.AppPath at a folder whose HXErp.ini names it, as the host program's folder would;
        /// SQLHelper222's App.config ConnectionString names it too.
        /// </summary>
        public static void UseDb()
        {
            if (oServer == null)
            {
                oServer = SqlServer.Server.Start(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db"));
                sDbAppPath = NewDir();
                string sIni = "";
                foreach (string sSection in new[] { "Erp", "K3Erp", "K32Erp", "K33Erp" })
                    sIni += "[" + sSection + "]\nServer=127.0.0.1," + oServer.Port + "\nDataBase=" + sSection + "\nUserName=sa\nPassWord=x\n";
                sIni += "[CLOUD]\nUrl=http://127.0.0.1:1/k3cloud/\nAcc=test\nUserName=demo\nPassWord=888888\n";
                File.WriteAllText(Path.Combine(sDbAppPath, "HXErp.ini"), sIni);
                sConnString = "Data Source=127.0.0.1," + oServer.Port + ";DataBase=Erp;User ID=sa;PWD=x";
                // The runner has loaded its own App.config, so the setting that SQLHelper222 reads
                // is served by a wrapper around the loaded configuration.
                FieldInfo oField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                ConfigurationManager.GetSection("appSettings");
                oField.SetValue(null, new TestConfig { oBase = (System.Configuration.Internal.IInternalConfigSystem)oField.GetValue(null) });
            }
            Pub_Class.ClsPub.AppPath = sDbAppPath;
        }

        /// <summary>Sets up rows for a test (the test's own SQL, not the code under test).</summary>
        public static void Exec(string sSQL)
        {
            UseDb();
            using (SqlConnection oCn = new SqlConnection(sConnString))
            {
                oCn.Open();
                new SqlCommand(sSQL, oCn).ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sSQL)
        {
            UseDb();
            DataTable dt = new DataTable();
            new SqlDataAdapter(sSQL, sConnString).Fill(dt);
            return dt;
        }

        public static string NewDir()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "hxtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        /// <summary>Texts of the message boxes closed so far.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>The button pressed on the next message boxes.</summary>
        public static DialogResult MessageBoxAnswer = DialogResult.OK;

        private static void CloseMessageBoxes()
        {
            foreach (Form oFrm in new List<Form>(Application.OpenForms.Cast()))
            {
                if (!oFrm.GetType().Name.Contains("MessageBox"))
                    continue;
                FieldInfo oText = oFrm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(oText == null ? oFrm.Text : (string)oText.GetValue(oFrm));
                oFrm.DialogResult = MessageBoxAnswer;
            }
        }

        private static IEnumerable<Form> Cast(this FormCollection oForms)
        {
            foreach (Form oFrm in oForms)
                yield return oFrm;
        }

        /// <summary>
        /// Runs act on this thread with a timer that closes every message box it opens.
        /// </summary>
        public static void WithMessageBoxesClosed(Action act)
        {
            using (Timer oTimer = new Timer { Interval = 100 })
            {
                oTimer.Tick += (s, e) => CloseMessageBoxes();
                oTimer.Start();
                act();
            }
        }

        /// <summary>
        /// Shows frm modally and runs act once it is up; message boxes are closed, and a form
        /// still open after 20 s is closed so that a broken dialog fails instead of hanging.
        /// </summary>
        public static void ShowDialog(Form frm, Action act)
        {
            Exception oError = null;
            DateTime dEnd = DateTime.Now.AddSeconds(20);
            // Two timers: Mono does not fire a timer again while its own Tick is still running,
            // so the watcher that closes message boxes must not be the one that runs act.
            using (Timer oStart = new Timer { Interval = 150 })
            using (Timer oWatch = new Timer { Interval = 100 })
            {
                oStart.Tick += (s, e) =>
                {
                    if (!frm.Visible)
                        return;
                    oStart.Stop();
                    try { act(); }
                    catch (Exception ex) { oError = ex; frm.Close(); }
                };
                oWatch.Tick += (s, e) =>
                {
                    CloseMessageBoxes();
                    if (DateTime.Now > dEnd && frm.Visible)
                    {
                        oError = new TimeoutException(frm.Name + " did not close");
                        frm.Close();
                    }
                };
                oStart.Start();
                oWatch.Start();
                frm.ShowDialog();
            }
            if (oError != null)
                throw oError;
        }

        /// <summary>Lets the form's own timers and events run until cond holds (at most 10 s).</summary>
        public static void WaitFor(Func<bool> cond)
        {
            DateTime dEnd = DateTime.Now.AddSeconds(10);
            while (!cond() && DateTime.Now < dEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Calls a form's private event handler, as the control it is wired to would.</summary>
        public static void Raise(object oForm, string sHandler, EventArgs e)
        {
            oForm.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(oForm, new object[] { oForm, e });
        }

        public static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }
    }
}
