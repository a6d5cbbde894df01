// Stand-in for Actipro's SyntaxEditor, which no registry serves here: a plain multi-line text editor
// with the members dbView uses (document text and read-only flag, the view's selection offsets and
// scrolling to the caret, word wrap, and the margins and splitting that the designers set).
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.Text;

namespace ActiproSoftware.UI.WinForms.Controls.SyntaxEditor
{
    public class SyntaxEditor : TextBox
    {
        public SyntaxEditor()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            WordWrap = false;
            MaxLength = int.MaxValue;
            ScrollBars = ScrollBars.Both;
            HideSelection = false;
            Font = new Font(FontFamily.GenericMonospace, 9.75F);
            Document = new EditorDocument(this);
            ActiveView = new EditorView(this);
        }

        public EditorDocument Document { get; private set; }
        public EditorView ActiveView { get; private set; }

        /// <summary>The real control can split its view in two; the stand-in has one view.</summary>
        public bool CanSplitHorizontally { get; set; }

        /// <summary>The real control has a margin for selecting whole lines; the stand-in has none.</summary>
        public bool IsSelectionMarginVisible { get; set; }

        public bool IsWordWrapEnabled
        {
            get { return WordWrap; }
            set
            {
                WordWrap = value;
                ScrollBars = value ? ScrollBars.Vertical : ScrollBars.Both;
            }
        }
    }

    public class EditorDocument : ITextDocument
    {
        private SyntaxEditor _editor;

        internal EditorDocument(SyntaxEditor editor)
        {
            _editor = editor;
        }

        public bool IsReadOnly
        {
            get { return _editor.ReadOnly; }
            set { _editor.ReadOnly = value; }
        }
    }

    public class EditorView
    {
        internal EditorView(SyntaxEditor editor)
        {
            Selection = new EditorViewSelection(editor);
            Scroller = new EditorViewScroller(editor);
        }

        public EditorViewSelection Selection { get; private set; }
        public EditorViewScroller Scroller { get; private set; }
    }

    /// <summary>The selection as character offsets into the document; the caret is at EndOffset.</summary>
    public class EditorViewSelection
    {
        private SyntaxEditor _editor;
        private int _startOffset;

        internal EditorViewSelection(SyntaxEditor editor)
        {
            _editor = editor;
        }

        public int StartOffset
        {
            get { return _editor.SelectionStart; }
            set
            {
                _startOffset = System.Math.Min(value, _editor.TextLength);
                _editor.Select(_startOffset, 0);
            }
        }

        public int EndOffset
        {
            get { return _editor.SelectionStart + _editor.SelectionLength; }
            set
            {
                int end = System.Math.Min(value, _editor.TextLength);
                _editor.Select(System.Math.Min(_startOffset, end), System.Math.Abs(end - _startOffset));
            }
        }
    }

    public class EditorViewScroller
    {
        private SyntaxEditor _editor;

        internal EditorViewScroller(SyntaxEditor editor)
        {
            _editor = editor;
        }

        public void ScrollToCaret()
        {
            _editor.ScrollToCaret();
        }
    }
}
