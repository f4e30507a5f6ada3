/*
 * Takes a VID from the first argument and sends it to a version check. Only when that check
 * returns "0" does it stop running BelnoVia processes, download the latest build from the
 * configured UpdateServer over BelnoVia.exe, and start it.
 */
using System;
using System.Configuration;
using System.Net;
using System.Diagnostics;
using System.Threading;
namespace autoupdate 
{
    class main
    {
        static void Main(string[] args)
        {
            // With no arguments, this throws IndexOutOfRangeException.
            string vid = args[0];
            string post = string.Format("VID={0}", vid);
            Program ch = new Program();
            string updateDetermine = ch.versionChecker(post);
            if(updateDetermine != "0")
            {
            }
            else
            {
                Process[] processes = Process.GetProcesses();

                foreach (Process process in processes)
                {
                    string prc = process.ProcessName;

                    // For each process with this exact name, um.exe is launched and then that
                    // process is killed.
                    if (prc.CompareTo("BelnoVia") == 0)
                    {
                        Process.Start("um.exe");
                        process.Kill();
                    }
                }

                // Kill does not wait for exit, so this pause gives killed processes time to close
                // before their executable is overwritten.
                Thread.Sleep(2000);

                //DOWNLOAD
                using (WebClient Client = new WebClient())
                {
                    // The relative target path resolves against the current working directory,
                    // which is also where the next line starts BelnoVia.exe from.
                    Client.DownloadFile(ConfigurationManager.AppSettings["UpdateServer"] + "/download/BelnoVia_LatestVersion.exe", @"BelnoVia.exe");
                }

                Process.Start("BelnoVia.exe");

            }
        }
    }
}
