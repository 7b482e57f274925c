using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Test helpers: fresh folders.
    /// </summary>
    public static class TestEnv
    {
        public static string NewDir()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "hxtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            return sDir;
        }
    }
}
