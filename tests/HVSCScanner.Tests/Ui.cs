using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HVSCScanner;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace HVSCScanner.Tests
{
    /// <summary>
    /// One window thread for all tests, as the program has one: tests run code on it with Run,
    /// start a handler that opens a modal dialog with Post, and answer the dialog with WaitForForm.
    /// </summary>
    public static class Ui
    {
        private static readonly Control marshal;

        /// <summary>
        /// Exceptions the window's thread raised. Under the test host the entry assembly is not the
        /// program, so the embedded display font is not found and PlayScroller throws on each paint.
        /// </summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => { lock (Errors) Errors.Add(e.Exception); };
                created = new Control();
                created.CreateControl();
                IntPtr handle = created.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            marshal = created;
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)marshal.Invoke(f);
        }

        public static void Run(Action a)
        {
            marshal.Invoke(a);
        }

        public static void Post(Action a)
        {
            marshal.BeginInvoke(a);
        }

        public static bool WaitFor(Func<bool> condition, int ms = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (Run(condition)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>The first open form that is neither Form1 nor hidden, once it shows.</summary>
        public static Form WaitForForm(Func<Form, bool> match = null, int ms = 15000)
        {
            Form found = null;
            WaitFor(() =>
            {
                found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form1) && f.Visible && (match == null || match(f)));
                return found != null;
            }, ms);
            if (found == null) throw new TimeoutException("no dialog showed");
            return found;
        }

        /// <summary>Waits for a message box and closes it with the button of that text; returns its message.</summary>
        public static string AnswerMessage(string button = "OK")
        {
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            return Run(() =>
            {
                string text = (string)Field(box, "msgbox_text");
                Controls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                return text;
            });
        }

        /// <summary>Answers an open or save file dialog with that file name.</summary>
        public static void AnswerFile(string path)
        {
            Form dialog = WaitForForm(f => f.GetType().Name == "DialogForm" && Field(f, "owner") is FileDialog);
            Run(() =>
            {
                object owner = Field(dialog, "owner");
                Control name = (Control)Field(owner, "fileNameComboBox");
                name.Text = path;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            });
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in Controls(c)) yield return inner;
            }
        }

        public static object Field(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (p != null) return p.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)Field(target, name);
        }

        public static void SetField(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { f.SetValue(target, value); return; }
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (p != null) { p.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Calls an event handler of the window, as its control would.</summary>
        public static void Click(Form1 form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }
    }
}
