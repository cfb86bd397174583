using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace OneTouchPhoto {
    static class Program {
        public static FrmMain refForm1;

        [DllImport("kernel32", SetLastError = true)]
        static extern bool AttachConsole(int parent);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        ///
        [STAThread]
        static void Main(string[] args)
           { if (args.Length > 0)
               {
               // Passing -1 attaches to the parent process console, so command-line runs can
               // print; the return value is not checked.
               AttachConsole(-1);
               System.Console.WriteLine("Filtering Image");
               }

            // A failure here is logged to the Application event log and start-up continues with
            // the form anyway.
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (Exception e) {
                   // Set the source name for the Event Log.  
                   string sSource = "1-TouchPhoto.ExceptionLog";

                   // Create the source, if it does not already exist.  
                   if (!EventLog.SourceExists(sSource))
                       EventLog.CreateEventSource(sSource, "Application");
                   EventLog eLog = new EventLog();
                   eLog.Source = sSource;
                   string sMsg = string.Format("Exception: {0} \n\nStack: {1}", e.Message, e.StackTrace);
                   eLog.WriteEntry(sMsg, System.Diagnostics.EventLogEntryType.Error);          
                }


            refForm1 = new FrmMain();
            // Arguments must reach the form before Application.Run starts its message loop.
            refForm1.SetEntryArgs(args);

            Application.Run(refForm1);
            System.Console.WriteLine(" ");
          } //End of main
         }// End of class
}// End of namespace.
