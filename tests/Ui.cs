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

    internal static void Call(object owner, string method, params object[] args)
    {
        owner.GetType().GetMethod(method, Private).Invoke(owner, args);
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
    // messages and closed, a file dialog gets fileNames and is accepted, and any other dialog is
    // handed to answer.
    internal static void WithModal(Action action, List<string> messages = null, string fileNames = null, Action<Form> answer = null)
    {
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                if (text != null)
                {
                    if (messages != null)
                        messages.Add(form.Text + ": " + text.GetValue(form));
                    form.Close();
                }
                else if (fileNames != null && form.GetType().FullName.Contains("DialogForm"))
                {
                    form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileNames;
                    form.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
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
