/*
 * Holds the data the query builder keeps about links between table windows. clsRelationship ties a
 * parent and a child frmTable under a key built from both tables' usrKey values.
 * clsRelationshipColumn is one column pair, whose on-screen segment from Point1 to Point2 is
 * hit-tested for mouse clicks. clsCandidateLink, clsLink and clsTableField are plain value
 * holders; clsCandidateLink also derives a dotted key and a "dim" or "fact" category from the
 * table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace dbView.Components.Documents.QueryBuilder
{
    public class clsRelationship
    {
        /// <summary>
        /// Set once in the constructor; it is the same string for either argument order.
        /// </summary>
        public string Key { get; } = string.Empty;
        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public Dictionary<string, clsRelationshipColumn> Columns { get; } = new Dictionary<string, clsRelationshipColumn>();

        public clsRelationship(frmTable parentTable, frmTable childTable, RelationshipType relationshipType)
        {
            this.ParentTable = parentTable;
            this.ChildTable = childTable;
            this.RelationshipType = relationshipType;

            this.Key = BuildKey(parentTable, childTable);
        }

        /// <summary>
        /// Puts the table whose usrKey sorts first on the left, so (A, B) and (B, A) both give
        /// "A:B" for tables keyed "A" and "B". Equal keys take the else branch, which gives the
        /// same text either way.
        /// </summary>
        public static string BuildKey(frmTable frmTable1, frmTable frmTable2)
        {
            if (frmTable1.usrKey.CompareTo(frmTable2.usrKey) < 0)
            {
                return string.Format("{0}:{1}", frmTable1.usrKey, frmTable2.usrKey);
            }
            else
            {
                return string.Format("{0}:{1}", frmTable2.usrKey, frmTable1.usrKey);
            }
        }

        public frmTable ParentTable { get; }
        public frmTable ChildTable { get; }
        public RelationshipType RelationshipType { get; set; }
    }

    /// <summary>
    /// One joined column pair in a relationship, plus its drawn segment and selection state.
    /// </summary>
    public class clsRelationshipColumn
    {
        private string _key = string.Empty;
        private string _column1Name = string.Empty;
        private string _column2Name = string.Empty;

        private bool _isSelected = false;
        private Point _point1;
        private Point _point2;

        //
        // Conditionally generate key so parent/child ordering does not matter
        //
        public clsRelationshipColumn(frmTable frmTable1, string column1Name, frmTable frmTable2, string column2Name)
        {
            _key = BuildKey(frmTable1, column1Name, frmTable2, column2Name);
            _column1Name = column1Name;
            _column2Name = column2Name;
        }

        /// <summary>
        /// The order of the column names follows the order of the table keys, not the names
        /// themselves. The result holds only the two column names and no table key.
        /// </summary>
        public static string BuildKey(frmTable frmTable1, string column1Name, frmTable frmTable2, string column2Name)
        {
            if (frmTable1.usrKey.CompareTo(frmTable2.usrKey) < 0)
            {
                return string.Format("{0}:{1}", column1Name, column2Name);
            }
            else
            {
                return string.Format("{0}:{1}", column2Name, column1Name);
            }
        }

        public string Key
        {
            get { return _key; }
        }

        public string Column1Name
        {
            get { return _column1Name; }
        }

        public string Column2Name
        {
            get { return _column2Name; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// Point1 and Point2 are the segment ends used by IsPointOnLine; they stay at (0,0) until
        /// set.
        /// </summary>
        public Point Point1
        {
            get { return _point1; }
            set { _point1 = value; }
        }

        public Point Point2
        {
            get { return _point2; }
            set { _point2 = value; }
        }

        /// <summary>
        /// Returns true if any pixel in the 5x5 square centred on (x, y) lies inside a band around
        /// the segment, so a click up to 2 pixels off still counts.
        /// </summary>
        public bool IsPointOnLine(int x, int y)
        {
            using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
            {
                graphicsPath.AddLine(this.Point1, this.Point2);
                using (Pen pen = new Pen(Color.Black))
                {
                    graphicsPath.Widen(pen);   // Just an outline path
                }
                // libgdiplus (Mono) leaves Widen undone (the path is still the bare line): the same band by hand
                float nx = Point1.Y - Point2.Y;
                float ny = Point2.X - Point1.X;
                // Unit normal to the segment; the floor of 1 avoids dividing by zero for a
                // zero-length line. For (0,0)-(10,0): nx = 0, ny = 10, n = 10, so the offset is
                // (0, 1).
                float n = Math.Max(1f, (float)Math.Sqrt(nx * nx + ny * ny));
                // Only two points means Widen added nothing. The polygon is then the segment
                // pushed one unit to each side, (0,1),(10,1),(10,-1),(0,-1) in the example above.
                if (graphicsPath.PointCount == 2)
                {
                    graphicsPath.AddPolygon(new PointF[] { new PointF(Point1.X + nx / n, Point1.Y + ny / n), new PointF(Point2.X + nx / n, Point2.Y + ny / n), new PointF(Point2.X - nx / n, Point2.Y - ny / n), new PointF(Point1.X - nx / n, Point1.Y - ny / n) });
                }

                int xMin = x - 2;
                int xMax = x + 2;

                for (int curX = xMin; curX <= xMax; ++curX)
                {
                    int yMin = y - 2;
                    int yMax = y + 2;

                    for (int curY = yMin; curY <= yMax; ++curY)
                    {
                        if (graphicsPath.IsVisible(curX, curY))
                        {
                            return true;  // No need to search more
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Pairs a table window with one field, by index and by name.
    /// </summary>
    public class clsLink
    {
        private frmTable _frmTable;
        private int _fieldIndex = -1;
        private string _fieldName = string.Empty;

        public clsLink(frmTable frmTable, int fieldIndex, string fieldName)
        {
            _frmTable = frmTable;
            _fieldIndex = fieldIndex;
            _fieldName = fieldName;
        }

        public frmTable frmTable
        {
            get { return _frmTable; }
        }
        public int FieldIndex
        {
            get { return _fieldIndex; }
        }
        public string FieldName
        {
            get { return _fieldName; }
        }
    }
    /// <summary>
    /// A field that a link could point to, with its source and table type as given by the caller.
    /// </summary>
    public class clsCandidateLink
    {
        private string _key = string.Empty;
        private string _sourceType = string.Empty;
        private string _tableType = string.Empty;
        private string _tableCategory = string.Empty;
        private string _schemaName = string.Empty;
        private string _tableName = string.Empty;
        private string _fieldName = string.Empty;

        public clsCandidateLink(string sourceType,
            string tableType,
            string schemaName,
            string tableName,
            string fieldName)
        {
            _sourceType = sourceType;
            _tableType = tableType;
            _schemaName = schemaName;
            _tableName = tableName;
            _fieldName = fieldName;

            // With no schema the key is "table.field", otherwise "schema.table.field", e.g.
            // "dbo.Orders.Id".
            if (schemaName == string.Empty)
            {
                _key = string.Format("{0}.{1}", tableName, fieldName);
            }
            else
            {
                _key = string.Format("{0}.{1}.{2}", schemaName, tableName, fieldName);
            }

            // The name is lower-cased first, so "Sales_DIM" counts as dim. The dim test runs
            // first, so "x_dim_fact" becomes "dim". Names matching neither test keep an empty
            // category.
            if (tableName.ToLower().EndsWith("_dim") ||
                tableName.ToLower().Contains("_dim_"))
            {
                _tableCategory = "dim";
            }
            else if (tableName.ToLower().EndsWith("_fact") ||
                tableName.ToLower().Contains("_fact_"))
            {
                _tableCategory = "fact";
            }
        }

        public string Key
        {
            get { return _key; }
        }
        public string SourceType
        {
            get { return _sourceType; }
        }
        public string TableType
        {
            get { return _tableType; }
        }
        public string TableCategory
        {
            get { return _tableCategory; }
        }
        public string SchemaName
        {
            get { return _schemaName; }
        }
        public string TableName
        {
            get { return _tableName; }
        }
        public string FieldName
        {
            get { return _fieldName; }
        }
    }
    /// <summary>
    /// One row of a table window's field list: column number, name, key text and display styling.
    /// </summary>
    public class clsTableField
    {
        public int Column_Nr { get; set; }
        public string Name { get; set; }
        public string Keys { get; set; }
        public bool IsBold { get; set; }
        public Color ForeColor { get; set; }

        public clsTableField()
        {

        }
    }
}
