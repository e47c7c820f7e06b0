/*
 * Runs the launcher program under mono in a fresh temporary folder holding a copy of the host
 * page. It captures the launcher's standard output and checks that the printed HTML embeds the
 * Silverlight plugin with TrailMap.xap as its source. The repository root and the launcher path
 * come from AssemblyMetadata attributes on the test assembly. Cleanup kills the process named in
 * the pid file, if one was written, and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace TrailMap.Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// First throws InvalidOperationException when no attribute has the key, which fails the
        /// test at once.
        /// </summary>
        static string Metadata(string key)
        {
            return typeof(LauncherTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;
        }

        [Fact]
        public void LauncherServesTheHostPageToTheBrowser()
        {
            string root = Metadata("RepoRoot");
            // A new uniquely named folder per run keeps runs and their pid files apart.
            string folder = Directory.CreateTempSubdirectory("trailmap").FullName;
            File.Copy(Path.Combine(root, "TrailMap", "web", "Trailmap.html"), Path.Combine(folder, "Trailmap.html"));
            string pidFile = Path.Combine(folder, "mongoose.pid");

            // The launcher path is quoted so a path containing spaces reaches mono as one
            // argument.
            var start = new ProcessStartInfo("mono", "\"" + Metadata("Launcher") + "\"")
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
            };
            // Putting the repository's stubs folder first on PATH makes commands the launcher runs
            // resolve there before anywhere else.
            start.Environment["PATH"] = Path.Combine(root, "stubs") + Path.PathSeparator + start.Environment["PATH"];
            var page = new StringBuilder();
            var launcher = new Process { StartInfo = start };
            // The server and the browser stand-in inherit the launcher's output, so it is read as it
            // comes rather than to its end.
            launcher.OutputDataReceived += (s, e) => { lock (page) page.AppendLine(e.Data); };
            try
            {
                launcher.Start();
                launcher.BeginOutputReadLine();
                // The launcher itself must finish within 60000 ms and exit with code 0.
                Assert.True(launcher.WaitForExit(60000));
                Assert.Equal(0, launcher.ExitCode);
                string html = "";
                // Polls for up to 600 × 100 ms, about a minute, because lines from child processes
                // can arrive after the launcher has exited.
                for (int i = 0; i < 600 && !html.Contains("</html>"); i++)
                {
                    Thread.Sleep(100);
                    // The output handler appends on another thread, so the builder is read under
                    // the same lock.
                    lock (page) html = page.ToString();
                }

                Assert.Contains("type=\"application/x-silverlight-2\"", html);
                Assert.Contains("value=\"ClientBin/TrailMap.xap\"", html);
            }
            finally
            {
                if (File.Exists(pidFile))
                {
                    // Trim drops the trailing newline so int.Parse accepts the id.
                    Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())).Kill();
                }
                Directory.Delete(folder, true);
            }
        }
    }
}
