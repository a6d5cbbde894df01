/*
 * Describes one column pairing within a relationship and hit-tests its drawn connector. Key is
 * formed as "table1Column:table2Column" in the given order, unlike the sorted table key of
 * clsRelationship. Point1, Point2 and IsSelected are set from outside; IsPointOnLine reads the
 * points, so they must be assigned before testing, otherwise both are (0,0).
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dbView.Components.Documents.ModelBuilder
{
    public class clsRelationshipColumn
    {
        private string _key = string.Empty;
        private string _table1ColumnName = string.Empty;
        private string _table2ColumnName = string.Empty;
        private bool _isSelected;
        private Point _point1;
        private Point _point2;

        public clsRelationshipColumn(string table1ColumnName, string table2ColumnName)
        {
            _key = BuildKey(table1ColumnName, table2ColumnName);
            _table1ColumnName = table1ColumnName;
            _table2ColumnName = table2ColumnName;
        }

        static public string BuildKey(string table1ColumnName, string table2ColumnName)
        {
            return string.Format("{0}:{1}", table1ColumnName, table2ColumnName);
        }

        public string Key 
        {
            get
            {
                return _key;
            }
        }

        public string Table1ColumnName
        {
            get
            {
                return _table1ColumnName;
            }
        }

        public string Table2ColumnName
        {
            get
            {
                return _table2ColumnName;
            }
        }

        public bool IsSelected
        {
            get 
            {
                return _isSelected;
            }
            set 
            {
                _isSelected = value;
            }
        }

        public Point Point1
        {
            get
            {
                return _point1;
            }
            set
            {
                _point1 = value;
            }
        }

        public Point Point2
        {
            get
            {
                return _point2;
            }
            set
            {
                _point2 = value;
            }
        }

        /// <summary>
        /// Returns true if any pixel within two of (x, y) on each axis lies in a band about one
        /// pixel either side of the segment.
        /// </summary>
        public bool IsPointOnLine(int x, int y)
        {
            using (GraphicsPath gp = new GraphicsPath()) 
            {
                gp.AddLine(Point1, Point2);
                using (Pen pen = new Pen(Color.Black))
                {
                    gp.Widen(pen);
                }
                // libgdiplus (Mono) leaves Widen undone (the path is still the bare line): the same band by hand
                float nx = Point1.Y - Point2.Y;
                float ny = Point2.X - Point1.X;
                // (nx, ny) is a normal to the segment; dividing by its length makes it one unit
                // long, and the floor of 1 avoids dividing by zero when both ends coincide. For
                // (0,0)-(10,0): nx=0, ny=10, n=10, offset (0,1).
                float n = System.Math.Max(1f, (float)System.Math.Sqrt(nx * nx + ny * ny));
                if (gp.PointCount == 2)
                {
                    gp.AddPolygon(new PointF[] { new PointF(Point1.X + nx / n, Point1.Y + ny / n), new PointF(Point2.X + nx / n, Point2.Y + ny / n), new PointF(Point2.X - nx / n, Point2.Y - ny / n), new PointF(Point1.X - nx / n, Point1.Y - ny / n) });
                }
                // Scans a 5x5 grid around the click: on the line above, (5,2) hits through (5,0)
                // inside the band, while (5,4) tests y from 2 to 6 and misses.
                for (int newX = x - 2; newX <= x + 2; newX++)
                {
                    for (int newY = y - 2; newY <= y + 2; newY++)
                    {
                        if (gp.IsVisible(newX, newY))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
