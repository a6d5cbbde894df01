/*
 * Models one link between two table forms: both frmTable ends, the cardinality of each end, and a
 * dictionary of clsRelationshipColumn column pairs. Key is built from the two usrKey values in
 * sorted order, so a pair of tables maps to one key whichever way it is passed. The string
 * properties turn each end's RelationshipType into a two-character glyph for either direction and
 * join the paired column names.
 */
using System.Collections.Generic;

namespace dbView.Components.Documents.ModelBuilder
{
    public class clsRelationship
    {
        public string Key { get; } = string.Empty;
        /// <summary>
        /// Both Table1ColumnNames and Table2ColumnNames walk these Values, so the nth name in one
        /// string pairs with the nth name in the other.
        /// </summary>
        public Dictionary<string, clsRelationshipColumn> Columns { get; } = new Dictionary<string, clsRelationshipColumn>();

        public clsRelationship(frmTable table1, frmTable table2, RelationshipType table1RelationshipType, RelationshipType table2RelationshipType)
        {
            frmTable1 = table1;
            frmTable2 = table2;
            Table1RelationshipType = table1RelationshipType;
            Table2RelationshipType = table2RelationshipType;
            Key = BuildKey(table1, table2);
        }

        /// <summary>
        /// Orders the two usrKey values with string CompareTo so the smaller comes first: tables
        /// keyed "B" and "A" give "A:B" in either argument order. Equal keys fall to the else
        /// branch and give "A:A".
        /// </summary>
        static public string BuildKey(frmTable frmTable1, frmTable frmTable2)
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

        public frmTable frmTable1 { get; }
        public frmTable frmTable2 { get; }

        public RelationshipType Table1RelationshipType { get; set; }
        public RelationshipType Table2RelationshipType { get; set; }
        /// <summary>
        /// Glyph for table 1's end read left to right; Undefined and any value outside the four
        /// named cases yield an empty string.
        /// </summary>
        public string Table1RelationshipTypeStringLR
        {
            get
            {
                switch (Table1RelationshipType)
                {
                    case RelationshipType.ZeroOrOne:
                        return "0|";
                    case RelationshipType.OneAndOnlyOne:
                        return "||";
                    case RelationshipType.ZeroToMany:
                        return "0<";
                    case RelationshipType.OneToMany:
                        return "|<";
                    case RelationshipType.Undefined:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Mirror of the LR glyph, each string reversed: ZeroToMany "0&lt;" becomes "&gt;0",
        /// OneToMany "|&lt;" becomes "&gt;|", and the symmetric "||" stays the same.
        /// </summary>
        public string Table1RelationshipTypeStringRL
        {
            get
            {
                switch (Table1RelationshipType)
                {
                    case RelationshipType.ZeroOrOne:
                        return "|0";
                    case RelationshipType.OneAndOnlyOne:
                        return "||";
                    case RelationshipType.ZeroToMany:
                        return ">0";
                    case RelationshipType.OneToMany:
                        return ">|";
                    case RelationshipType.Undefined:
                    default:
                        return string.Empty;
                }
            }
        }

        public string Table2RelationshipTypeStringLR
        {
            get
            {
                switch (Table2RelationshipType)
                {
                    case RelationshipType.ZeroOrOne:
                        return "0|";
                    case RelationshipType.OneAndOnlyOne:
                        return "||";
                    case RelationshipType.ZeroToMany:
                        return "0<";
                    case RelationshipType.OneToMany:
                        return "|<";
                    case RelationshipType.Undefined:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same mirrored mapping as the table 1 RL glyph, applied to table 2's end.
        /// </summary>
        public string Table2RelationshipTypeStringRL
        {
            get
            {
                switch (Table2RelationshipType)
                {
                    case RelationshipType.ZeroOrOne:
                        return "|0";
                    case RelationshipType.OneAndOnlyOne:
                        return "||";
                    case RelationshipType.ZeroToMany:
                        return ">0";
                    case RelationshipType.OneToMany:
                        return ">|";
                    case RelationshipType.Undefined:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Joins table 1's column names with "+": pairs (Id, CustId) and (Site, SiteNo) build
        /// "+Id+Site", and Substring(1) drops the leading "+" to give "Id+Site".
        /// </summary>
        public string Table1ColumnNames
        {
            get
            {
                var columns = string.Empty;

                foreach (var nextColumn in Columns.Values)
                {
                    columns = columns + "+" + nextColumn.Table1ColumnName;
                }

                // With no entries in Columns the string is empty and Substring(1) throws
                // ArgumentOutOfRangeException, so at least one column pair is needed.
                return columns.Substring(1);
            }
        }

        /// <summary>
        /// Same join for table 2; the example above gives "CustId+SiteNo".
        /// </summary>
        public string Table2ColumnNames
        {
            get
            {
                var columns = string.Empty;

                foreach (var nextColumn in Columns.Values)
                {
                    columns = columns + "+" + nextColumn.Table2ColumnName;
                }

                return columns.Substring(1);
            }
        }

    }
}
