/*
 * Describes one table or view column as the structure loaders create it. The constructor derives a
 * category from the data type text and a delimited form of the name; the remaining members present
 * those values for labels and reports.
 */
using System.Text.RegularExpressions;

namespace DaldaTra.Database
{
    public class clsColumn
    {
        public clsColumn(string name, string dataType, bool isNullable, bool isPrimaryKey, string defaultValue, DatabaseTypeEnum databaseType)
        {
            Name = name;
            DataType = dataType;
            IsNullable = isNullable;
            IsPrimaryKey = isPrimaryKey;
            DefaultValue = defaultValue;
            // Derived once from the type text, so it does not follow any later change to the type.
            Category = CategoryOf(dataType);
            // The name as clsDb would write it in SQL for this kind of database.
            NameDelimitedIfNecessary = clsDb.DelimitStringSQL(name, databaseType);
        }

        public string Name { get; private set; }
        public string NameDelimitedIfNecessary { get; private set; }
        public string DataType { get; private set; }
        public bool IsNullable { get; private set; }
        public bool IsPrimaryKey { get; internal set; }
        public string DefaultValue { get; private set; }
        public ColumnCategoryEnum Category { get; private set; }

        public string Nulls
        {
            get { return IsNullable ? "null" : "not null"; }
        }

        /// <summary>The tree's label: name, data type and nullability.</summary>
        public string DisplayLabel
        {
            get { return string.Format("{0} ({1}, {2})", Name, DataType.Length == 0 ? "any" : DataType, Nulls); }
        }

        /// <summary>
        /// Classifies by lower-cased type text, and the first matching test wins. Integers are
        /// tested before the decimal tests, so "bigint" gives Integer. "datetime2" and "timestamp"
        /// give DateTime, "varchar(50)" gives Text, and "numeric(10,0)" gives NonInteger. Anything
        /// unmatched gives Other.
        /// </summary>
        public static ColumnCategoryEnum CategoryOf(string dataType)
        {
            string t = dataType.ToLower();
            // The word boundaries keep "int" inside a longer word such as "point" from matching,
            // while "int4", "tinyint" and "integer" do match.
            if (Regex.IsMatch(t, @"\b(tiny|small|medium|big)?int(eger|[248])?\b") || t == "bit" || t == "serial" || t == "bigserial" || t == "smallserial") { return ColumnCategoryEnum.Integer; }
            if (t.Contains("date") || t.Contains("time")) { return ColumnCategoryEnum.DateTime; }
            if (t.Contains("char") || t.Contains("text") || t.Contains("clob") || t == "string" || t == "uuid") { return ColumnCategoryEnum.Text; }
            if (t.Contains("real") || t.Contains("float") || t.Contains("double") || t.Contains("dec") || t.Contains("numeric") || t.Contains("money") || t == "number") { return ColumnCategoryEnum.NonInteger; }
            return ColumnCategoryEnum.Other;
        }
    }
}
