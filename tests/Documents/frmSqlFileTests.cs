/*
 * Tests the SQL file document through its embedded SyntaxEditor: typing, the caret position label,
 * running with F5, saving with Ctrl+S, reopening from recent files, the advanced edit and
 * outlining menu commands, the whitespace view and the prompts on closing. Keys are sent by
 * calling the editor's protected OnKeyDown directly, followed by DoEvents so any queued work
 * finishes before the assertions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UI.WinForms.Controls.SyntaxEditor;
using dbView.Components.Documents;
using dbView.Components.Result;
using Xunit;

namespace dbView.Tests
{
    public class frmSqlFileTests
    {
        private static SyntaxEditor Editor(frmSqlFile file)
        {
            return Ui.Get<SyntaxEditor>(file.usrSQLEditor, "txeEditor");
        }

        private static void Key(frmSqlFile file, Keys keys)
        {
            // Calling the handler directly avoids any need for keyboard focus.
            Ui.Call(Editor(file), "OnKeyDown", new KeyEventArgs(keys));
            Application.DoEvents();
        }

        /// <summary>
        /// appFileNew creates the document and makes it active; setting the text marks it modified.
        /// </summary>
        private static frmSqlFile NewFile(string typed)
        {
            App.Main.appFileNew();
            frmSqlFile file = (frmSqlFile)App.Main.appActiveFile;
            Editor(file).Text = typed;
            return file;
        }

        [Fact]
        public void TypedQueryRunsSavesAndReopensFromRecentFiles()
        {
            frmDatabaseTests.Open(clsDatabaseTests.NewSqliteDatabase());
            string text = "select 1;\r\nselect name from customer order by name;";
            frmSqlFile file = NewFile(text);
            // A modified, unsaved file shows a leading star in its title.
            Assert.StartsWith("* ", file.Text);

            Editor(file).Select(text.Length - 5, 0);
            Ui.Call(Editor(file), "OnKeyUp", new KeyEventArgs(Keys.End));
            Assert.Equal("Ln 2  Col 36", Ui.Get<ToolStripStatusLabel>(file.usrSQLEditor, "tsslPosition").Text);
            int before = Ui.Results.Length;
            Key(file, Keys.F5);
            frmQuery qry = Ui.LastQuery(before);
            Assert.Equal(new object[] { "Ann", "Bob" }, Ui.Data(qry).Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray());

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            // With a path already set, Ctrl+S writes there without any dialog handler, and the
            // title drops the star.
            file.usrFilePath = path;
            Key(file, Keys.Control | Keys.S);
            Assert.Equal(text, File.ReadAllText(path));
            Assert.Equal(Path.GetFileName(path), file.Text);

            clsApp.FileClose();
            Assert.True(file.IsDisposed);
            // The recent files dialog is accepted with OK, which reopens the path just saved.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.OK);
            clsApp.FileOpenRecent();
            frmSqlFile reopened = (frmSqlFile)App.Main.appActiveFile;
            Assert.Equal(path, reopened.usrFilePath);
            Assert.Equal(text, reopened.usrSQLEditor.usrText);
            // A file loaded from disk starts unmodified.
            Assert.False(reopened.usrIsModified);
            reopened.Close();
        }

        [Fact]
        public void EditorCommandsChangeTheSelectedLinesAndOutliningKeepsTheText()
        {
            string text = "select a,\n    b\nfrom t;\nselect c\nfrom u;";
            frmSqlFile file = NewFile(text);
            SyntaxEditor editor = Editor(file);

            editor.Select(0, 12);
            Ui.Click(file, "tsmiEditorAdvancedCommentSelection_Click");
            Assert.StartsWith("--select a,\n--    b\nfrom t;", editor.Text);
            Ui.Click(file, "tsmiEditorAdvancedUncommentSelection_Click");
            Assert.Equal(text, editor.Text);

            editor.Select(0, 6);
            Ui.Click(file, "tsmiEditorAdvancedMakeUpperCase_Click");
            Assert.StartsWith("SELECT a,", editor.Text);
            Ui.Click(file, "tsmiEditorAdvancedMakeLowerCase_Click");
            Assert.Equal(text, editor.Text);

            editor.Select(11, 0);
            Ui.Click(file, "tsmiEditorAdvancedTabifySelectedLines_Click");
            Assert.Contains("\n\tb\n", editor.Text);
            Ui.Click(file, "tsmiEditorAdvancedUntabifySelectedLines_Click");
            Assert.Equal(text, editor.Text);

            Ui.Click(file, "tsmiEditorOutliningCollapseAll_Click");
            // Each statement folds into one visible line, giving 2, while usrText still returns
            // the full text.
            Assert.Equal(2, editor.Lines.Length);
            Assert.Equal(text, file.usrSQLEditor.usrText);
            editor.Select(editor.Text.Length - 1, 0);
            Assert.Equal("select c\nfrom u;", file.usrCurrentStatement);
            // The caret sits in the second statement, so the toggle unfolds only that one: 1 + 2 =
            // 3 lines.
            Ui.Click(file, "tsmiEditorOutliningToggle_Click");
            Assert.Equal(3, editor.Lines.Length);
            Ui.Click(file, "tsmiEditorOutliningExpandAll_Click");
            Assert.Equal(text, editor.Text);
            Ui.Click(file, "tsmiEditorOutliningCollapseAll_Click");
            editor.Select(0, editor.Text.Length);
            // Only the visible first line of each fold is upper-cased; the hidden lines keep their
            // case.
            Ui.Click(file, "tsmiEditorAdvancedMakeUpperCase_Click");
            Ui.Click(file, "tsmiEditorOutliningExpandAll_Click");
            Assert.Equal("SELECT A,\n    b\nfrom t;\nSELECT C\nfrom u;", editor.Text); // the folded lines come back
            editor.Text = text;

            Ui.Click(file, "viewWhitespaceToolStripMenuItem_Click");
            // The whitespace view puts a middle dot into the editor text for each space, while
            // usrText keeps the real spaces.
            Assert.StartsWith("select\u00B7a,", editor.Text);
            Assert.Equal(text, file.usrSQLEditor.usrText);
            Ui.Click(file, "viewWhitespaceToolStripMenuItem_Click");
            Assert.Equal(text, editor.Text);
            Ui.Click(file, "viewWhitespaceToolStripMenuItem_Click");
            string loaded = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(loaded, "select 9;");
            // The load must come back unchanged when the view is turned off, rather than being
            // lost to the text of the view.
            file.usrSQLEditor.usrLoadFile(loaded); // while the whitespace view shows
            Assert.Equal("select 9;", file.usrSQLEditor.usrText);
            Ui.Click(file, "viewWhitespaceToolStripMenuItem_Click");
            Assert.Equal("select 9;", editor.Text);

            file.usrIsModified = false;
            file.Close();
        }

        [Fact]
        public void ClosingAModifiedFileAsksAndCloseAllButActiveKeepsTheActiveOne()
        {
            frmSqlFile other = NewFile("select 2");
            other.usrIsModified = false;
            frmSqlFile middle = NewFile("select 3");
            // Saving an untitled file opens a dialog; cancelling must not leave an empty path
            // among the recent files.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.Cancel);
            clsApp.FileSave();
            Assert.DoesNotContain(string.Empty, DaldaTra.Common.clsAppSettings.dbView_RecentFiles);
            frmSqlFile file = NewFile("select 1");
            middle.Activate();
            middle.usrIsModified = false;
            // Middle was marked unmodified, so closing it asks nothing and another open file
            // becomes active and visible.
            clsApp.FileClose();
            Assert.True(((Control)App.Main.appActiveFile).Visible);
            file.Activate();

            // Cancel on the unsaved-changes prompt keeps the file open.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.Cancel);
            clsApp.FileClose();
            Assert.False(file.IsDisposed);

            // The true argument closes every file except the active one.
            clsApp.FileCloseAll(true);
            Assert.True(other.IsDisposed);
            Assert.False(file.IsDisposed);

            // No discards the changes and the file closes.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.No);
            clsApp.FileClose();
            Assert.True(file.IsDisposed);
        }
    }
}
