/*
 * Starts the child host process. It takes two pipe handle strings from the command line and
 * returns at once unless both are present. It then kills other copies of the same executable
 * running in the same Windows session, and runs a message loop. The pipe worker is started on the
 * loop's first idle, and Stop runs after the loop ends.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using TerminalHelpers;


namespace TerminalHelpers.Host
{
    static class Program
    {
        /// <summary>
        /// Set in Main before CloseAnotherInstance reads it.
        /// </summary>
        static int CurrentSessionID = 0;
        static ClassWork cWork = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            string parentSenderID = "";
            string parentReceiverID = "";

            string[] commandLine = System.Environment.GetCommandLineArgs();

            // Element 0 is the program itself, so the handles are elements 1 and 2; any further
            // arguments are ignored.
            if (commandLine.Length >= 3)
            {
                parentSenderID = commandLine[1];
                parentReceiverID = commandLine[2];
            }

            if ( parentSenderID.Length == 0 || parentReceiverID.Length == 0 )
            {
                return;
            }

            CurrentSessionID = Process.GetCurrentProcess().SessionId;

            CloseAnotherInstance();

            cWork = new ClassWork();

            // The pipe thread starts once the message loop runs, so that its Application.Exit
            // always has a loop to end, even when the parent closes its end at once.
            EventHandler startWork = null;
            startWork = (sender, e) => { Application.Idle -= startWork; cWork.Start(parentSenderID, parentReceiverID); };
            Application.Idle += startWork;

            Application.Run();

            cWork.Stop();
        }
        /// <summary>
        /// Kills processes that have the same process name, the same session and the same
        /// executable path, skipping this process. A process that throws, for example when its
        /// MainModule cannot be read, is skipped.
        /// </summary>
        static void CloseAnotherInstance()
        {
            try
            {
                Process CurrentProcess = Process.GetCurrentProcess();
                int CurrentID = CurrentProcess.Id;
                string CurrentModuleName = CurrentProcess.MainModule.FileName;

                Process[] allProcess = Process.GetProcessesByName(CurrentProcess.ProcessName);
                foreach(Process aProcess in allProcess)
                {
                    try
                    {
                        if (aProcess.Id == CurrentID) continue;

                        if (aProcess.SessionId != CurrentSessionID) continue;

                        if (aProcess.MainModule.FileName != CurrentModuleName) continue;

                        aProcess.Kill();

                    }
                    catch { }
                }
            }
            catch
            {

            }
        }

    }
}
