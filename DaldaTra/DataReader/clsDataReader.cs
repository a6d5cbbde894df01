/*
 * Gives IDataReader access to rows that come either from a SQL query or from a delimited or
 * fixed-width text file. The caller picks the source with one of the two InitializeReader
 * overloads and then calls ExecuteReader. For a file, ExecuteReader opens it, skips the header
 * rows and settles the field names. For a query, it opens a connection and runs the SQL. Each Read
 * fills _values with the current row, and every indexer and Get method reads from that array.
 * Close releases the provider reader, the file and any connection this reader opened for itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using DaldaTra.Database;
using DaldaTra.SQL;

namespace DaldaTra.DataReader
{
    /// <summary>
    /// A data reader over a database query, or over a delimited or fixed-width text file as an import
    /// statement describes it. Its schema table has one row a loaded field: ColumnName, DataType,
    /// DataTypeName (a type the target table is created with), DataTypeNameOriginal, ColumnSize,
    /// NumericPrecision, NumericScale and Nullability ("null" or "not null").
    /// </summary>
    public class clsDataReader : IDataReader
    {
        /// <summary>
        /// Set only by the query overload of InitializeReader, and read by ExecuteReader to pick or
        /// open a connection.
        /// </summary>
        private string _connectionString;
        private string _query;
        /// <summary>
        /// A non-null value puts the reader in file mode. ExecuteReader tests it first, so the file
        /// wins if both overloads were called.
        /// </summary>
        private clsSQLObject _sqlObject;
        private IDbConnection _connection;
        /// <summary>
        /// Non-null only in query mode. Read, GetSchemaTable, GetFieldType and GetDataTypeName
        /// branch on it.
        /// </summary>
        private IDataReader _dbReader;
        private TextReader _fileReader;
        /// <summary>
        /// Starts empty, so FieldCount is 0 before ExecuteReader. In file mode it stays empty when
        /// there are no field definitions and no header, and the first Read then names the fields.
        /// </summary>
        private string[] _fieldNames = new string[0];
        /// <summary>
        /// The current row. Each Read replaces it with a new array, and all value accessors index
        /// into it.
        /// </summary>
        private object[] _values = new object[0];
        private bool _isClosed;

        /// <summary>
        /// When set and the connection string is Snowflake, ExecuteReader reuses this connection
        /// instead of opening one. Close leaves it open for whoever supplied it.
        /// </summary>
        public OdbcConnection SnowflakeConnection { get; set; }
        /// <summary>
        /// Written only by the file overload, and only when that overload returns false.
        /// </summary>
        public string InitializationFailureMessage { get; private set; } = string.Empty;

        /// <summary>Prepares to read a text file; false, with InitializationFailureMessage, if it can't be read as described.</summary>
        public bool InitializeReader(clsSQLObject sqlObject)
        {
            // Stored before the checks, so even a call that returns false leaves the reader in
            // file mode.
            _sqlObject = sqlObject;
            if (!File.Exists(sqlObject.SourceFileName))
            {
                InitializationFailureMessage = "source file does not exist: " + sqlObject.SourceFileName;
                return false;
            }
            // Fixed-width splitting cuts each line by the definitions' widths. Without definitions
            // there is nothing to cut by, and a width of 0 or less cannot move the cut position
            // forward.
            if (sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed && (sqlObject.SourceFileFieldDefinitions.Count == 0 || sqlObject.SourceFileFieldDefinitions.Exists(f => f.Width <= 0)))
            {
                InitializationFailureMessage = "a fixed-width file needs src_file_fields with a width for each field (name:width, …)";
                return false;
            }
            return true;
        }

        /// <summary>Prepares to run the query on the connection string's database.</summary>
        public void InitializeReader(string connectionString, string query)
        {
            _connectionString = connectionString;
            _query = query;
        }

        public void ExecuteReader()
        {
            if (_sqlObject != null)
            {
                // An empty encoding name falls back to UTF-8. Any other name goes to
                // Encoding.GetEncoding, which throws if it does not know the name.
                Encoding encoding = _sqlObject.SourceFileEncoding.Length > 0 ? Encoding.GetEncoding(_sqlObject.SourceFileEncoding) : Encoding.UTF8;
                _fileReader = new StreamReader(_sqlObject.SourceFileName, encoding);
                List<string> header = null;
                for (int i = 0; i < _sqlObject.SourceFileHeaderRowCount; i++)
                {
                    string line = _fileReader.ReadLine();
                    // The header is split by the same rules as the data (widths or separator and
                    // qualifier), so names line up with values.
                    if (i == 0 && line != null) { header = usrSplitLine(line); }
                }

                // Names come first from explicit field definitions, then from the header, else
                // they stay empty for Read to generate.
                if (_sqlObject.SourceFileFieldDefinitions.Count > 0)
                {
                    _fieldNames = _sqlObject.SourceFileFieldDefinitions.ConvertAll(f => f.Name).ToArray();
                }
                else if (header != null)
                {
                    _fieldNames = header.ToArray();
                }
                else
                {
                    _fieldNames = new string[0];
                }
                // File mode opens no connection, so _dbReader stays null and Read takes the file
                // branch.
                return;
            }

            if (SnowflakeConnection != null && clsDb.DatabaseType(_connectionString) == DatabaseTypeEnum.Snowflake)
            {
                _connection = SnowflakeConnection;
                // The shared connection is opened only if it is not already open, so several
                // readers can use it in turn.
                if (_connection.State != ConnectionState.Open) { _connection.Open(); }
            }
            else
            {
                // A fresh connection for this reader alone; Close closes it.
                _connection = clsDb.GetDbConnection(_connectionString);
                _connection.Open();
            }
            IDbCommand cmd = _connection.CreateCommand();
            cmd.CommandText = _query;
            _dbReader = cmd.ExecuteReader();
            _fieldNames = new string[_dbReader.FieldCount];
            // Names are copied from the provider reader now, so FieldCount and GetName work before
            // the first Read.
            for (int i = 0; i < _fieldNames.Length; i++) { _fieldNames[i] = _dbReader.GetName(i); }
        }

        /// <summary>
        /// In fixed-width mode, cuts the line at the running sum of the widths. For widths 3 and 5,
        /// "abcdefg" gives "abc" and "defg". For the same widths, "ab" gives "ab" and "", because a
        /// start past the end yields an empty string. Characters beyond the total width are
        /// dropped.
        /// </summary>
        private List<string> usrSplitLine(string line)
        {
            List<string> fields = new List<string>();
            if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed)
            {
                int pos = 0;
                foreach (clsSourceFileFieldDefinition field in _sqlObject.SourceFileFieldDefinitions)
                {
                    fields.Add(pos >= line.Length ? string.Empty : line.Substring(pos, Math.Min(field.Width, line.Length - pos)));
                    pos += field.Width;
                }
                return fields;
            }

            // In delimited mode, a qualifier of '\0' turns quoting off. With ',' and '"', the line
            // a,"b,c","say ""hi""" splits into a, b,c and say "hi". A separator inside quotes is
            // kept, a doubled qualifier inside quotes yields one qualifier, and a single qualifier
            // only toggles quoting and is not kept.
            char separator = _sqlObject.SourceFileFieldSeparatorChar;
            char qualifier = _sqlObject.SourceFileTextQualifierChar;
            StringBuilder fieldText = new StringBuilder();
            bool isQuoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (qualifier != '\0' && c == qualifier)
                {
                    if (isQuoted && i + 1 < line.Length && line[i + 1] == qualifier) { fieldText.Append(c); i++; }
                    else { isQuoted = !isQuoted; }
                }
                else if (c == separator && !isQuoted)
                {
                    fields.Add(fieldText.ToString());
                    fieldText.Clear();
                }
                else
                {
                    fieldText.Append(c);
                }
            }
            // The last field is always added, so an empty line gives one empty field and "a,"
            // gives "a" and "".
            fields.Add(fieldText.ToString());
            return fields;
        }

        public bool Read()
        {
            if (_dbReader != null)
            {
                // Each row is copied into a new array, so an array taken from an earlier row is
                // not overwritten.
                if (!_dbReader.Read()) { return false; }
                _values = new object[_dbReader.FieldCount];
                _dbReader.GetValues(_values);
                return true;
            }

            string line;
            // Skips lines that are empty or all whitespace only when SourceFileIsIgnoreEmptyLines
            // is set. Otherwise a blank line becomes a row of empty values. Reaching the end of
            // the file returns false.
            do
            {
                line = _fileReader.ReadLine();
                if (line == null) { return false; }
            }
            while (_sqlObject.SourceFileIsIgnoreEmptyLines && line.Trim().Length == 0);

            List<string> fields = usrSplitLine(line);
            // When no names exist yet, the first data row fixes them. A three-field row gives
            // column1, column2 and column3, and that count then holds for every later row.
            if (_fieldNames.Length == 0)
            {
                _fieldNames = new string[fields.Count];
                for (int i = 0; i < fields.Count; i++) { _fieldNames[i] = "column" + (i + 1); }
            }
            // The row is sized by the field names, not by the split. With three names, the line
            // x,y gives "x", "y" and "", and any surplus fields are dropped.
            _values = new object[_fieldNames.Length];
            for (int i = 0; i < _values.Length; i++)
            {
                string value = i < fields.Count ? fields[i] : string.Empty;
                // Trimming happens before the null-text test. With trimming on and null text NULL,
                // the value " NULL " becomes DBNull.
                if (_sqlObject.SourceFileIsTrimCharValues) { value = value.Trim(); }
                // An empty null text turns the test off. Every other value stays a string.
                _values[i] = (_sqlObject.SourceFileNullText.Length > 0 && value == _sqlObject.SourceFileNullText) ? DBNull.Value : value;
            }
            return true;
        }

        /// <summary>The normalised schema of the fields read (for a text file: the loaded fields, all text).</summary>
        public DataTable GetSchemaTable()
        {
            if (_dbReader != null)
            {
                // Query mode converts the provider's own schema table to the normalised shape.
                return BuildSchemaDataTable(_dbReader.GetSchemaTable());
            }

            DataTable schema = usrNewSchemaTable();
            for (int i = 0; i < _fieldNames.Length; i++)
            {
                // In file mode with definitions, _fieldNames was built from the definitions in the
                // same order, so index i finds the matching definition. Fields marked not to load
                // are left out of the schema.
                if (_sqlObject.SourceFileFieldDefinitions.Count > 0 && !_sqlObject.SourceFileFieldDefinitions[i].IsLoad) { continue; }
                schema.Rows.Add(_fieldNames[i], typeof(string), "text", "text", -1, DBNull.Value, DBNull.Value, "null");
            }
            return schema;
        }

        /// <summary>
        /// The column order here is the order of the values in the Rows.Add calls in GetSchemaTable
        /// and BuildSchemaDataTable. A change here must be made there too.
        /// </summary>
        private static DataTable usrNewSchemaTable()
        {
            DataTable schema = new DataTable("schema");
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(Type));
            schema.Columns.Add("DataTypeName", typeof(string));
            schema.Columns.Add("DataTypeNameOriginal", typeof(string));
            schema.Columns.Add("ColumnSize", typeof(int));
            schema.Columns.Add("NumericPrecision", typeof(int));
            schema.Columns.Add("NumericScale", typeof(int));
            schema.Columns.Add("Nullability", typeof(string));
            return schema;
        }

        /// <summary>A provider's schema table (GetSchemaTable of a data reader) in the normalised form.</summary>
        public DataTable BuildSchemaDataTable(DataTable providerSchema)
        {
            DataTable schema = usrNewSchemaTable();
            foreach (DataRow row in providerSchema.Rows)
            {
                // Falls back to string when the provider has no DataType column or the cell holds
                // no Type.
                Type type = providerSchema.Columns.Contains("DataType") && row["DataType"] is Type ? (Type)row["DataType"] : typeof(string);
                string original = providerSchema.Columns.Contains("DataTypeName") ? row["DataTypeName"].ToString() : type.Name;
                // A column counts as nullable unless the provider states AllowDBNull as the bool
                // false.
                bool isNullable = !providerSchema.Columns.Contains("AllowDBNull") || !(row["AllowDBNull"] is bool) || (bool)row["AllowDBNull"];
                // A missing or null ColumnSize becomes -1, and a missing or null precision or
                // scale becomes DBNull.
                schema.Rows.Add(row["ColumnName"].ToString(), type, usrTypeNameOf(type), original,
                    providerSchema.Columns.Contains("ColumnSize") && !(row["ColumnSize"] is DBNull) ? Convert.ToInt32(row["ColumnSize"]) : -1,
                    providerSchema.Columns.Contains("NumericPrecision") && !(row["NumericPrecision"] is DBNull) ? Convert.ToInt32(row["NumericPrecision"]) : DBNull.Value,
                    providerSchema.Columns.Contains("NumericScale") && !(row["NumericScale"] is DBNull) ? Convert.ToInt32(row["NumericScale"]) : DBNull.Value,
                    isNullable ? "null" : "not null");
            }
            return schema;
        }

        /// <summary>
        /// Maps a .NET type onto five target type names by TypeCode. Booleans and all integer types
        /// give "int". Single, Double and Decimal give "real", so decimal(10,2) data becomes
        /// "real". DateTime gives "datetime", byte[] gives "blob", and anything else (string, Guid)
        /// gives "text".
        /// </summary>
        private static string usrTypeNameOf(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64: return "int";
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal: return "real";
                case TypeCode.DateTime: return "datetime";
                default: return type == typeof(byte[]) ? "blob" : "text";
            }
        }

        #region IDataReader

        /// <summary>
        /// Counted from the names, so a file's width is set by the definitions, the header or the
        /// first data row.
        /// </summary>
        public int FieldCount { get { return _fieldNames.Length; } }
        public object this[int i] { get { return _values[i]; } }
        public object this[string name] { get { return _values[GetOrdinal(name)]; } }
        public int Depth { get { return 0; } }
        public bool IsClosed { get { return _isClosed; } }
        public int RecordsAffected { get { return -1; } }

        /// <summary>
        /// Copies as many values as both arrays hold and returns that count.
        /// </summary>
        public int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, _values.Length);
            Array.Copy(_values, values, n);
            return n;
        }

        public void Close()
        {
            if (_dbReader != null) { _dbReader.Close(); }
            if (_fileReader != null) { _fileReader.Close(); }
            // A connection supplied through SnowflakeConnection belongs to its supplier and is
            // left open.
            if (_connection != null && _connection != SnowflakeConnection) { _connection.Close(); }
            _isClosed = true;
        }

        public void Dispose()
        {
            Close();
        }

        public bool NextResult()
        {
            // There is only ever one result set.
            return false;
        }

        public string GetName(int i)
        {
            return _fieldNames[i];
        }

        public int GetOrdinal(string name)
        {
            // Matches names ignoring case and returns the first match, or -1 when there is none.
            return Array.FindIndex(_fieldNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        public object GetValue(int i)
        {
            return _values[i];
        }

        public bool IsDBNull(int i)
        {
            // In file mode only the null-text match yields DBNull.
            return _values[i] == null || _values[i] is DBNull;
        }

        public Type GetFieldType(int i)
        {
            return _dbReader != null ? _dbReader.GetFieldType(i) : typeof(string);
        }

        public string GetDataTypeName(int i)
        {
            return _dbReader != null ? _dbReader.GetDataTypeName(i) : "text";
        }

        public bool GetBoolean(int i)
        {
            // The typed getters convert with Convert, so file text parses: GetInt32 on "42" gives
            // 42. Convert throws on DBNull, so test IsDBNull first.
            return Convert.ToBoolean(_values[i]);
        }

        public byte GetByte(int i)
        {
            return Convert.ToByte(_values[i]);
        }

        public char GetChar(int i)
        {
            return Convert.ToChar(_values[i]);
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(_values[i]);
        }

        public decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(_values[i]);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(_values[i]);
        }

        public float GetFloat(int i)
        {
            return Convert.ToSingle(_values[i]);
        }

        public Guid GetGuid(int i)
        {
            // A stored Guid is returned as it is; anything else is parsed from its text.
            return _values[i] is Guid ? (Guid)_values[i] : new Guid(_values[i].ToString());
        }

        public short GetInt16(int i)
        {
            return Convert.ToInt16(_values[i]);
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(_values[i]);
        }

        public long GetInt64(int i)
        {
            return Convert.ToInt64(_values[i]);
        }

        public string GetString(int i)
        {
            return Convert.ToString(_values[i]);
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            // A null buffer returns the field's full length. Otherwise up to length bytes are
            // copied from fieldOffset: with 10 bytes, offset 8 and length 5, 2 bytes are copied.
            byte[] data = (byte[])_values[i];
            if (buffer == null) { return data.Length; }
            int n = (int)Math.Min(length, data.Length - fieldOffset);
            Array.Copy(data, fieldOffset, buffer, bufferOffset, n);
            return n;
        }

        public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
        {
            // Works like GetBytes on the value's string form.
            string data = GetString(i);
            if (buffer == null) { return data.Length; }
            int n = (int)Math.Min(length, data.Length - fieldOffset);
            data.CopyTo((int)fieldOffset, buffer, bufferOffset, n);
            return n;
        }

        #endregion
    }
}
