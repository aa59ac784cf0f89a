using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvvaNex.Tests
{
    /// <summary>
    /// Drives the program's forms as a person would: a timer plays the steps in turn while the
    /// program's own modal loops run. A step returns false to wait for its form; a failing step, or
    /// one that waits too long, closes every form and is thrown when the start returns.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Run(Action start, params Func<bool>[] steps)
        {
            Exception failure = null;
            int next = 0;
            DateTime since = DateTime.Now;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            ThreadExceptionEventHandler crash = (sender, e) => failure = failure ?? e.Exception;
            timer.Tick += delegate
            {
                try
                {
                    if (failure == null && next < steps.Length && steps[next]())
                    {
                        next++;
                        since = DateTime.Now;
                    }
                    else if (failure == null && (DateTime.Now - since).TotalSeconds > 20)
                    {
                        throw new TimeoutException(next < steps.Length ? "step " + next + " waited too long" : "a form was left open: " + string.Join(", ", Forms().Select(f => f.Text)));
                    }
                }
                catch (Exception ex)
                {
                    failure = ex is TargetInvocationException ? ex.InnerException : ex;
                }
                if (failure != null)
                {
                    foreach (Form form in Forms().Reverse()) form.Close();
                }
            };
            Application.ThreadException += crash;
            timer.Start();
            try { start(); }
            finally
            {
                timer.Dispose();
                Application.ThreadException -= crash;
            }
            if (failure != null) throw new Exception("UI step failed", failure);
            Assert.Equal(steps.Length, next);
        }

        /// <summary>
        /// The form on top, once its Load has run to the end (Shown is raised after it); null while
        /// a dialog above it is still closing.
        /// </summary>
        static Form Top()
        {
            Form top = Forms().LastOrDefault();
            return top != null && Get<bool>(top, "shown_raised") ? top : null;
        }

        static Form[] Forms() { return Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray(); }

        /// <summary>Acts on the open form of type T, once it is shown.</summary>
        public static Func<bool> On<T>(Action<T> act, string typeName = null) where T : Form
        {
            return () =>
            {
                T form = Top() as T;
                if (form == null || typeName != null && form.GetType().Name != typeName) return false;
                act(form);
                return true;
            };
        }

        /// <summary>Checks the text of the message box that is shown, then answers it.</summary>
        public static Func<bool> Message(string expected, DialogResult answer = DialogResult.OK)
        {
            return () =>
            {
                Form box = Top();
                if (box == null || box.GetType().Name != "MessageBoxForm") return false;
                string text = Get<string>(box, "msgbox_text");
                box.DialogResult = answer;
                Assert.Contains(expected, text);
                return true;
            };
        }

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        public static void Set(object form, string textBox, string text) { Get<Control>(form, textBox).Text = text; }

        /// <summary>Clicks after the step returns, so a modal dialog that the click opens runs its own loop.</summary>
        public static void Click(object form, string button)
        {
            Button control = Get<Button>(form, button);
            control.BeginInvoke((Action)control.PerformClick);
        }

        /// <summary>Raises a control's event through its protected On... method, as a mouse click would.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            Type type = control.GetType();
            while (type.GetMethod(method, Any, null, new[] { args.GetType() }, null) == null) type = type.BaseType;
            type.GetMethod(method, Any, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        public static void CheckRow(DataGridView grid, int row) { Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, row)); }

        public static void CheckHeader(DataGridView grid) { Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0))); }
    }
}
