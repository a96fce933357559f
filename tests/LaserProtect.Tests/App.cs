using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LaserProtect.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, on a UI thread of its own, and lets a test click
    /// frmMain's controls, read its fields and answer its dialogs as a user would.
    /// </summary>
    public sealed class App : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly Thread ui;
        public readonly frmMain Form;

        public App()
        {
            // A fresh process: Program's statics start from their initial values.
            ProgramType.TypeInitializer.Invoke(null, null);
            MethodInfo main = ProgramType.GetMethod("Main", Any);
            ui = new Thread(() => main.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Form = WaitFor(() => OpenForms().OfType<frmMain>().FirstOrDefault(f => f.Visible));
            WaitFor(() => Form.IsHandleCreated ? Form : null);
            // Under Mono a message posted while the window is still starting can be lost: post
            // until one is run, so that the clicks below reach the message loop.
            bool pumped = false;
            WaitUntil(() =>
            {
                Form.BeginInvoke((Action)(() => pumped = true));
                Thread.Sleep(200);
                return pumped;
            });
        }

        public static readonly Type ProgramType = typeof(frmMain).Assembly.GetType("LaserProtect.Program");

        /// <summary>A static of the program's Program class.</summary>
        public static T Program<T>(string name)
        {
            return (T)ProgramType.GetField(name, Any).GetValue(null);
        }

        public static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        public static T WaitFor<T>(Func<T> get, int ms = 15000) where T : class
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                T value = get();
                if (value != null)
                    return value;
                Thread.Sleep(20);
            }
            throw new TimeoutException("waited " + ms + " ms");
        }

        public static void WaitUntil(Func<bool> condition, int ms = 15000)
        {
            WaitFor(() => condition() ? "" : null, ms);
        }

        public T Get<T>(string name)
        {
            return (T)OnUi(() => typeof(frmMain).GetField(name, Any).GetValue(Form));
        }

        public void Set(string name, object value)
        {
            OnUi(() => { typeof(frmMain).GetField(name, Any).SetValue(Form, value); return null; });
        }

        public object Call(string method, params object[] args)
        {
            return OnUi(() => typeof(frmMain).GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args));
        }

        public object OnUi(Func<object> f)
        {
            return Form.Invoke(f);
        }

        /// <summary>
        /// Clicks a button, radio button, tool strip button or menu item of frmMain without
        /// waiting for its handler, which may open a modal dialog.
        /// </summary>
        public void Click(string control)
        {
            Click(control, false);
        }

        /// <summary>Clicks and returns once the handler has run.</summary>
        public void ClickAndWait(string control)
        {
            Click(control, true);
        }

        private void Click(string control, bool wait)
        {
            object c = typeof(frmMain).GetField(control, Any).GetValue(Form);
            // As a user would, first bring up the page that holds the control and let it lay out.
            bool shown = (bool)OnUi(() =>
            {
                Control owner = c is ToolStripItem ? ((ToolStripItem)c).Owner : (Control)c;
                bool changed = false;
                for (Control p = owner; p != null; p = p.Parent)
                {
                    if (p is TabPage && ((TabControl)p.Parent).SelectedTab != p)
                    {
                        ((TabControl)p.Parent).SelectedTab = (TabPage)p;
                        changed = true;
                    }
                }
                return changed;
            });
            if (shown)
            {
                Thread.Sleep(500);
                OnUi(() => null);
            }
            // The click runs on the UI thread: at once, or queued there behind what is pending (a
            // BeginInvoke from this thread can run after a later Invoke under Mono).
            Action click = () => c.GetType().GetMethod("PerformClick").Invoke(c, null);
            OnUi(() => wait ? click.DynamicInvoke() : Form.BeginInvoke(click));
        }

        public T Dialog<T>() where T : Form
        {
            return WaitFor(() => OpenForms().OfType<T>().FirstOrDefault(f => f.Visible));
        }

        /// <summary>
        /// Waits for the next message box, answers it with the given button and returns its text.
        /// </summary>
        public string Message(DialogResult answer = DialogResult.OK, int ms = 15000)
        {
            Form box = WaitFor(() => OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible), ms);
            string text = (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
            box.Invoke((Action)(() => box.DialogResult = answer));
            WaitUntil(() => !box.Visible);
            return text;
        }

        public void Dispose()
        {
            try
            {
                OnUi(() =>
                {
                    typeof(frmMain).GetField("bSaved", Any).SetValue(Form, true);
                    Form.Close();
                    return null;
                });
            }
            catch (Exception)
            {
            }
            ui.Join(10000);
        }
    }
}
