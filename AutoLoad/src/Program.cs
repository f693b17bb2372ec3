/*
 * Launches the configured start executable, first installing a pending "<name>.copy" over it.
 * Settings are loaded from the "config" folder beside this assembly. With any argument, running
 * instances are killed first. With no argument, the program exits if one is already running. It
 * then overwrites the executable from the copy, retrying until this succeeds, deletes the copy and
 * starts the executable. Any exception ends the program without output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace AutoLoad
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                var currentDir = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                var assetlDir = Path.Combine(currentDir.FullName, "config");
                if (Directory.Exists(assetlDir))
                {
                    // Loaded here so EmStartProcName is set before the process lookups below.
                    ConfigFilesClass.LoadAppInfo(assetlDir);
                }
                // Any argument, whatever its value, forces a restart by killing the running
                // instances.
                if (args.Length >= 1)
                {
                    Process[] processes = Process.GetProcessesByName(ConfigFilesClass.EmStartProcName);
                    if (processes != null && processes.Length > 0)
                    {
                        for (int i = 0; i < processes.Length; i++)
                        {
                            processes[i].Kill();
                        }
                    }
                }
                else
                {
                    Process[] processes = Process.GetProcessesByName(ConfigFilesClass.EmStartProcName);
                    if (processes != null && processes.Length > 0)
                    {
                        // Without arguments, an instance that is already running means no update
                        // and no new start.
                        return;
                    }
                }

                // Everything after this check runs only when the config folder exists.
                if (Directory.Exists(assetlDir))
                {
                    //Get Info
                    ConfigFilesClass.LoadAppInfo(assetlDir);

                    //Copy Exe
                    string exeCopy = Path.Combine(currentDir.FullName, ConfigFilesClass.EmStartName + ".copy");
                    string exePath = Path.Combine(currentDir.FullName, ConfigFilesClass.EmStartName);
                    if (File.Exists(exeCopy))
                    {
                        // File.Copy throws while the target is locked, for example by a killed
                        // process that has not yet exited. It retries every 100 ms with no limit.
                        while (true)
                        {
                            try
                            {
                                File.Copy(exeCopy, exePath, true);
                                break;
                            }
                            catch (Exception ex)
                            {
                                Thread.Sleep(100);
                            }
                        }
                        // Removing the copy stops the next launch from installing it again.
                        File.Delete(exeCopy);

                    }

                    //StartProc
                    Process proc = new Process();
                    proc.StartInfo.FileName = exePath;
                    proc.Start();
                }
            }
            catch(Exception ex)
            {
                var exStr = ex.ToString();
            }
        }
    }
}
