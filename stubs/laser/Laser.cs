// Stand-ins for the laser system's programs, which these machines lack. OneTouchPhoto.csproj
// builds them into laser/ beside the exe, laid out as under "Program Files":
//   PELVEBEX/PELVEBEXControl.exe  the control program (the photo program only reads its version)
//   ulsdb/UcpGui.dll              the material-selection GUI
//   ulsdb/UILauncher.exe          its launcher, which runs the GUI
// Each carries a Windows version resource, which the compiler makes from the attributes below.
// The GUI answers a raised [PRINTJOB] Req in the photo program's UCPGUI.INI as the real one does
// when the user leaves it: Ack=1 and OK_WAS_PRESSED=1, or 0 when the setting (environment
// variable) ONETOUCH_GUI_ANSWER is Cancel.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

[assembly: AssemblyFileVersion("1.2.0.0")]
[assembly: AssemblyInformationalVersion("1.2.0.0")]

static class Laser
{
    static void Main()
    {
#if LAUNCHER
        AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Path.GetDirectoryName(typeof(Laser).Assembly.Location), "UcpGui.dll"));
#elif GUI
        string root = Environment.GetEnvironmentVariable("ONETOUCH_ROOT");
        string ini = Path.Combine(string.IsNullOrEmpty(root) ? Environment.GetEnvironmentVariable("HOME") : root, "ProgramData/ULSDAT/UCPGUI.INI");
        string text = File.ReadAllText(ini);
        if (Regex.IsMatch(text, "^Req=1", RegexOptions.Multiline))
        {
            string ok = Environment.GetEnvironmentVariable("ONETOUCH_GUI_ANSWER") == "Cancel" ? "0" : "1";
            text = Regex.Replace(text, "^OK_WAS_PRESSED=.*$", "OK_WAS_PRESSED=" + ok, RegexOptions.Multiline);
            File.WriteAllText(ini, Regex.Replace(text, "^Ack=.*$", "Ack=1", RegexOptions.Multiline));
        }
#endif
    }
}
