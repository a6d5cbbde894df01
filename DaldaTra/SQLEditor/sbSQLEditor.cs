/*
 * A WinForms user control around a text editor for SQL: it holds the file's text, shows line
 * numbers and the caret position, and turns toolbar clicks and key presses into line commands or
 * into QueryRun and FileSave events for the host. Two views change the shown text without changing
 * the document. Folding replaces a statement's later lines with a numbered marker and keeps them
 * in _folded. The whitespace view swaps in a copy with visible spaces and tabs and makes the
 * editor read-only. The public reads of the text (usrText, usrSelectedText, usrCurrentStatement)
 * undo both views. The control's own rewrites set _isSettingText around themselves so TextChanged
 * does not flag the document as modified.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ActiproSoftware.UI.WinForms.Controls.SyntaxEditor;
using DaldaTra.Database;

namespace DaldaTra.SQLEditor
{
    /// <summary>
    /// The SQL editor: a text editor with line numbers, a tool strip and a status strip, F5 to run the
    /// current statement, Ctrl+S to save, commenting, case and tab/space commands, outlining of
    /// statements (a collapsed statement shows as its first line and a marker) and a whitespace view.
    /// </summary>
    public class sbSQLEditor : UserControl
    {
        /// <summary>
        /// {0} is the number of line breaks folded away and {1} the fold's id, the key into
        /// _folded.
        /// </summary>
        private const string OUTLINE_MARKER = " \u2026 [{0} lines folded #{1}]";
        /// <summary>
        /// Matches any marker built from OUTLINE_MARKER and captures its id.
        /// </summary>
        private static Regex _outlineMarker = new Regex(@" \u2026 \[\d+ lines folded #(?<id>\d+)\]", RegexOptions.IgnoreCase); // a case command may change the marker's letters

        /// <summary>
        /// Fold id to the text it hides, from the first line's line break (with any \r before it)
        /// to the statement's end; putting it back in place of the marker restores the text
        /// exactly.
        /// </summary>
        private Dictionary<int, string> _folded = new Dictionary<int, string>();
        /// <summary>
        /// Only ever incremented, so each fold this control makes gets a new id, even after _folded
        /// is cleared.
        /// </summary>
        private int _nextFoldId;
        private bool _isModified;
        private bool _isWhitespaceVisible;
        /// <summary>
        /// The real text while the whitespace view is on; reads of the text go here because the
        /// shown copy has its spaces and tabs replaced.
        /// </summary>
        private string _textBeforeWhitespaceView;
        /// <summary>
        /// Set around each change the control makes to the text itself (folding, unfolding, the
        /// whitespace view, usrText), so txeEditor_TextChanged leaves usrIsModified alone.
        /// </summary>
        private bool _isSettingText;
        private clsDatabase _database;

        /// <summary>
        /// Raised with no arguments: DocumentModifiedChanged only when usrIsModified actually
        /// changes, QueryRun on F5 or the Run button, FileSave on Ctrl+S or the Save button; the
        /// saving itself is left to the handler.
        /// </summary>
        public event DocumentModifiedChangedDelegate DocumentModifiedChanged;
        public event QueryRunDelegate QueryRun;
        public event FileSaveDelegate FileSave;

        public sbSQLEditor()
        {
            InitializeComponent();
        }

        #region text

        /// <summary>The whole text, with folded statements unfolded.</summary>
        public string usrText
        {
            // While the whitespace view is on, the saved real text is read instead of the display
            // copy; fold markers are then expanded.
            get { return usrUnfold(_isWhitespaceVisible ? _textBeforeWhitespaceView : txeEditor.Text); }
            set
            {
                // The view is switched off first so the new text is not taken for the display
                // copy, and fold texts are dropped as they belong to the old text; the flag keeps
                // the load from marking the document modified.
                bool isWhitespaceVisible = _isWhitespaceVisible; // the view is shown again over the new text
                usrIsWhitespaceVisible = false;
                _folded.Clear();
                _isSettingText = true;
                txeEditor.Text = value ?? string.Empty;
                _isSettingText = false;
                usrIsWhitespaceVisible = isWhitespaceVisible;
            }
        }

        public string usrSelectedText
        {
            // The display copy swaps each space and tab for exactly one character, so selection
            // offsets in it point at the same characters of the saved text.
            get { return usrUnfold(_isWhitespaceVisible ? _textBeforeWhitespaceView.Substring(txeEditor.SelectionStart, txeEditor.SelectionLength) : txeEditor.SelectedText); }
            set { txeEditor.SelectedText = value ?? string.Empty; }
        }

        /// <summary>The statement at the caret.</summary>
        public string usrCurrentStatement
        {
            get
            {
                // A caret inside a marker is moved to the marker's end, so the unfolded prefix
                // below takes in the whole folded text.
                int caret = txeEditor.SelectionStart;
                foreach (Match marker in _outlineMarker.Matches(txeEditor.Text))
                {
                    if (caret > marker.Index && caret < marker.Index + marker.Length) { caret = marker.Index + marker.Length; }
                }
                // The prefix before the caret is unfolded and its length used as the caret's
                // offset in the full text: with "select a … [1 lines folded #1]" hiding "\nfrom
                // t;", a caret at 8 stays 8, while a caret past the marker becomes 16.
                return clsParser.StatementAt(usrText, usrUnfold(txeEditor.Text.Substring(0, caret)).Length);
            }
        }

        /// <summary>
        /// Replaces each marker whose id is in _folded with its text and leaves other markers as
        /// they are; passes repeat because restored text can hold markers of its own, stopping when
        /// none is left or after 100 passes.
        /// </summary>
        private string usrUnfold(string text)
        {
            string result = text;
            for (int i = 0; i < 100 && _outlineMarker.IsMatch(result); i++)
            {
                result = _outlineMarker.Replace(result, m => _folded.ContainsKey(int.Parse(m.Groups["id"].Value)) ? _folded[int.Parse(m.Groups["id"].Value)] : m.Value);
            }
            return result;
        }

        public bool usrIsModified
        {
            get { return _isModified; }
            set
            {
                // Setting the same value again raises nothing.
                if (_isModified == value) { return; }
                _isModified = value;
                if (DocumentModifiedChanged != null) { DocumentModifiedChanged(); }
            }
        }

        public bool usrIsReadOnly
        {
            get { return txeEditor.Document.IsReadOnly; }
            set { txeEditor.Document.IsReadOnly = value; }
        }

        public clsDatabase usrDatabase
        {
            get { return _database; }
            set
            {
                _database = value;
                // Shows the database's name in the status strip, or clears it for null.
                tsslDatabase.Text = value == null ? string.Empty : value.Name;
            }
        }

        /// <summary>
        /// Set by usrLoadFile and usrSaveFile; the control itself never reads it.
        /// </summary>
        public DateTime usrFileLastWriteTimeUtcAtLoad { get; set; }

        #endregion

        #region files

        public void usrLoadFile(string filePath)
        {
            // Setting usrText clears folds and keeps the whitespace view; the modified flag is
            // reset last, once the text is in.
            usrText = File.ReadAllText(filePath);
            FileInfo fi = new FileInfo(filePath);
            usrFileLastWriteTimeUtcAtLoad = fi.LastWriteTimeUtc;
            // A read-only file opens with its document read-only.
            usrIsReadOnly = fi.IsReadOnly;
            usrIsModified = false;
        }

        public void usrSaveFile(string filePath)
        {
            try
            {
                // usrText gives the unfolded real text, so neither folds nor the whitespace view
                // reach the file.
                File.WriteAllText(filePath, usrText);
                usrFileLastWriteTimeUtcAtLoad = new FileInfo(filePath).LastWriteTimeUtc;
                usrIsModified = false;
            }
            catch (Exception ex)
            {
                // On failure the recorded time and the modified flag stay as they were, and only
                // the message box reports it.
                MessageBox.Show(this, ex.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region settings of the view

        /// <summary>
        /// Spaces per tab for the Tab key, tabify and untabify.
        /// </summary>
        public int usrTabSize { get; set; } = 4;
        public bool usrIsAutoConvertTabsToSpaces { get; set; }
        public bool usrIsConfigureForDbView { get; set; }
        /// <summary>
        /// Gates collapse-all and toggle; expand-all still works when it is off.
        /// </summary>
        public bool usrIsOutlining { get; set; } = true;

        public bool usrIsLineNumberMarginVisible
        {
            get { return pnlLineNumbers.Visible; }
            set { pnlLineNumbers.Visible = value; }
        }

        public bool usrIsToolStripVisible
        {
            get { return tsEditor.Visible; }
            set { tsEditor.Visible = value; }
        }

        public bool usrIsStatusStripVisible
        {
            get { return ssEditor.Visible; }
            set { ssEditor.Visible = value; }
        }

        // Margins, marks and guides of the full editor; the stand-in editor draws none of them.
        public bool usrAreIndentationLinesVisible { get; set; }
        public bool usrIsCurrentLineHighlightingEnabled { get; set; }
        public bool usrIsVirtualSpaceAtLineEndEnabled { get; set; }
        public bool usrAreLineModificationMarksVisible { get; set; }
        public bool usrCanBackspaceOverSpacesToTabStop { get; set; }
        public bool usrIsIndicatorMarginVisible { get; set; }
        public bool usrIsRulerMarginVisible { get; set; }
        public bool usrIsSelectionMarginVisible { get; set; }

        /// <summary>Shows spaces as · and tabs as →; the text can't be edited while they show.</summary>
        public bool usrIsWhitespaceVisible
        {
            get { return _isWhitespaceVisible; }
            set
            {
                if (value == _isWhitespaceVisible) { return; }
                // The swap is the control's own change, so it must not mark the document modified.
                _isSettingText = true;
                if (value)
                {
                    // Kept so the view can be undone and reads of the text still see the real
                    // characters.
                    _textBeforeWhitespaceView = txeEditor.Text;
                    txeEditor.Text = txeEditor.Text.Replace(' ', '\u00B7').Replace("\t", "\u2192");
                    // Read-only because edits to the display copy would be lost: turning the view
                    // off puts the saved text back over it.
                    txeEditor.ReadOnly = true;
                }
                else
                {
                    txeEditor.Text = _textBeforeWhitespaceView;
                    txeEditor.ReadOnly = false;
                }
                _isSettingText = false;
                _isWhitespaceVisible = value;
                // Keeps the toolbar button in step when the view is switched from code.
                tsbWhitespace.Checked = value;
            }
        }

        #endregion

        #region commands on the selected lines

        /// <summary>Applies change to each whole line the selection touches, and selects the changed lines.</summary>
        private void usrChangeSelectedLines(Func<string, string> change)
        {
            // Returns on a read-only editor, which includes the whole time the whitespace view is
            // on.
            if (txeEditor.ReadOnly) { return; }
            string text = txeEditor.Text;
            int start = txeEditor.SelectionStart;
            int end = start + txeEditor.SelectionLength;
            // A selection ending just after a line break leaves the next line out: selecting two
            // full lines with their breaks changes two lines, not three.
            if (end > start && end > 0 && text[end - 1] == '\n') { end--; }
            // lineStart is the start of the line holding the selection start; lineEnd is the break
            // that ends the last line, or the text's end.
            int lineStart = start == 0 ? 0 : text.LastIndexOf('\n', start - 1) + 1;
            int lineEnd = text.IndexOf('\n', end);
            if (lineEnd < 0) { lineEnd = text.Length; }

            string lines = text.Substring(lineStart, lineEnd - lineStart);
            // A trailing \r is kept out of change and put back, so CRLF text keeps its line ends:
            // "a\r\nb" commented becomes "--a\r\n--b".
            string changed = string.Join("\n", lines.Split('\n').Select(l => l.EndsWith("\r") ? change(l.TrimEnd('\r')) + "\r" : change(l)).ToArray());
            txeEditor.Select(lineStart, lineEnd - lineStart);
            txeEditor.SelectedText = changed;
            // Selects the changed lines so another command can follow on the same lines.
            txeEditor.Select(lineStart, changed.Length);
        }

        public void usrCommentSelectedLines()
        {
            usrChangeSelectedLines(l => "--" + l);
        }

        public void usrUncommentSelectedLines()
        {
            // Removes only the first -- of each line, and only after leading whitespace, which
            // stays: "  --x" becomes "  x".
            usrChangeSelectedLines(l => Regex.Replace(l, @"^(\s*)--", "$1"));
        }

        public void usrTextConvertTabsToSpaces()
        {
            // Every tab in the line, not just leading ones, becomes usrTabSize spaces, with no
            // alignment to tab stops.
            usrChangeSelectedLines(l => l.Replace("\t", new string(' ', usrTabSize)));
        }

        public void usrTextConvertSpacesToTabs()
        {
            // Only whole runs of usrTabSize leading spaces become tabs: with size 4, six leading
            // spaces give one tab followed by two spaces.
            usrChangeSelectedLines(l => Regex.Replace(l, "^(" + new string(' ', usrTabSize) + ")+", m => new string('\t', m.Length / usrTabSize)));
        }

        private void usrChangeSelection(Func<string, string> change)
        {
            // Does nothing without a selection or on a read-only editor.
            if (txeEditor.ReadOnly || txeEditor.SelectionLength == 0) { return; }
            int start = txeEditor.SelectionStart;
            string changed = change(txeEditor.SelectedText);
            txeEditor.SelectedText = changed;
            // Reselects the result so another command can follow on it.
            txeEditor.Select(start, changed.Length);
        }

        public void usrTextMakeUpperCase()
        {
            usrChangeSelection(s => s.ToUpper());
        }

        public void usrTextMakeLowerCase()
        {
            usrChangeSelection(s => s.ToLower());
        }

        #endregion

        #region outlining: statements of more than one line fold to their first line

        /// <summary>
        /// Folds start..end of the shown text, keeping its first line and putting a marker after
        /// it; a block of one line is left as it is.
        /// </summary>
        private void usrFold(int start, int end)
        {
            string text = txeEditor.Text;
            string block = text.Substring(start, end - start);
            int firstLineEnd = block.IndexOf('\n');
            if (firstLineEnd < 0) { return; }
            // A \r before the first line break goes into the folded text so the shown first line
            // keeps no stray \r; a block starting with its break checks index 0 instead of -1.
            if (block[firstLineEnd - 1 < 0 ? 0 : firstLineEnd - 1] == '\r') { firstLineEnd--; }

            // Pre-increment makes the first id 1.
            int id = ++_nextFoldId;
            _folded[id] = block.Substring(firstLineEnd);
            // The count is of line breaks in the folded text, so a three-line statement shows "2
            // lines folded".
            string marker = string.Format(OUTLINE_MARKER, block.Substring(firstLineEnd).Count(c => c == '\n'), id);
            _isSettingText = true;
            // Replacing from the first line's end to end swaps the hidden text for the marker in
            // one edit, under the flag so the document stays unmodified.
            txeEditor.Select(start + firstLineEnd, end - start - firstLineEnd);
            txeEditor.SelectedText = marker;
            _isSettingText = false;
        }

        /// <summary>
        /// Statements of the shown text as start/end offsets: each is the text
        /// clsParser.StatementAt returns for offset, located by its next occurrence at or after
        /// offset; the search resumes one past its end, or moves one character on when nothing is
        /// returned or found.
        /// </summary>
        private List<Tuple<int, int>> usrStatementRanges()
        {
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            string text = txeEditor.Text;
            int offset = 0;
            while (offset < text.Length)
            {
                string statement = clsParser.StatementAt(text, offset);
                int start = statement.Length == 0 ? -1 : text.IndexOf(statement, offset, StringComparison.Ordinal);
                if (start < 0) { offset++; continue; }
                ranges.Add(Tuple.Create(start, start + statement.Length));
                offset = start + statement.Length + 1;
            }
            return ranges;
        }

        public void usrOutliningCollapseAll()
        {
            if (!usrIsOutlining || _isWhitespaceVisible) { return; }
            // Folds from the last statement to the first, so each fold's change in length leaves
            // the offsets of those still to fold unchanged.
            foreach (Tuple<int, int> range in usrStatementRanges().OrderByDescending(r => r.Item1))
            {
                usrFold(range.Item1, range.Item2);
            }
        }

        public void usrOutliningExpandAll()
        {
            if (_isWhitespaceVisible) { return; }
            int caret = txeEditor.SelectionStart;
            _isSettingText = true;
            // All markers go in one usrUnfold call, then the fold texts are dropped; the old caret
            // offset is only clamped, so once lines reappear it can land in other text.
            txeEditor.Text = usrUnfold(txeEditor.Text);
            _isSettingText = false;
            _folded.Clear();
            txeEditor.Select(Math.Min(caret, txeEditor.TextLength), 0);
        }

        /// <summary>Folds the statement at the caret, or unfolds it when it is folded.</summary>
        public void usrOutliningToggleCurrent()
        {
            if (!usrIsOutlining || _isWhitespaceVisible) { return; }
            string text = txeEditor.Text;
            int caret = txeEditor.SelectionStart;
            // The marker is looked for only in the caret's line of the shown text, where usrFold
            // put it after the statement's first line.
            int lineStart = caret == 0 ? 0 : text.LastIndexOf('\n', caret - 1) + 1;
            int lineEnd = text.IndexOf('\n', caret);
            string line = text.Substring(lineStart, (lineEnd < 0 ? text.Length : lineEnd) - lineStart);
            Match marker = _outlineMarker.Match(line);
            if (marker.Success)
            {
                int id = int.Parse(marker.Groups["id"].Value);
                _isSettingText = true;
                // marker.Index counts from the line's start, so lineStart is added to place the
                // selection in the whole text.
                txeEditor.Select(lineStart + marker.Index, marker.Length);
                txeEditor.SelectedText = _folded[id];
                _isSettingText = false;
                // The id is dropped once its text is back, so _folded holds only folds still shown
                // as markers.
                _folded.Remove(id);
                txeEditor.Select(caret, 0);
                return;
            }
            // Otherwise folds the first statement whose range holds the caret, ends included, so a
            // caret just after a statement's last character still folds it.
            Tuple<int, int> range = usrStatementRanges().FirstOrDefault(r => caret >= r.Item1 && caret <= r.Item2);
            if (range != null) { usrFold(range.Item1, range.Item2); }
        }

        #endregion

        #region events

        private void txeEditor_TextChanged(object sender, EventArgs e)
        {
            // Changes the control makes itself don't count as edits; line numbers and the position
            // refresh on every change.
            if (!_isSettingText) { usrIsModified = true; }
            pnlLineNumbers.Invalidate();
            usrUpdatePosition();
        }

        private void txeEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 and Ctrl+S are consumed only when a handler is attached; otherwise the key
            // reaches the editor.
            if (e.KeyCode == Keys.F5 && QueryRun != null)
            {
                e.Handled = e.SuppressKeyPress = true;
                QueryRun();
            }
            else if (e.Control && e.KeyCode == Keys.S && FileSave != null)
            {
                e.Handled = e.SuppressKeyPress = true;
                FileSave();
            }
            else if (e.KeyCode == Keys.Tab && !e.Control && usrIsAutoConvertTabsToSpaces && !txeEditor.ReadOnly && txeEditor.SelectionLength == 0)
            {
                // Only with no selection, without Ctrl and on a writable editor; any other Tab
                // keeps the editor's own handling.
                e.Handled = e.SuppressKeyPress = true;
                txeEditor.SelectedText = new string(' ', usrTabSize);
            }
        }

        private void txeEditor_KeyUp(object sender, KeyEventArgs e)
        {
            usrUpdatePosition();
        }

        private void txeEditor_MouseUp(object sender, MouseEventArgs e)
        {
            usrUpdatePosition();
        }

        private void usrUpdatePosition()
        {
            int caret = txeEditor.SelectionStart;
            int line = usrLineFromCharIndex(caret);
            int column = caret - txeEditor.GetFirstCharIndexFromLine(line);
            tsslPosition.Text = string.Format("Ln {0}  Col {1}", line + 1, column + 1);
            pnlLineNumbers.Invalidate();
        }

        /// <summary>The line (from 0) of a character: Mono's TextBox.GetLineFromCharIndex counts from 1.</summary>
        private int usrLineFromCharIndex(int index)
        {
            // Counts the line breaks before index, so the cost grows with the index.
            return txeEditor.Text.Take(index).Count(c => c == '\n');
        }

        /// <summary>
        /// The first number is for the line of the character at the editor's top-left corner, drawn
        /// level with that line's first character (or at 1 if it can't be placed); the rest follow
        /// one text height apart until the last line or the panel's bottom.
        /// </summary>
        private void pnlLineNumbers_Paint(object sender, PaintEventArgs e)
        {
            int first = usrLineFromCharIndex(txeEditor.GetCharIndexFromPosition(new Point(2, 2)));
            int lineHeight = TextRenderer.MeasureText("X", txeEditor.Font).Height;
            int lines = txeEditor.Lines.Length;
            int firstIndex = txeEditor.GetFirstCharIndexFromLine(first);
            int top = firstIndex >= 0 && firstIndex < txeEditor.TextLength ? txeEditor.GetPositionFromCharIndex(firstIndex).Y : 1;
            for (int i = first; i < lines && top < pnlLineNumbers.Height; i++, top += lineHeight)
            {
                TextRenderer.DrawText(e.Graphics, (i + 1).ToString(), txeEditor.Font, new Rectangle(0, top, pnlLineNumbers.Width - 4, lineHeight), Color.Gray, TextFormatFlags.Right);
            }
        }

        private void tsbRun_Click(object sender, EventArgs e)
        {
            if (QueryRun != null) { QueryRun(); }
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            if (FileSave != null) { FileSave(); }
        }

        private void tsbComment_Click(object sender, EventArgs e)
        {
            usrCommentSelectedLines();
        }

        private void tsbUncomment_Click(object sender, EventArgs e)
        {
            usrUncommentSelectedLines();
        }

        private void tsmiUpperCase_Click(object sender, EventArgs e)
        {
            usrTextMakeUpperCase();
        }

        private void tsmiLowerCase_Click(object sender, EventArgs e)
        {
            usrTextMakeLowerCase();
        }

        private void tsmiTabify_Click(object sender, EventArgs e)
        {
            usrTextConvertSpacesToTabs();
        }

        private void tsmiUntabify_Click(object sender, EventArgs e)
        {
            usrTextConvertTabsToSpaces();
        }

        private void tsmiCollapseAll_Click(object sender, EventArgs e)
        {
            usrOutliningCollapseAll();
        }

        private void tsmiExpandAll_Click(object sender, EventArgs e)
        {
            usrOutliningExpandAll();
        }

        private void tsmiToggle_Click(object sender, EventArgs e)
        {
            usrOutliningToggleCurrent();
        }

        private void tsbWhitespace_Click(object sender, EventArgs e)
        {
            usrIsWhitespaceVisible = !usrIsWhitespaceVisible;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the tool strip, status strip, line-number panel and editor and wires their
        /// events; the editor is added first and so is front-most, which makes it fill what the
        /// panel and the strips, docked to the edges, leave free.
        /// </summary>
        private void InitializeComponent()
        {
            this.tsEditor = new System.Windows.Forms.ToolStrip();
            this.tsbRun = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbComment = new System.Windows.Forms.ToolStripButton();
            this.tsbUncomment = new System.Windows.Forms.ToolStripButton();
            this.tsddbEdit = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiUpperCase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLowerCase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTabify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUntabify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddbOutlining = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToggle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbWhitespace = new System.Windows.Forms.ToolStripButton();
            this.ssEditor = new System.Windows.Forms.StatusStrip();
            this.tsslPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslDatabase = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlLineNumbers = new System.Windows.Forms.Panel();
            this.txeEditor = new ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor();
            this.tsEditor.SuspendLayout();
            this.ssEditor.SuspendLayout();
            this.SuspendLayout();
            //
            // tsEditor
            //
            this.tsEditor.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRun,
            this.tsbSave,
            this.tsbComment,
            this.tsbUncomment,
            this.tsddbEdit,
            this.tsddbOutlining,
            this.tsbWhitespace});
            this.tsEditor.Name = "tsEditor";
            //
            // tsbRun
            //
            this.tsbRun.Name = "tsbRun";
            this.tsbRun.Text = "Run (F5)";
            this.tsbRun.Click += new System.EventHandler(this.tsbRun_Click);
            //
            // tsbSave
            //
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            //
            // tsbComment
            //
            this.tsbComment.Name = "tsbComment";
            this.tsbComment.Text = "Comment";
            this.tsbComment.Click += new System.EventHandler(this.tsbComment_Click);
            //
            // tsbUncomment
            //
            this.tsbUncomment.Name = "tsbUncomment";
            this.tsbUncomment.Text = "Uncomment";
            this.tsbUncomment.Click += new System.EventHandler(this.tsbUncomment_Click);
            //
            // tsddbEdit
            //
            this.tsddbEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUpperCase,
            this.tsmiLowerCase,
            this.tsmiTabify,
            this.tsmiUntabify});
            this.tsddbEdit.Name = "tsddbEdit";
            this.tsddbEdit.Text = "Edit";
            //
            // tsmiUpperCase
            //
            this.tsmiUpperCase.Name = "tsmiUpperCase";
            this.tsmiUpperCase.Text = "Make Upper Case";
            this.tsmiUpperCase.Click += new System.EventHandler(this.tsmiUpperCase_Click);
            //
            // tsmiLowerCase
            //
            this.tsmiLowerCase.Name = "tsmiLowerCase";
            this.tsmiLowerCase.Text = "Make Lower Case";
            this.tsmiLowerCase.Click += new System.EventHandler(this.tsmiLowerCase_Click);
            //
            // tsmiTabify
            //
            this.tsmiTabify.Name = "tsmiTabify";
            this.tsmiTabify.Text = "Tabify Selected Lines";
            this.tsmiTabify.Click += new System.EventHandler(this.tsmiTabify_Click);
            //
            // tsmiUntabify
            //
            this.tsmiUntabify.Name = "tsmiUntabify";
            this.tsmiUntabify.Text = "Untabify Selected Lines";
            this.tsmiUntabify.Click += new System.EventHandler(this.tsmiUntabify_Click);
            //
            // tsddbOutlining
            //
            this.tsddbOutlining.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCollapseAll,
            this.tsmiExpandAll,
            this.tsmiToggle});
            this.tsddbOutlining.Name = "tsddbOutlining";
            this.tsddbOutlining.Text = "Outlining";
            //
            // tsmiCollapseAll
            //
            this.tsmiCollapseAll.Name = "tsmiCollapseAll";
            this.tsmiCollapseAll.Text = "Collapse All";
            this.tsmiCollapseAll.Click += new System.EventHandler(this.tsmiCollapseAll_Click);
            //
            // tsmiExpandAll
            //
            this.tsmiExpandAll.Name = "tsmiExpandAll";
            this.tsmiExpandAll.Text = "Expand All";
            this.tsmiExpandAll.Click += new System.EventHandler(this.tsmiExpandAll_Click);
            //
            // tsmiToggle
            //
            this.tsmiToggle.Name = "tsmiToggle";
            this.tsmiToggle.Text = "Toggle Current Statement";
            this.tsmiToggle.Click += new System.EventHandler(this.tsmiToggle_Click);
            //
            // tsbWhitespace
            //
            this.tsbWhitespace.Name = "tsbWhitespace";
            this.tsbWhitespace.Text = "Whitespace";
            this.tsbWhitespace.Click += new System.EventHandler(this.tsbWhitespace_Click);
            //
            // ssEditor
            //
            this.ssEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslPosition,
            this.tsslDatabase});
            this.ssEditor.Name = "ssEditor";
            //
            // tsslPosition
            //
            this.tsslPosition.Name = "tsslPosition";
            this.tsslPosition.Text = "Ln 1  Col 1";
            //
            // tsslDatabase
            //
            this.tsslDatabase.Name = "tsslDatabase";
            //
            // pnlLineNumbers
            //
            this.pnlLineNumbers.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLineNumbers.Name = "pnlLineNumbers";
            this.pnlLineNumbers.Width = 44;
            this.pnlLineNumbers.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlLineNumbers.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLineNumbers_Paint);
            //
            // txeEditor
            //
            this.txeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txeEditor.Name = "txeEditor";
            this.txeEditor.TextChanged += new System.EventHandler(this.txeEditor_TextChanged);
            this.txeEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeEditor_KeyDown);
            this.txeEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txeEditor_KeyUp);
            this.txeEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txeEditor_MouseUp);
            //
            // sbSQLEditor
            //
            this.Controls.Add(this.txeEditor);
            this.Controls.Add(this.pnlLineNumbers);
            this.Controls.Add(this.ssEditor);
            this.Controls.Add(this.tsEditor);
            this.Name = "sbSQLEditor";
            this.Size = new System.Drawing.Size(600, 400);
            this.tsEditor.ResumeLayout(false);
            this.tsEditor.PerformLayout();
            this.ssEditor.ResumeLayout(false);
            this.ssEditor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls created by InitializeComponent; txeEditor is the text every command and view
        /// above reads and rewrites.
        /// </summary>
        private System.Windows.Forms.ToolStrip tsEditor;
        private System.Windows.Forms.ToolStripButton tsbRun;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbComment;
        private System.Windows.Forms.ToolStripButton tsbUncomment;
        private System.Windows.Forms.ToolStripDropDownButton tsddbEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpperCase;
        private System.Windows.Forms.ToolStripMenuItem tsmiLowerCase;
        private System.Windows.Forms.ToolStripMenuItem tsmiTabify;
        private System.Windows.Forms.ToolStripMenuItem tsmiUntabify;
        private System.Windows.Forms.ToolStripDropDownButton tsddbOutlining;
        private System.Windows.Forms.ToolStripMenuItem tsmiCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiExpandAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiToggle;
        private System.Windows.Forms.ToolStripButton tsbWhitespace;
        private System.Windows.Forms.StatusStrip ssEditor;
        private System.Windows.Forms.ToolStripStatusLabel tsslPosition;
        private System.Windows.Forms.ToolStripStatusLabel tsslDatabase;
        private System.Windows.Forms.Panel pnlLineNumbers;
        private ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor txeEditor;

        #endregion
    }
}
