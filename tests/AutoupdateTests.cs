/*
 * Runs the built autoupdate.exe under mono as a separate process against a LocalServer and checks
 * what it asks and what it writes. The copied executable gets its own config file pointing
 * UpdateServer at that server. Each run uses a scratch working folder, so downloaded files can be
 * seen.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace tests
{
    public class AutoupdateTests
    {
        [Fact]
        public void OnlyAnOutdatedVersionDownloadsTheLatestBuild()
        {
            string built = Path.GetDirectoryName(typeof(AutoupdateTests).Assembly.Location);
            string exeFolder = NewFolder();
            string workFolder = NewFolder();
            using (LocalServer server = new LocalServer())
            {
                File.Copy(Path.Combine(built, "autoupdate.exe"), Path.Combine(exeFolder, "autoupdate.exe"));
                File.WriteAllText(Path.Combine(exeFolder, "autoupdate.exe.config"),
                    "<configuration><appSettings><add key=\"UpdateServer\" value=\"" + server.Url + "\" /></appSettings></configuration>");
                server.Answer("/download/BelnoVia_LatestVersion.exe", "the latest build");

                // The server still logs this POST, which the assertion below counts.
                Run(exeFolder, workFolder, "1.0.0"); // the check fails: 404
                server.Answer("/versionchecker.php", "1");
                Run(exeFolder, workFolder, "1.0.1");
                Assert.Equal(new[] { "POST /versionchecker.php VID=1.0.0", "POST /versionchecker.php VID=1.0.1" }, server.Requests);
                // Neither the failed check nor a reply of 1 may leave anything in the working
                // folder.
                Assert.Empty(Directory.GetFileSystemEntries(workFolder));

                server.Answer("/versionchecker.php", "0");
                Run(exeFolder, workFolder, "1.0.0");
                // A reply of 0 makes autoupdate fetch the download path and save it as
                // BelnoVia.exe in its working directory.
                Assert.Equal("the latest build", File.ReadAllText(Path.Combine(workFolder, "BelnoVia.exe")));
            }
            Directory.Delete(exeFolder, true);
            Directory.Delete(workFolder, true);
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void Run(string exeFolder, string workFolder, string vid)
        {
            // The version goes in as the process argument; the 30-second WaitForExit fails the
            // test rather than blocking forever if autoupdate hangs.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(exeFolder, "autoupdate.exe") + "\" " + vid);
            start.WorkingDirectory = workFolder;
            start.UseShellExecute = false;
            using (Process autoupdate = Process.Start(start))
            {
                Assert.True(autoupdate.WaitForExit(30000));
            }
        }
    }
}
