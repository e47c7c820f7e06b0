/*
 * Starts mongoose.exe, then opens Trailmap.html from localhost port 8080; the program waits for
 * neither process and stops neither.
 */
using System.Diagnostics;

namespace TrailMapLauncher
{
    class Program
    {
        static void Main(string[] args)
        {
            Process pr = new Process();
            pr.StartInfo.FileName = "mongoose.exe";
            pr.Start();

            Process brwsr = new Process();
            brwsr.StartInfo.FileName = "http://localhost:8080/Trailmap.html";
            brwsr.Start();
        }
    }
}
