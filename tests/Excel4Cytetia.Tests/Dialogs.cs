using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Excel4Cytetia.Tests
{
    /// <summary>
    /// Answers the modal dialogs an action opens, as a user would: each new dialog on top goes to the next step
    /// (a dialog with no step left is closed), and the text of each is kept in Seen.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> steps;
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Seen = new List<string>();

        public Dialogs(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            timer.Tick += (s, e) => Tick();
            timer.Start();
        }

        private void Tick()
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !handled.Contains(f));
            if (top == null)
            {
                return;
            }
            handled.Add(top);
            Seen.Add(Text(top));
            Action<Form> step = steps.Count > 0 ? steps.Dequeue() : (Action<Form>)(f => f.Close());
            // Posted, so that a dialog the step opens gets its own turn while the step waits for it.
            top.BeginInvoke(step, top);
        }

        /// <summary>A message box's message, or a form's caption.</summary>
        public static string Text(Form form)
        {
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return message != null ? (string)message.GetValue(form) : form.Text;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Press(Control form, string buttonText)
        {
            All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child))
                {
                    yield return d;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
