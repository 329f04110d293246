// Test helper for the forms: runs form code on its own STA thread and answers the modal windows it
// opens as a user would. A message box is closed and its text kept in Messages; a file dialog gets
// FileName typed in and is accepted; any other modal form is handed to OnForm, then closed.
// The program's globals (GlobalClass1) are process-wide: test classes using it join [Collection("Forms")].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace DinRail.Tests
{
    public class FormDriver
    {
        public readonly List<string> Messages = new List<string>();
        public string FileName;
        public Action<Form> OnForm;

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += delegate { timer.Stop(); Answer(); timer.Start(); };
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally { timer.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToArray())
            {
                // Mono's message box form keeps its text in this field
                FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                if (text != null)
                    Messages.Add((string)text.GetValue(form));
                else if (form.GetType().DeclaringType == typeof(CommonDialog))
                {
                    form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
                    form.AcceptButton.PerformClick();
                    continue;
                }
                else if (OnForm != null)
                    OnForm(form);
                form.Close();
            }
        }

        /// <summary>Calls a form's private method (an event handler, as its click would).</summary>
        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }
    }
}
