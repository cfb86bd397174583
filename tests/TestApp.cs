using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace OneTouchPhoto.Tests
{
    /// <summary>
    /// Builds FrmMain as the program does and reaches its private members. Every test starts
    /// behind the licence check, at the form's own StartLicensed.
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
        /// A FrmMain started as FrmMain_Load starts it once the licence check has passed: through
        /// the form's own StartLicensed.
        /// </summary>
        public static FrmMain Start(string root = null, List<string> shown = null)
        {
            // A given root is the data folder of an earlier start (the program started again).
            if (root == null) NewRoot(); else Environment.SetEnvironmentVariable("ONETOUCH_ROOT", root);
            FrmMain frm = new FrmMain();
            Set(typeof(FrmMain).Assembly.GetType("OneTouchPhoto.Program"), "refForm1", frm);
            // FrmMain_Load takes the program's folder from Application.ExecutablePath, here the
            // test runner's.
            Set(frm, "strExecPath", ExeDir);
            List<string> texts = Dialogs(() => Call(frm, "StartLicensed"));
            // A message during the start fails it (FrmMain_Load would have shown it) instead of
            // waiting for a click, unless the caller takes the messages (shown).
            if (shown != null) shown.AddRange(texts);
            else if (texts.Count > 0) throw new InvalidOperationException("The start showed: " + string.Join("; ", texts));
            return frm;
        }

        /// <summary>Shows a started window as the program shows it, without its start running again.</summary>
        public static void Show(FrmMain frm)
        {
            frm.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "FrmMain_Load");
            frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "FrmMain_Shown");
            frm.Show();
        }

        /// <summary>
        /// Runs action while the dialogs that open on the test's own thread are answered: each
        /// visible modal form is handed to handle (by default a message box is answered OK), then
        /// closed if still open. Returns each one's caption and labels. Forms of other threads (the
        /// progress dialog) are left alone: under Mono a timer ticks on every thread's loop.
        /// </summary>
        public static List<string> Dialogs(Action action, Action<Form> handle = null)
        {
            handle = handle ?? Press(DialogResult.OK);
            Thread owner = Thread.CurrentThread;
            List<Form> seen = new List<Form>();
            List<string> shown = new List<string>();
            Exception failure = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                timer.Tick += delegate
                {
                    if (Thread.CurrentThread != owner) return;
                    Form[] forms;
                    // Another thread may change the list meanwhile: then the next tick looks again.
                    try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                    catch (Exception) { return; }
                    foreach (Form f in forms)
                    {
                        if (f == null || seen.Contains(f) || f.InvokeRequired || !f.Modal || !f.Visible) continue;
                        seen.Add(f);
                        shown.Add(f.Text + "|" + string.Join("|", f.Controls.OfType<Label>().Select(l => l.Text)));
                        // Posted, not run in the tick: Mono holds the timer while a tick runs, and
                        // handle may open a further dialog.
                        f.BeginInvoke(new Action(() =>
                        {
                            try { handle(f); }
                            catch (Exception e) { failure = failure ?? e; }
                            if (!f.IsDisposed && f.Visible) f.Close();
                        }));
                        break;
                    }
                };
                timer.Start();
                action();
                // A message a worker posted to the window shows once this thread's messages run.
                Application.DoEvents();
            }
            if (failure != null) throw failure;
            return shown;
        }

        /// <summary>Answers a message box with the button giving answer, its "don't show again" box set to tickDontShow.</summary>
        public static Action<Form> Press(DialogResult answer, bool tickDontShow = false)
        {
            return f =>
            {
                if (!(f is MsgBoxForm)) return;
                List<Control> all = f.Controls.Cast<Control>().ToList();
                foreach (CheckBox chk in all.OfType<CheckBox>()) chk.Checked = tickDontShow;
                (all.OfType<Button>().FirstOrDefault(b => b.DialogResult == answer) ?? all.OfType<Button>().First()).PerformClick();
            };
        }
    }
}
