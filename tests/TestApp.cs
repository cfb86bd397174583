using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OneTouchPhoto.Tests
{
    /// <summary>
    /// Builds FrmMain as the program does and reaches its private members. Every test starts
    /// behind the licence check: it runs the steps FrmMain_Load runs after AllowedToRun.
    /// </summary>
    public static class TestApp
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A fresh data folder for SHGetFolderPath (the Win32 stand-in reads ONETOUCH_ROOT).</summary>
        public static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "otp-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("ONETOUCH_ROOT", root);
            return root;
        }

        public static string ExeDir
        {
            get { return Path.GetDirectoryName(typeof(FrmMain).Assembly.Location); }
        }

        public static object Get(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            object target = o is Type ? null : o;
            FieldInfo f = t.GetField(name, All);
            if (f != null) return f.GetValue(target);
            return t.GetProperty(name, All).GetValue(target, null);
        }

        public static void Set(object o, string name, object value)
        {
            Type t = o as Type ?? o.GetType();
            object target = o is Type ? null : o;
            FieldInfo f = t.GetField(name, All);
            if (f != null) f.SetValue(target, value);
            else t.GetProperty(name, All).SetValue(target, value, null);
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            object target = o is Type ? null : o;
            foreach (MethodInfo m in t.GetMethods(All))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(target, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(t.Name, name);
        }

        /// <summary>
        /// A FrmMain in the state FrmMain_Load leaves it in once the licence check has passed:
        /// the same calls, in the same order, through the form's own methods.
        /// </summary>
        public static FrmMain Start(string root = null, List<string> shown = null)
        {
            // A given root is the data folder of an earlier start (the program started again).
            if (root == null) NewRoot(); else Environment.SetEnvironmentVariable("ONETOUCH_ROOT", root);
            FrmMain frm = new FrmMain();
            // A message during the start fails it (FrmMain_Load would have shown it) instead of
            // waiting for a click, unless the caller takes the messages (shown).
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                StartSteps(frm);
                if (shown != null) shown.AddRange(answerer.Shown);
                else if (answerer.Shown.Count > 0)
                {
                    throw new InvalidOperationException("The start showed: " + string.Join("; ", answerer.Shown));
                }
            }
            return frm;
        }

        static void StartSteps(FrmMain frm)
        {
            Set(typeof(FrmMain).Assembly.GetType("OneTouchPhoto.Program"), "refForm1", frm);
            Set(frm, "strExecPath", ExeDir);
            string strIniPath = (string)Get(frm, "strIniPath");
            string strDataPath = (string)Get(frm, "strDataPath");
            Set(frm, "ulInitialMemory", Call(frm, "GetAvailableMemory"));
            int nSeed = (int)Call(typeof(FrmMain), "GetPrivateProfileInt", "SETTINGS", "RandGen", 0, strIniPath);
            Set(frm, "randGen", new Random(DateTime.Now.Millisecond ^ nSeed));
            int nJpegQuality = (int)Call(typeof(FrmMain), "GetPrivateProfileInt", "SETTINGS", "JpegQuality", Get(frm, "nJpegQuality"), strIniPath);
            if (nJpegQuality > 0 && nJpegQuality <= 100) Set(frm, "nJpegQuality", nJpegQuality);
            Set(frm, "bEnableHotkeys", (int)Call(typeof(FrmMain), "GetPrivateProfileInt", "SETTINGS", "EnableHotkeys", 0, strIniPath) != 0);
            TestSettings ts = (TestSettings)Get(frm, "ts");
            ts.ReadSettings(strIniPath);
            Set(frm, "bDoInitialOpen", ts.bFileOpenAtStart);
            Call(typeof(FrmMain), "WritePrivateProfileString", "SETTINGS", "1-TouchPhoto", "1", Get(frm, "strIniPathUCP"));
            // The print job handshake file, as FrmMain_Load starts it.
            string strGUIPath = strDataPath + "\\UCPGUI.INI";
            Set(frm, "strGUIPath", strGUIPath);
            foreach (string[] kv in new[] { new[] { "PROCESS", "Name", "1-TouchPhoto" }, new[] { "PROCESS", "PID", Call(typeof(FrmMain), "GetCurrentProcessId").ToString() },
                new[] { "PRINTJOB", "Req", "0" }, new[] { "PRINTJOB", "Ack", "0" }, new[] { "PRINTJOB", "OK_WAS_PRESSED", "0" } })
            {
                Call(typeof(FrmMain), "WritePrivateProfileString", kv[0], kv[1], kv[2], strGUIPath);
            }
            XMLParser xp = new XMLParser(ExeDir);
            Set(frm, "xp", xp);
            object filterList = Get(frm, "filterList");
            object[] args = { filterList, ts.bEnableCustom };
            int nStandard = (int)typeof(XMLParser).GetMethod("InitMaterials").Invoke(xp, args);
            Set(frm, "filterList", args[0]);
            Set(frm, "nStandardFilters", nStandard);
            Set(frm, "nCustomFilters", ((System.Collections.ICollection)args[0]).Count - nStandard);
            frm.TText.Init(strDataPath, ExeDir);
            if (frm.TText.LangCount() > 0)
            {
                Call(frm, "InitLangCombo");
            }
            Call(frm, "InitFilterCombo");
            // The ruler units, save type, input folder and last material, as FrmMain_Load reads them.
            bool bMetric = (bool)Call(frm, "GetIniSettingBool", "Metric");
            Set(frm, "rulerMM", bMetric);
            Set(frm, "rulerInch", !bMetric);
            Set(frm, "defSaveExtension", Call(frm, "GetIniSettingString", "SaveType"));
            Set(frm, "inputFileDirec", Call(frm, "GetIniSettingString", "InputPath"));
            string strBackDirec = ExeDir;
            if (Directory.Exists(strBackDirec + "\\html")) strBackDirec += "\\html";
            if (Directory.Exists(strBackDirec + "\\1-Touch")) strBackDirec += "\\1-Touch";
            Set(frm, "backImageDirec", strBackDirec);
            Call(typeof(FrmMain), "WritePrivateProfileString", "SETTINGS", "BackgroundDirec", strBackDirec, strIniPath);
            ComboBox cb = (ComboBox)Get(frm, "comboBoxFilter");
            cb.SelectedIndex = 0;
            int nCat;
            if (int.TryParse((string)Call(frm, "GetIniSettingString", "Category"), out nCat))
            {
                int n = ((List<int>)Get(frm, "filterComboList")).IndexOf(nCat) + 1;
                cb.SelectedIndex = n;
                Set(frm, "strMaterial", frm.strMaterialName(n + 1));
            }
            // The laser system's control program and GUI (stand-ins in stubs/laser when placed under
            // the root's Program Files): missing or too old, printing or Print-Select is off.
            string strUCPPath = (string)Get(frm, "strUCPPath"), strDLLPath = (string)Get(frm, "strDLLPath");
            if (!File.Exists(strUCPPath))
            {
                Set(frm, "strUCPPath", null);
                return;
            }
            if (FileVersion.GetFileVersion(strUCPPath) < (uint)Get(typeof(FrmMain), "minUCPVersion"))
            {
                Call(frm, "MessageBoxWarning", frm.TText.Get(5054) + " " + FileVersion.VersionToString((uint)Get(typeof(FrmMain), "minUCPVersion")) + "\n" + frm.TText.Get(5089));
                Set(frm, "strUCPPath", null);
                Set(frm, "bDoInitialOpen", false);
            }
            if (strDLLPath != null && (!File.Exists(strDLLPath) || FileVersion.GetFileVersion(strDLLPath) < (uint)Get(typeof(FrmMain), "minGUIVersion")))
            {
                if (File.Exists(strDLLPath))
                {
                    Call(frm, "MessageBoxWarning", frm.TText.Get(5053) + " " + FileVersion.VersionToString((uint)Get(typeof(FrmMain), "minGUIVersion")) + "\n" + frm.TText.Get(5088));
                    Set(frm, "bDoInitialOpen", false);
                }
                Set(frm, "strDLLPath", null);
            }
        }
    }

    /// <summary>
    /// Answers every MsgBoxForm that opens (ticks its "don't show again" box when asked, then
    /// presses the button giving Answer) and keeps caption and text of each.
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public bool TickDontShow;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public DialogAnswerer()
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (MsgBoxForm frm in Application.OpenForms.OfType<MsgBoxForm>().ToArray())
                {
                    if (!frm.Visible) continue;
                    List<Control> all = frm.Controls.Cast<Control>().ToList();
                    Shown.Add(frm.Text + "|" + string.Join("|", all.OfType<Label>().Select(l => l.Text)));
                    foreach (CheckBox chk in all.OfType<CheckBox>()) chk.Checked = TickDontShow;
                    Button btn = all.OfType<Button>().FirstOrDefault(b => b.DialogResult == Answer) ?? all.OfType<Button>().First();
                    btn.PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }
}
