using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Reaches the forms' private controls and handlers, and answers the modal windows they open.
static class Ui
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    internal static T Get<T>(object owner, string field)
    {
        Type type = owner.GetType();
        while (type.GetField(field, Private) == null)
            type = type.BaseType;
        return (T)type.GetField(field, Private).GetValue(owner);
    }

    internal static object Call(object owner, string method, params object[] args)
    {
        return owner.GetType().GetMethod(method, Private).Invoke(owner, args);
    }

    // Holds key down, as Control.ModifierKeys reads it from Mono's X11 keyboard state, while action runs.
    internal static void Holding(Keys key, Action action)
    {
        Assembly forms = typeof(Control).Assembly;
        object keyboard = forms.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var state = (byte[])keyboard.GetType().GetField("key_state_table", Private).GetValue(keyboard);
        state[(int)key] = 0x80;
        try
        {
            action();
        }
        finally
        {
            state[(int)key] = 0;
        }
    }

    internal static void Pump()
    {
        for (int i = 0; i < 10; i++)
            Application.DoEvents();
    }

    // Runs action while a timer answers the modal windows it opens: a message box is recorded in
    // messages and accepted, a file dialog gets fileNames and is accepted, and any other dialog is
    // handed to answer. A message box over a file dialog, such as its overwrite prompt, is answered
    // first; the dialog's button is clicked from the message loop, so that such a box is met.
    internal static void WithModal(Action action, List<string> messages = null, string fileNames = null, Action<Form> answer = null)
    {
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            Form[] modal = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray();
            bool box = modal.Any(f => f.GetType().GetField("msgbox_text", Private) != null);
            foreach (Form form in modal)
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                if (text != null)
                {
                    if (messages != null)
                        messages.Add(form.Text + ": " + text.GetValue(form));
                    form.DialogResult = DialogResult.OK;
                }
                else if (fileNames != null && !box && form.GetType().FullName.Contains("DialogForm"))
                {
                    form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileNames;
                    form.BeginInvoke(new Action(form.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick));
                }
                else if (answer != null)
                    answer(form);
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
        }
    }
}
