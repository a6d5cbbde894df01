/*
 * Describes one column of one table as a candidate for linking. The constructor records the source
 * type, table type, schema, table and field, builds a dotted key from them, and classifies the
 * table as dim or fact from its name. All values are set once in the constructor and exposed
 * read-only.
 */
using System;
using System.Windows.Forms;
namespace dbView.Components.Documents.ModelBuilder
{
    public class clsCandidateLink
    {
        private string _key = string.Empty;
        private string _sourceType = string.Empty;
        private string _tableType = string.Empty;
        private string _tableCategory = string.Empty;
        private string _schemaName = string.Empty;
        private string _tableName = string.Empty;
        private string _fieldName = string.Empty;

        public clsCandidateLink(string sourceType, string tableType, string schemaName, string tableName, string fieldName)
        {
            _sourceType = sourceType;
            _tableType = tableType;
            _schemaName = schemaName;
            _tableName = tableName;
            _fieldName = fieldName;
            // An empty schema gives a two-part key: table "orders" with field "id" gives
            // "orders.id", and with schema "dbo" it gives "dbo.orders.id". tableName must not be
            // null, because ToLower is called on it below.
            if (schemaName == string.Empty)
            {
                _key = string.Format("{0}.{1}", tableName, fieldName);
            }
            else
            {
                _key = string.Format("{0}.{1}.{2}", schemaName, tableName, fieldName);
            }
            //determine table category fact or dim
            if (tableName.ToLower().EndsWith("_dim") || tableName.ToLower().Contains("_dim_"))
            {
                // Matching is case-insensitive and dim is tested first, so "sales_dim_fact" counts
                // as dim. A name matching neither pattern, such as "orders", leaves the category
                // as an empty string.
                _tableCategory = "dim";
            }
            else if (tableName.ToLower().EndsWith("_fact") || tableName.ToLower().Contains("_fact_"))
            {
                _tableCategory = "fact";
            }
        }
        public string Key
        {
            get
            {
                return _key;
            }
        }
        public string SourceType
        {
            get
            {
                return _sourceType;
            }
        }
        public string TableType
        {
            get
            {
                return _tableType;
            }
        }
        public string TableCategory
        {
            get
            {
                return _tableCategory;
            }
        }
        public string SchemaName
        {
            get
            {
                return _schemaName;
            }
        }
        public string TableName
        {
            get
            {
                return _tableName;
            }
        }
        public string FieldName
        {
            get
            {
                return _fieldName;
            }
        }
    }
}
