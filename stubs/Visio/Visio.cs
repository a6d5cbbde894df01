// Stand-in for the Visio interop (Microsoft.Office.Interop.Visio). Visio is a host program that can't
// run here and its interop is not served: this plain stand-in has the members dbView uses and keeps what
// the code puts into it (pages, shapes dropped from named masters, their cells, texts and glue), so the
// code runs to its end. It draws nothing and writes no file; a document it "opens" starts empty but for
// one page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>Flags of Documents.OpenEx, added together as numbers.</summary>
    public static class VisOpenSaveArgs
    {
        public const short visOpenRO = 2;
        public const short visOpenHidden = 64;
    }

    public enum VisSelectionTypes
    {
        visSelTypeAll = 1
    }

    public enum VisSelectMode
    {
        visSelModeSkipSuper = 256
    }

    public enum VisExistsFlags : short
    {
        visExistsAnywhere = 0
    }

    public class Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; private set; }

        public void Quit()
        {
            Documents.Items.Clear();
        }
    }

    public class Documents
    {
        internal List<Document> Items = new List<Document>();

        public Document OpenEx(string fileName, short flags)
        {
            return Open(fileName);
        }

        public Document Add(string templateFileName)
        {
            return Open(templateFileName);
        }

        public Document Open(string fileName)
        {
            Document document = new Document();
            Items.Add(document);
            return document;
        }
    }

    public class Document
    {
        internal Document()
        {
            Pages = new Pages();
            Pages.Add().Name = "Page-1";
            Masters = new Masters();
        }

        public Pages Pages { get; private set; }
        public Masters Masters { get; private set; }
        public bool Saved { get; set; }

        public void Close()
        {
        }
    }

    public class Pages : IEnumerable
    {
        private List<Page> _pages = new List<Page>();

        /// <summary>A page by its 1-based number or by its name.</summary>
        public Page this[object index]
        {
            get { return index is string ? _pages.First(p => p.Name == (string)index) : _pages[Convert.ToInt32(index) - 1]; }
        }

        public int Count { get { return _pages.Count; } }

        public Page Add()
        {
            Page page = new Page { Name = "Page-" + (_pages.Count + 1) };
            _pages.Add(page);
            return page;
        }

        public IEnumerator GetEnumerator()
        {
            return _pages.GetEnumerator();
        }
    }

    /// <summary>The masters of a stencil: any name asked for is a master of that name.</summary>
    public class Masters
    {
        private Dictionary<string, Master> _masters = new Dictionary<string, Master>();

        public Master this[object name]
        {
            get
            {
                Master master;
                if (!_masters.TryGetValue(name.ToString(), out master))
                {
                    master = new Master(name.ToString());
                    _masters.Add(master.Name, master);
                }
                return master;
            }
        }
    }

    public class Master
    {
        internal Master(string name)
        {
            Name = name;
        }
        public string Name { get; private set; }
    }

    public class Page
    {

        public Page()
        {
            Shapes = new Shapes();
        }

        public string Name { get; set; }
        public Shapes Shapes { get; private set; }

        /// <summary>A new shape of the master's kind at x, y (inches); its User.Name cell is the master's name.</summary>
        public Shape Drop(object master, double x, double y)
        {
            Shape shape = new Shape(Shapes);
            shape["User.Name"].Formula = "=\"" + ((Master)master).Name + "\"";
            shape["PinX"].Formula = x.ToString(CultureInfo.InvariantCulture);
            shape["PinY"].Formula = y.ToString(CultureInfo.InvariantCulture);
            shape.Shapes.Add(new Shape(shape.Shapes));
            shape.Shapes.Add(new Shape(shape.Shapes));
            Shapes.Add(shape);
            return shape;
        }

        public Selection CreateSelection(VisSelectionTypes type, VisSelectMode mode, object data)
        {
            return new Selection(this);
        }

        internal void Copy(List<Shape> shapes)
        {
            Clipboard.Shapes = shapes;
        }

        public void Paste(object flags)
        {
            foreach (Shape shape in Clipboard.Shapes ?? new List<Shape>())
            {
                Shapes.Add(shape.Clone(Shapes));
            }
        }
    }

    internal static class Clipboard
    {
        internal static List<Shape> Shapes;
    }

    public class Selection
    {
        private Page _page;

        internal Selection(Page page)
        {
            _page = page;
        }

        public void Copy(object flags)
        {
            _page.Copy(_page.Shapes.ToList());
        }

        /// <summary>Lays the page's shapes out in rows (the stand-in's own simple layout).</summary>
        public void Layout()
        {
            double x = 1;
            foreach (Shape shape in _page.Shapes.ToList().Where(s => s["User.Name"][0] == "Entity"))
            {
                shape["PinX"].Formula = x.ToString(CultureInfo.InvariantCulture);
                x += shape["Width"].ResultIU + 1;
            }
        }
    }

    public class Shapes : IEnumerable
    {
        private List<Shape> _shapes = new List<Shape>();

        public Shape this[object index] { get { return _shapes[Convert.ToInt32(index) - 1]; } }
        public int Count { get { return _shapes.Count; } }
        internal void Add(Shape shape)
        {
            _shapes.Add(shape);
        }

        internal void Remove(Shape shape)
        {
            _shapes.Remove(shape);
        }

        internal List<Shape> ToList()
        {
            return _shapes.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _shapes.GetEnumerator();
        }
    }

    public class Shape
    {
        private Shapes _owner;
        private Dictionary<string, Cell> _cells = new Dictionary<string, Cell>();
        private string _text = string.Empty;

        internal Shape(Shapes owner)
        {
            _owner = owner;
            Shapes = new Shapes();
        }

        public Shapes Shapes { get; private set; }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        /// <summary>A cell by name; a cell that was never set reads as empty.</summary>
        public Cell this[string name]
        {
            get
            {
                Cell cell;
                if (!_cells.TryGetValue(name, out cell))
                {
                    cell = new Cell(this, name);
                    _cells.Add(name, cell);
                }
                return cell;
            }
        }

        public short get_CellExists(string name, short flags)
        {
            return (short)(_cells.ContainsKey(name) && _cells[name].Formula.Length > 0 ? -1 : 0);
        }

        /// <summary>The size the texts need, in inches: about 0.08 a character across, 0.17 a line down.</summary>
        internal double TextSize(bool isWidth)
        {
            IEnumerable<string> lines = Shapes.ToList().Select(s => s.Text).Concat(new[] { Text }).SelectMany(t => t.Split('\n'));
            return isWidth ? 0.25 + 0.08 * lines.Max(l => l.TrimEnd('\r').Length) : 0.25 + 0.17 * lines.Count();
        }

        public void Copy()
        {
            Clipboard.Shapes = new List<Shape> { this };
        }

        public void Delete()
        {
            _owner.Remove(this);
        }

        internal Shape Clone(Shapes owner)
        {
            Shape copy = new Shape(owner) { Text = Text };
            foreach (KeyValuePair<string, Cell> kvp in _cells) { copy[kvp.Key].Formula = kvp.Value.Formula; }
            foreach (Shape child in Shapes) { copy.Shapes.Add(child.Clone(copy.Shapes)); }
            return copy;
        }
    }

    public class Cell
    {
        private Shape _shape;
        private string _name;

        internal Cell(Shape shape, string name)
        {
            _shape = shape;
            _name = name;
            Formula = string.Empty;
        }

        public string Formula { get; set; }

        /// <summary>The value as text: a quoted formula without its quotes.</summary>
        public string this[int index]
        {
            get { return Formula.StartsWith("=\"") && Formula.EndsWith("\"") ? Formula.Substring(2, Formula.Length - 3) : Formula.TrimStart('='); }
        }

        /// <summary>The value as a number in internal units (inches); User.TextWidth/TextHeight are the size the shape's texts need.</summary>
        public double ResultIU
        {
            get
            {
                if (_name == "User.TextWidth") { return _shape.TextSize(true); }
                if (_name == "User.TextHeight") { return _shape.TextSize(false); }
                double value;
                return double.TryParse(this[0].Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
        }

        /// <summary>Visio moves the shape to keep it on the target; the stand-in draws nothing, so nothing moves.</summary>
        public void GlueTo(Cell target)
        {
        }
    }
}
