using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CALROREX;

// Drives the configurator's forms as a user would: its own handlers, menu items and dialogs
static class Ui
{
   /// <summary>
   /// Designer fields and handlers are private, and ld is static.
   /// </summary>
   const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

   // The main window as Program.Main builds it, opening the project given
   public static frmMenuPpal Start(string project = null)
   {
      frmMenuPpal f = new frmMenuPpal();
      if (project != null) { f.ProjectPath = project; f.LoadWithArguments = true; }
      f.Show();
      Application.DoEvents();
      return f;
   }

   public static T Get<T>(object o, string name)
   {
      // A Type reads a static member, with a null target.
      Type t = o as Type ?? o.GetType();
      FieldInfo fi = t.GetField(name, All);
      // GetField does not return private fields of base classes, so each base is searched.
      for (Type b = t.BaseType; fi == null && b != null; b = b.BaseType)
         fi = b.GetField(name, All);
      return (T)(fi != null ? fi.GetValue(o is Type ? null : o) : t.GetProperty(name, All).GetValue(o is Type ? null : o, null));
   }

   public static object Call(object o, string name, params object[] args)
   {
      // Unwrapped so a test sees the handler's own exception.
      try { return o.GetType().GetMethod(name, All).Invoke(o, args); }
      catch (TargetInvocationException e) { throw e.InnerException; }
   }

   public static void Click(object form, string menuItem)
   {
      Get<MenuItem>(form, menuItem).PerformClick();
      // Lets what the click posted run before the test goes on.
      Application.DoEvents();
   }

   // Answers the next modal dialog that 'which' accepts, from a timer on the UI thread
   public static void Answer(Func<Form, bool> which, Action<Form> answer)
   {
      // A Forms timer ticks on the UI thread, so it also runs inside a modal dialog's loop; it is
      // started before the action that opens the dialog, and stops at the first match, so each
      // call answers one dialog.
      Timer t = new Timer { Interval = 50 };
      t.Tick += delegate {
         foreach (Form d in Application.OpenForms)
            if (d.Visible && which(d)) { t.Stop(); t.Dispose(); answer(d); return; }
      };
      t.Start();
   }

   // Answers the next message box with the button given; its text is kept in Said
   public static string Said;
   public static void AnswerMessageBox(string button)
   {
      // Said holds "caption: text".
      Answer(d => d.GetType().Name == "MessageBoxForm", d => { Said = d.Text + ": " + Get<string>(d, "msgbox_text"); Press(d, button); });
   }

   public static void Press(Control c, string text)
   {
      // "&" marks a mnemonic and is not part of the shown text.
      foreach (Control b in c.Controls)
         if (b is Button && b.Text.Replace("&", "") == text) { ((Button)b).PerformClick(); return; }
         else if (b.Controls.Count > 0) Press(b, text);
   }

   // Answers the next file dialog of the form with the path given
   public static void AnswerFileDialog(FileDialog dialog, string path)
   {
      // The dialog is recognised by holding the file-name box of the FileDialog given.
      Answer(d => d.GetType().Name != "MessageBoxForm" && d.Controls.Contains(Get<ComboBox>(dialog, "fileNameComboBox")), d => {
         Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
         Get<Button>(dialog, "openSaveButton").PerformClick();
      });
   }

   // A new empty folder for the projects of one test
   public static string Folder()
   {
      string dir = Path.Combine(Path.GetTempPath(), "calrorex-tests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      return dir;
   }
}
