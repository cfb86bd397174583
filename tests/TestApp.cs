using System;
using System.IO;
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
        public static FrmMain Start()
        {
            NewRoot();
            FrmMain frm = new FrmMain();
            Set(typeof(FrmMain).Assembly.GetType("OneTouchPhoto.Program"), "refForm1", frm);
            Set(frm, "strExecPath", ExeDir);
            TestSettings ts = (TestSettings)Get(frm, "ts");
            ts.ReadSettings((string)Get(frm, "strIniPath"));
            string strDataPath = (string)Get(frm, "strDataPath");
            Set(frm, "strGUIPath", strDataPath + "\\UCPGUI.INI");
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
            return frm;
        }
    }
}
