/*
 * Runs a project file's life cycle through the main form's menus, toolbar and tree-edit handlers,
 * with Ui answering file dialogs and message boxes, and checks ActualProject, ProjectPath, the
 * title and the trees against the .calrorex file on disk. NewProject is shared with the other test
 * classes, which build their projects on it; Scalar reads the file through its own connection.
 */
using Mono.Data.Sqlite;
using System.IO;
using System.Windows.Forms;
using CALROREX;
using Xunit;

// The project's life cycle: new, start with a path, open, save as, close, remove, rename, properties; view, about, exit
public class ProjectTests
{
   // Makes a new project through File > New Project, answering the file dialog
   internal static frmMenuPpal NewProject(string folder, string name)
   {
      // Started with no path; the save dialog is answered with the bare name, and the project
      // lands in folder/name.calrorex. The form comes back open, so the caller closes it.
      frmMenuPpal f = Ui.Start();
      Ui.AnswerFileDialog(Ui.Get<SaveFileDialog>(f, "saveFile"), Path.Combine(folder, name));
      Ui.Click(f, "mnuFile_NewProject");
      return f;
   }

   static TreeView Tree(frmMenuPpal f) { return Ui.Get<TreeView>(f, "tvProject"); }

   static object Scalar(string path, string sql)
   {
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         return new SqliteCommand(sql, cn).ExecuteScalar();
      }
   }

   [Fact]
   public void NewProjectIsCreatedShownAndAnExistingNameRefused()
   {
      string dir = Ui.Folder();
      frmMenuPpal f = NewProject(dir, "Hotel");
      string path = Path.Combine(dir, "Hotel.calrorex");
      Assert.True(File.Exists(path));
      Assert.Equal("Hotel", f.ActualProject);
      Assert.Equal("Project: Hotel", f.Text);
      Assert.Equal("Hotel", Tree(f).Nodes[0].Text);
      // A new file has no floors but already holds a row in pass.
      Assert.Equal(0L, System.Convert.ToInt64(Scalar(path, "SELECT COUNT(*) FROM Floor")));
      Assert.NotNull(Scalar(path, "SELECT pass FROM pass"));
      f.Close();

      // The size taken before the second try shows the existing file is left as it was when the
      // same name is refused.
      long size = new FileInfo(path).Length;
      Ui.AnswerMessageBox("OK");
      f = NewProject(dir, "Hotel");
      Assert.Contains("already", Ui.Said);
      Assert.Equal("", f.ActualProject);
      Assert.Equal(size, new FileInfo(path).Length);
      f.Close();
   }

   [Fact]
   public void StartOpenSaveAsAndClose()
   {
      string dir = Ui.Folder();
      NewProject(dir, "Office").Close();
      string path = Path.Combine(dir, "Office.calrorex");

      frmMenuPpal f = Ui.Start(path);                       // the path given on the command line
      Assert.Equal("Office", f.ActualProject);
      Assert.Equal("Office", Tree(f).Nodes[0].Text);

      Ui.AnswerFileDialog(Ui.Get<SaveFileDialog>(f, "saveFile"), Path.Combine(dir, "Copy"));
      Ui.Click(f, "mnuFile_SaveAs");
      Assert.True(File.Exists(Path.Combine(dir, "Copy.calrorex")));
      Assert.Equal(Path.Combine(dir, "Copy.calrorex"), f.ProjectPath);

      Ui.AnswerMessageBox("OK");                             // a name already taken is refused, the project stays open
      Ui.AnswerFileDialog(Ui.Get<SaveFileDialog>(f, "saveFile"), Path.Combine(dir, "Office"));
      Ui.Click(f, "mnuFile_SaveAs");
      Assert.Contains("already a project", Ui.Said);
      Assert.Equal(Path.Combine(dir, "Copy.calrorex"), f.ProjectPath);
      // The file has changed but the project's name in the tree is still Office.
      Assert.Equal("Office", Tree(f).Nodes[0].Text);

      OpenFileDialog open = Ui.Get<OpenFileDialog>(f, "opnFile");  // Ctrl+O on an open project, cancelled: it stays connected
      // The answer matches the dialog holding opnFile's fileNameComboBox and presses Cancel; the
      // connection must still be open afterwards.
      Ui.Answer(d => d.Controls.Contains(Ui.Get<ComboBox>(open, "fileNameComboBox")), d => Ui.Press(d, "Cancel"));
      Ui.Click(f, "mnuFile_OpenProject");
      Assert.Equal(System.Data.ConnectionState.Open, Ui.Get<System.Data.Common.DbConnection>(f, "oleDbConnection1").State);

      Ui.Click(f, "mnuFile_CloseProject");
      Assert.Equal("", f.ActualProject);
      Assert.Equal(0, Tree(f).Nodes.Count);

      Ui.AnswerFileDialog(Ui.Get<OpenFileDialog>(f, "opnFile"), path);
      Ui.Click(f, "mnuFile_OpenProject");
      Assert.Equal("Office", f.ActualProject);
      Assert.Equal(path, f.ProjectPath);
      f.Close();
   }

   [Fact]
   public void RenameRenamesTheFileUnlessTheNameExists()
   {
      string dir = Ui.Folder();
      NewProject(dir, "Taken").Close();
      frmMenuPpal f = NewProject(dir, "Old");
      TreeNode root = Tree(f).Nodes[0];
      Tree(f).SelectedNode = root;

      Ui.Call(f, "mnu_Rename_Click", f, System.EventArgs.Empty);
      Ui.AnswerMessageBox("OK");
      // The handler gets the new label as the tree passes it after an edit; a name whose file
      // exists is refused and Old.calrorex stays.
      Ui.Call(f, "tv_AfterLabelEdit", Tree(f), new NodeLabelEditEventArgs(root, "Taken"));
      Assert.Contains("exist", Ui.Said);
      Assert.True(File.Exists(Path.Combine(dir, "Old.calrorex")));

      Ui.Call(f, "mnu_Rename_Click", f, System.EventArgs.Empty);
      Ui.AnswerMessageBox("OK");                             // a name the file can't take: the edit is cancelled, the project stays open
      NodeLabelEditEventArgs slash = new NodeLabelEditEventArgs(root, "A/B");
      Ui.Call(f, "tv_AfterLabelEdit", Tree(f), slash);
      // A slash cannot be in a file name, so the edit is cancelled and name, title, path and
      // connection all stay as before.
      Assert.True(slash.CancelEdit);
      Assert.Equal(("Old", "Project: Old", Path.Combine(dir, "Old.calrorex")), (f.ActualProject, f.Text, f.ProjectPath));
      Assert.Equal(System.Data.ConnectionState.Open, Ui.Get<System.Data.Common.DbConnection>(f, "oleDbConnection1").State);

      Ui.Call(f, "mnu_Rename_Click", f, System.EventArgs.Empty);
      Ui.Call(f, "tv_AfterLabelEdit", Tree(f), new NodeLabelEditEventArgs(root, "New"));
      string renamed = Path.Combine(dir, "New.calrorex");
      Assert.False(File.Exists(Path.Combine(dir, "Old.calrorex")));
      Assert.Equal(renamed, f.ProjectPath);
      // A rename changes both the file and the ProjectName in its Project row, and a power pack
      // added afterwards carries the new name.
      Assert.Equal("New", Scalar(renamed, "SELECT ProjectName FROM Project"));

      TreeView hard = Ui.Get<TreeView>(f, "tvHard");        // a power pack added afterwards is the renamed project's
      Assert.Equal("New", hard.Nodes[0].Text);
      StructureTests.Menu<frmPowerPackProperties>(f, hard.Nodes[0], "mnu_Add_PD404");
      Assert.Equal("New", Scalar(renamed, "SELECT ProjectName FROM PowerPack"));
      f.Close();
   }

   [Fact]
   public void PropertiesMemoIsKeptAndRemoveDeletesTheProject()
   {
      string dir = Ui.Folder();
      frmMenuPpal f = NewProject(dir, "Memo");
      string path = f.ProjectPath;
      // The answer fills in the memo and presses OK in the properties dialog that the toolbar's
      // Properties button opens.
      Ui.Answer(d => d is frmProjectProperties, d => {
         ((frmProjectProperties)d).ProjMemo = "Second floor lobby";
         Ui.Press(d, "OK");
      });
      Ui.Call(f, "toolBar_ButtonClick", f, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(f, "tbProperties")));
      f.Close();
      // The memo is read from the file after the form has closed.
      Assert.Equal("Second floor lobby", Scalar(path, "SELECT Properties FROM Project"));

      f = Ui.Start(path);
      Ui.AnswerMessageBox("OK");
      // With the confirmation answered OK, Remove deletes the file and leaves no project open.
      Ui.Call(f, "toolBar_ButtonClick", f, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(f, "tbRemove")));
      Assert.False(File.Exists(path));
      Assert.Equal("", f.ActualProject);
      Assert.Equal(0, Tree(f).Nodes.Count);
      f.Close();
   }

   [Fact]
   public void ViewAboutAndExit()
   {
      frmMenuPpal f = Ui.Start();
      Ui.Click(f, "mnu_StatusBar");
      Ui.Click(f, "mnu_ToolBar");
      // One click on each View item leaves its bar hidden.
      Assert.False(Ui.Get<StatusBar>(f, "statusBar").Visible);
      Assert.False(Ui.Get<ToolBar>(f, "toolBar").Visible);
      Ui.Click(f, "mnuTv_Sorted");
      Assert.True(Tree(f).Sorted);
      Ui.AnswerMessageBox("OK");
      Ui.Click(f, "mnu_About");
      Assert.Contains("CALROREX", Ui.Said);
      Ui.Click(f, "mnu_Exit");
      Assert.True(f.IsDisposed);
   }
}
