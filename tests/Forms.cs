/*
 * Lets tests drive forms whose fields and handlers are private and whose dialogs are modal. A test
 * queues a WhenShown timer, makes the call that blocks in ShowDialog, and the timer's tick runs
 * the scripted steps on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Reaches the forms' designer fields and handlers, and pumps messages while a test waits.
    /// </summary>
    static class Forms
    {
        /// <summary>
        /// Lets Get and Call find public or private, instance or static members.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object form, string name)
        {
            // An unknown name makes GetField return null, and GetValue then throws
            // NullReferenceException; a field of another type throws InvalidCastException.
            return (T)form.GetType().GetField(name, Any).GetValue(form);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // A Type as target calls a static method with a null instance, as ProgramTests does
            // for FITS.SaveFITSImage.
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, Any).Invoke(target is Type ? null : target, args);
        }

        public static void Until(Func<bool> done, int timeoutMs = 15000, int pollMs = 10)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // done is checked before each wait, so a condition that is already true returns at
            // once; DoEvents lets queued events and timers run between polls.
            while (!done())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(pollMs);
            }
        }

        // Runs action once the first open form of the given type shows, while a modal loop runs.
        public static void WhenShown(string formName, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == formName && f.Visible)
                    {
                        // Stopped before action runs, so an action that opens another modal dialog
                        // is not entered again on the next tick.
                        timer.Stop();
                        action(f);
                        return;
                    }
            };
            timer.Start();
        }

        // Types the file's path into Mono's file dialog and opens or saves it.
        public static void ChooseFile(Form dialog, string path)
        {
            // Puts the path into the editable combo boxes, then clicks Open or Save, ignoring the
            // '&' mnemonic in their text.
            foreach (Control c in Descendants(dialog))
                if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
                    c.Text = path;
            foreach (Control c in Descendants(dialog))
                if (c is Button && (c.Text.Replace("&", "") == "Open" || c.Text.Replace("&", "") == "Save"))
                    ((Button)c).PerformClick();
        }

        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                // Depth-first: each control comes before its children.
                foreach (Control d in Descendants(c))
                    yield return d;
            }
        }
    }
}
