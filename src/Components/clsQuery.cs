/*
 * Runs one parsed import or export statement from start to finish. The constructor sorts the
 * statement's source and target datastores into one pairing and builds prefixed connection
 * strings. Validate checks the fields that pairing needs; Execute does not call it. Execute opens
 * a reader over the source, checks the source schema against the target's, then writes rows to one
 * of five targets: a delimited file, a file of SQL inserts, a Snowflake table (staged file plus
 * COPY), a SQLite table (parameterized inserts in one transaction) or a SQL Server table (bulk
 * copy). Row counters, the bulk-load start time and the last server info message are instance
 * state shared by Execute and its event handlers.
 */
namespace dbView.Components {
	using DaldaTra.Common;
	using DaldaTra.Database;
	using DaldaTra.DataReader;
	using DaldaTra.SQL;
	using System;
	using System.Data;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Holds the state for one statement run. The row counters only ever increase in the code
	/// shown, so each run needs a fresh instance.
	/// </summary>
	public class clsQuery {
		/// <summary>
		/// Read by the Snowflake and SQL Server branches of Execute and by the bulk-copy progress
		/// handler. It is a separate field from _frmQuery, which Execute fills from its argument
		/// and uses in the file and SQLite branches.
		/// </summary>
		public dbView.Components.Result.frmQuery frmQuery;

		#region "constants"

		#region "datetime and DbType property names"
		/// <summary>
		/// Millisecond-precision layout that usrFormatValue applies to "datetime" columns when it
		/// writes insert statements.
		/// </summary>
		const string DEFAULT_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
		/// <summary>
		/// Column names looked up in schema tables. ColumnName, DataType, ColumnSize,
		/// NumericPrecision and NumericScale match the standard ADO.NET GetSchemaTable columns.
		/// DataTypeNameOriginal and Nullability are read from reader-built schema tables in
		/// Execute.
		/// </summary>
		const string SCHEMA_FIELD_COLUMN_NAME = "ColumnName";
		const string SCHEMA_FIELD_DATA_TYPE = "DataType";
		const string SCHEMA_FIELD_DATA_TYPE_NAME = "DataTypeName";
		const string SCHEMA_FIELD_DATA_TYPE_NAME_ORIGINAL = "DataTypeNameOriginal";
		const string SCHEMA_FIELD_COLUMN_SIZE = "ColumnSize";
		const string SCHEMA_FIELD_NUMERIC_PRECISION = "NumericPrecision";
		const string SCHEMA_FIELD_NUMERIC_SCALE = "NumericScale";
		const string SCHEMA_FIELD_NULLABILITY = "Nullability";
		#endregion

		#endregion

		#region "member vars"
		DaldaTra.Common.clsLog _log;

		/// <summary>
		/// Set once by the constructor, which throws if no pairing matches. Every branch decision
		/// in Validate and in Execute's schema checks reads this value.
		/// </summary>
		SourceTargetTypeEnum _sourceTargetType;

		/// <summary>
		/// Count of rows read from the source. It is raised only in the delimited, insert-file and
		/// SQLite branches.
		/// </summary>
		int _resultSourceRowCount;
		/// <summary>
		/// Count of rows written or inserted. For file targets and the Snowflake temp file it
		/// equals rows written; for SQLite it counts insert attempts.
		/// </summary>
		int _resultTargetRowCountInsertApplied;
		/// <summary>
		/// For SQLite this is the sum of ExecuteNonQuery results. Elsewhere it simply mirrors the
		/// applied count, because writing a file gives no server-side count.
		/// </summary>
		int _resultTargetRowCountInsertAffected;
		#endregion

		#region "private properties"
		/// <summary>extended instance frmQuery object reference</summary>
		private dbView.Components.Result.frmQuery _frmQuery;

		clsSQLStatement _statement;
		/// <summary>
		/// Shortcut to statement.SQLObject. For database-to-Snowflake loads, Execute overwrites its
		/// source-file settings so that the COPY options describe the temp file.
		/// </summary>
		clsSQLObject _sqlObject;
		/// <summary>
		/// This class never opens or closes this connection. It only creates commands and adapters
		/// on it, and also hands it to the data reader.
		/// </summary>
		OdbcConnection _snowflakeConnection;

		/// <summary>
		/// Both connection strings carry a type prefix before the first colon, such as "SQLITE:" or
		/// "SQLSERVER:". The bulk copy strips everything up to that colon before using the string.
		/// </summary>
		string _sourceConnectionString = string.Empty;
		string _targetConnectionString = string.Empty;
		/// <summary>
		/// Written only into the companion log of a delimited-file target, and only when it is not
		/// empty.
		/// </summary>
		string _snowflakeContext = string.Empty;
		/// <summary>
		/// Holds the last SQL Server info message raised during target truncation. It is cleared
		/// before each truncate command.
		/// </summary>
		string _infoMessage = string.Empty;

		/// <summary>
		/// Set just before the bulk copy starts. Both the final rows-per-second figure and the
		/// per-batch handler measure from it.
		/// </summary>
		DateTime _bulkLoadStart;
		#endregion


		/// <summary>
		/// The order matters. The parse check runs first, then datastore types and connection
		/// strings are set, then the source/target pairing is derived from the now-final types, and
		/// only then are load-specific connection strings filled in.
		/// </summary>
		public clsQuery(clsSQLStatement statement, string contextualConnectionString, DaldaTra.Common.clsLog log, OdbcConnection snowflakeConnection, string snowflakeContext) {
			this._log = log;
			this._statement = statement;
			this._sqlObject = statement.SQLObject;
			this._snowflakeConnection = snowflakeConnection;
			this._snowflakeContext = snowflakeContext;

			// A statement that failed to parse is rejected before any of its fields are read.
			if (_sqlObject.IsParsingError) {
				throw new Exception("SQL Parsing Error: " + _sqlObject.ParsingErrorMsg);
			}

			#region "set source connection and datastore type"
			// For an export, the contextual connection is the source, and the target type stays as
			// parsed. For every other statement type, the contextual connection is the target, and
			// its database type overrides the parsed target type.
			if (statement.Type == SqlStatementTypeEnum.Export) {
				statement.SQLObject.SourceDatastoreType = DatastoreTypeEnum.Database;
				_sourceConnectionString = contextualConnectionString;
			} else {
				// The target type is chosen by clsDb.DatabaseType from the connection string. Any
				// database other than these three stops the import here.
				switch (clsDb.DatabaseType(contextualConnectionString)) {
					case DatabaseTypeEnum.SQLite:
						statement.SQLObject.TargetDatastoreType = DatastoreTypeEnum.SQLite;
						break;

					case DatabaseTypeEnum.Snowflake:
						statement.SQLObject.TargetDatastoreType = DatastoreTypeEnum.Snowflake;
						break;

					case DatabaseTypeEnum.SQLServer:
						statement.SQLObject.TargetDatastoreType = DatastoreTypeEnum.SQLServer;
						break;

					default:
						throw new Exception("At this point, dbView import functionality is only defined for Snowflake, SQL Server and SQLite databases");
				}
				_targetConnectionString = contextualConnectionString;
			}
			#endregion

			#region "validate target exists action"
			// Only SQLite and Snowflake targets restrict tgt_exists_action. SQLite allows replace
			// or fail; Snowflake also allows append and truncate. SQL Server and file targets are
			// not checked here, and SQL Server relies on TargetTruncate instead.
			if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				switch (_sqlObject.TargetExistsAction) {
					case TargetExistsActionEnum.Replace:
					case TargetExistsActionEnum.Fail:
						break;
					default:
						throw new Exception("SQLite tgt_exists_action must be either 'replace' or 'fail'");
				}
			} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
				switch (_sqlObject.TargetExistsAction) {
					case TargetExistsActionEnum.Replace:
					case TargetExistsActionEnum.Fail:
					case TargetExistsActionEnum.Append:
					case TargetExistsActionEnum.Truncate:
						break;
					default:
						throw new Exception("Snowflake tgt_exists_action must be either 'replace', 'fail', 'append', or 'truncate'");
				}
			}
			#endregion

			#region "set source/target type"

			// Maps each supported (source, target) pair to one enum value. Any other pair throws,
			// for example a fixed-width file into Snowflake or a generic database into SQL Server.
			if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.Database && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextDelimited) {
				this._sourceTargetType = SourceTargetTypeEnum.GenericDb_TextDelimited;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.Database && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextSqlInsert) {
				this._sourceTargetType = SourceTargetTypeEnum.GenericDb_TextSqlInsert;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.Database && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				this._sourceTargetType = SourceTargetTypeEnum.GenericDb_SQLite;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextDelimited && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
				this._sourceTargetType = SourceTargetTypeEnum.TextDelimited_Snowflake;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextDelimited && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
				this._sourceTargetType = SourceTargetTypeEnum.TextDelimited_SQLServer;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextDelimited && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				this._sourceTargetType = SourceTargetTypeEnum.TextDelimited_SQLite;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
				this._sourceTargetType = SourceTargetTypeEnum.TextFixed_SQLServer;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				this._sourceTargetType = SourceTargetTypeEnum.TextFixed_SQLite;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLServer_SQLServer;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLServer_SQLite;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLServer_Snowflake;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLite_SQLServer;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLite_SQLite;
			} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
				this._sourceTargetType = SourceTargetTypeEnum.SQLite_Snowflake;
			} else {
				throw new Exception(string.Format("Unanticipated source ({0}) to target ({1}) combination", _sqlObject.SourceDatastoreType.ToString(),_sqlObject.TargetDatastoreType.ToString()));
			}
			#endregion

			#region "build source connection nvp equivalent"
			// Load statements that read from SQLite or SQL Server get a prefixed source string
			// built from statement parts. For server S and database D the result is
			// "SQLSERVER:Data Source=S;Initial Catalog=D;..." using Windows integrated
			// authentication. File sources get no connection string.
			if (statement.Type == SqlStatementTypeEnum.Load) {
				if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite) {
					_sourceConnectionString = string.Format("SQLITE:Data Source=\"{0}\"", _sqlObject.SourceFileName);
				} else if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer) {
					_sourceConnectionString = string.Format("SQLSERVER:Data Source={0};Initial Catalog={1};Integrated Security=SSPI;Persist Security Info=False", _sqlObject.SourceDatabaseServer, _sqlObject.SourceDatabaseName);
				}
			}
			#endregion

			#region "build target connection nvp equivalent"
			// An export into SQLite reaches its target through the named file, quoted so paths
			// with spaces survive.
			if (statement.Type == SqlStatementTypeEnum.Export && _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				_targetConnectionString = string.Format("SQLITE:Data Source=\"{0}\"", _sqlObject.TargetFile);
			}
			#endregion
		}


		/// <summary>
		/// Throws on the first missing or inconsistent field and returns normally when everything
		/// checks out. It reads only state set by the constructor.
		/// </summary>
		public void Validate() {
			#region "validate basic SourceTargetType"
			// The constructor already throws for unmatched pairs, so this catches only the enum's
			// default value.
			if (this._sourceTargetType == SourceTargetTypeEnum.Unknown) {
				throw new Exception("Invalid Source or Target Type");
			}
			#endregion

			#region "validate fields required for certain source data types"
			// File-based sources need a file name. The existence check is skipped when the source
			// query starts with "test_data", because Execute writes that file itself before
			// reading it.
			if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextDelimited || _sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed || _sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite) {
				if (_sqlObject.SourceFileName.Length == 0) {
					throw new Exception("Source file is not defined");
				} else if (!_sqlObject.SourceQuery.ToLower().StartsWith("test_data")) {
					if (!File.Exists(_sqlObject.SourceFileName)) {
						throw new Exception("Source file does *not* exist");
					}
				}
			}

			// Database-to-Snowflake loads write a tab-delimited temp file into this folder before
			// uploading it, so the folder must already exist.
			if (_sourceTargetType == SourceTargetTypeEnum.SQLServer_Snowflake || _sourceTargetType == SourceTargetTypeEnum.SQLite_Snowflake) {
				if (_sqlObject.SourceTempFileFolder.Length == 0) {
					throw new Exception("Source temporary file folder is not defined.");
				} else if (!Directory.Exists(_sqlObject.SourceTempFileFolder)) {
					throw new Exception("Source temporary file folder (" + _sqlObject.SourceTempFileFolder + ") does not exist.");
				}
			}

			if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer && _sqlObject.SourceDatabaseName.Length == 0) {
				throw new Exception("Source database is not defined");
			}
			#endregion

			#region "validate fields required for certain target data types"
			if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextDelimited || _sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextSqlInsert) {
				if (_sqlObject.TargetFile.Length == 0) {
					throw new Exception("Target text file is not defined");
				}
			} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
				// Only an export needs TargetFile for SQLite. An import into SQLite takes its
				// database from the contextual connection string.
				if (_statement.Type == SqlStatementTypeEnum.Export && _sqlObject.TargetFile.Length == 0) {
					throw new Exception("Target SQLite database file is not defined");
				}
			}

			if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer || _sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
				if (_targetConnectionString.Length == 0) {
					throw new Exception("Target database connection string is not defined");
				}
			}
			#endregion

			#region "validate fields required for certain target action"

			// Every database source reads through a query, so an empty query is rejected for all
			// three database source kinds.
			if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.Database || _sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer || _sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite) {
				if (_sqlObject.SourceQuery.Length == 0) {
					throw new Exception("Source query is not defined");
				}
			}

			// A delimited text file is the only target that does not name a table. The insert-file
			// target uses the table name in each generated statement.
			if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake || _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer || _sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite || _sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextSqlInsert) {
				if (_sqlObject.TargetTable.Length == 0) {
					throw new Exception("Target table is not defined");
				}
			}
			#endregion
		}

		/// <summary>
		/// Steps run in order: log the statement, write any inline test data file, open and execute
		/// the reader, build and compare schemas, then run the target-specific write. On any
		/// exception the reader is closed, close errors are swallowed, and the original exception
		/// is rethrown.
		/// </summary>
		public void Execute(dbView.Components.Result.frmQuery frmQuery) {
			var dataReader = new clsDataReader();

			try {
				_frmQuery = frmQuery;

				#region "log sql and target connection info"
				_log.AppendDoubleDividerLine();
				_log.AppendLine(_statement.SQL);
				_log.AppendDoubleDividerLine();
				_log.AppendLine();
				_log.AppendLine("Source-target type: " + this._sourceTargetType.ToString());

				_log.AppendLine();
				// Passwords are masked and line breaks removed, so each connection string appears
				// on a single log line.
				_log.AppendLine("Source connection string: " + RedactConnectionString(this._sourceConnectionString).Replace(Environment.NewLine, string.Empty));
				_log.AppendLine("Target connection string: " + RedactConnectionString(this._targetConnectionString).Replace(Environment.NewLine, string.Empty));
				#endregion

				#region "create file for @SOURCE_QUERY that is 'test_data'"
				// The text after the "test_data" prefix becomes the file content. Real line breaks
				// are dropped, and the tokens {tab}, {cr} and {lf} become tab, CR and LF. For
				// example, "test_data a{tab}b{cr}{lf}1{tab}2" writes the two lines "a<TAB>b" and
				// "1<TAB>2". The prefix check ignores case.
				if (_sqlObject.SourceQuery.ToLower().StartsWith("test_data")) {
					if (_sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextDelimited || _sqlObject.SourceDatastoreType == DatastoreTypeEnum.TextFixed) {
						_log.AppendLineTS("creating source file");
						using (StreamWriter sw = new StreamWriter(_sqlObject.SourceFileName, false))
						{
							_log.AppendLineTS("source file opened");

							_log.AppendLineTS("writing test data to source file");
							sw.Write(_sqlObject.SourceQuery.Substring("test_data".Length)
									.TrimStart()
									.Replace("\r", string.Empty)
									.Replace("\n", string.Empty)
									.Replace("{tab}", "\t")
									.Replace("{cr}", "\r")
									.Replace("{lf}", "\n"));
							sw.Flush();
							sw.Close();

							_log.AppendLineTS("source file closed");
						}
					}
				}
				#endregion
        
				#region "read source data"
				// The Snowflake connection is handed over before initialization, whichever
				// initialization path is taken next.
				dataReader.SnowflakeConnection = _snowflakeConnection;

				// File sources initialize from the whole SQL object and report failure by
				// returning false, which becomes an exception here. Database sources use the
				// overload that takes the connection string and query.
				switch (_sqlObject.SourceDatastoreType) {
					case DatastoreTypeEnum.TextDelimited:
					case DatastoreTypeEnum.TextFixed:
						if (!dataReader.InitializeReader(_sqlObject)) { throw new Exception("dataReader.InitializeAsFileReader -- " + dataReader.InitializationFailureMessage); }
						break;
					case DatastoreTypeEnum.Database:
					case DatastoreTypeEnum.SQLServer:
					case DatastoreTypeEnum.SQLite:
						dataReader.InitializeReader(_sourceConnectionString, _sqlObject.SourceQuery);
						break;
					default:
						throw new Exception("Initialize Data Reader -- Unanticipated Source Type: " + _sqlObject.SourceDatastoreType.ToString());
				}
				_log.AppendLineTS("Datareader InitializeReader successful");

				dataReader.ExecuteReader();
				_log.AppendLineTS("Datareader ExecuteReader successful");
				_log.AppendLine();

				#region "build schema tables"
				_log.AppendLineTS("Building source/target schema tables");
				// targetTable starts as the same object as the source schema. Only SQL Server
				// targets, and Snowflake targets in append or truncate mode, replace it with the
				// existing table's schema. All other targets compare and create against the source
				// columns.
				DataTable sourceTable = dataReader.GetSchemaTable();
				DataTable targetTable = sourceTable;

				if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
					using (IDbConnection cn = clsDb.GetDbConnection(_targetConnectionString))
					{
						cn.Open();

						using (IDbCommand cmd = cn.CreateCommand())
						{
							// A schema-only read of the target table returns its columns without
							// rows. BuildSchemaDataTable then reshapes the result to the same
							// layout as the source schema table.
							cmd.CommandText = "select * from " + _sqlObject.TargetTable;
							targetTable = cmd.ExecuteReader(CommandBehavior.SchemaOnly).GetSchemaTable();
						}
					}
					targetTable = dataReader.BuildSchemaDataTable(targetTable);
				} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
					if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Append || _sqlObject.TargetExistsAction == TargetExistsActionEnum.Truncate) {
						using (IDbCommand cmd = _snowflakeConnection.CreateCommand())
						{
							cmd.CommandText = "select * from " + _sqlObject.TargetTable;
							targetTable = cmd.ExecuteReader(CommandBehavior.SchemaOnly).GetSchemaTable();
						}
						targetTable = dataReader.BuildSchemaDataTable(targetTable);
					}
				}
				_log.AppendLineTS("Source/target schema tables completed");
				#endregion

				#region "validate schema table"
				// Columns are matched by position, not by name lookup. With source (id, name) and
				// target (id, nm, extra), row 2 is marked "*" and row 3 prints "missing src
				// field", so the load stops. Only names are compared; data types are just logged.
				if (this._sourceTargetType == SourceTargetTypeEnum.TextDelimited_SQLServer) {
					// Looping to the larger column count makes surplus columns on either side show
					// up as missing-field rows.
					int loopCount = Math.Max(sourceTable.Rows.Count, targetTable.Rows.Count);
					int srcFieldWidth = 0;
					int srcDataTypeWidth = 0;
					int tgtFieldWidth = 0;

					// Longest source name and type, and longest target name, set the padding so
					// the "-->" arrows line up in the log.
					for (int i = 0; i < sourceTable.Rows.Count; i++) {
						srcFieldWidth = Math.Max(srcFieldWidth, sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
						srcDataTypeWidth = Math.Max(srcDataTypeWidth, sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString().Length);
					}

					for (int j = 0; j < targetTable.Rows.Count; j++) {
						tgtFieldWidth = Math.Max(tgtFieldWidth, targetTable.Rows[j][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
					}

					_log.AppendLine();
					_log.AppendDoubleDividerLine();
					_log.AppendLine("Source-to-target field reconciliation");
					_log.AppendDoubleDividerLine();

					bool invalidSchema = false;
					
					for (int i = 0; i < loopCount; i++) {
						if (i < sourceTable.Rows.Count && i < targetTable.Rows.Count) {
							string marker = " ";
							string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							if (sCsi != tCsi) { marker = "*"; invalidSchema = true; }
							_log.AppendLine(string.Format("{0} {1} {2} --> {3} {4}",
															marker,
															sCsi.PadRight(srcFieldWidth, ' '),
															sCsiDataType.PadRight(srcDataTypeWidth, ' '),
															tCsi.PadRight(tgtFieldWidth, ' '),
															tCsiDataType));
						} else if (i < sourceTable.Rows.Count) {
							invalidSchema = true;
							string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							_log.AppendLine(string.Format("* {0} {1} --> {2}", sCsi.PadRight(srcFieldWidth, ' '), sCsiDataType.PadRight(srcDataTypeWidth, ' '), "*** missing tgt field ***"));
						} else {
							invalidSchema = true;
							string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							// The placeholder is padded to source name width plus type width plus
							// one separating space, so the arrow stays in the same column as on
							// matched rows.
							_log.AppendLine(string.Format("* {0} --> {1} {2}", "*** missing src field ***".PadRight(srcFieldWidth + srcDataTypeWidth + 1), tCsi.PadRight(tgtFieldWidth, ' '), tCsiDataType));
						}
					}

					if (invalidSchema) {
						throw new Exception("source/target field counts and names must be identical.");
					}
					_log.AppendDoubleDividerLine();
				} else if (this._sourceTargetType == SourceTargetTypeEnum.SQLServer_SQLServer || this._sourceTargetType == SourceTargetTypeEnum.SQLite_SQLServer) {
					int loopCount = Math.Max(sourceTable.Rows.Count, targetTable.Rows.Count);
					int srcFieldWidth = 0;
					int srcDataTypeWidth = 0;
					int tgtFieldWidth = 0;
          
					for (int i = 0; i < sourceTable.Rows.Count; i++) {
						srcFieldWidth = Math.Max(srcFieldWidth, sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
						srcDataTypeWidth = Math.Max(srcDataTypeWidth, sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString().Length);
					}
          
					for (int j = 0; j < targetTable.Rows.Count; j++) {
						tgtFieldWidth = Math.Max(tgtFieldWidth, targetTable.Rows[j][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
					}

					_log.AppendLine();
					_log.AppendDoubleDividerLine();
					_log.AppendLine("Source-to-target field reconciliation");
					_log.AppendDoubleDividerLine();

					bool invalidSchema = false;
          
					for (int i = 0; i < loopCount; i++) {
						if (i < sourceTable.Rows.Count && i < targetTable.Rows.Count) {
              
							string marker = " ";
							string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
              
							if (sCsi != tCsi) { marker = "*"; invalidSchema = true; }
							_log.AppendLine(string.Format("{0} {1} {2} --> {3} {4}"
														, marker
														, sCsi.PadRight(srcFieldWidth, ' ')
														, sCsiDataType.PadRight(srcDataTypeWidth, ' ')
														, tCsi.PadRight(tgtFieldWidth, ' ')
														, tCsiDataType));
             
						} else if (i < sourceTable.Rows.Count) {
							invalidSchema = true;
              
							string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
              
							_log.AppendLine(string.Format("* {0} {1} --> {2}", sCsi.PadRight(srcFieldWidth, ' '), sCsiDataType.PadRight(srcDataTypeWidth, ' '), "*** missing tgt field ***"));
						} else {
							invalidSchema = true;
              
							string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
							string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
							_log.AppendLine(string.Format("* {0} --> {1} {2}", "*** missing src field ***".PadRight(srcFieldWidth + srcDataTypeWidth + 1), tCsi.PadRight(tgtFieldWidth, ' '), tCsiDataType));
						}
					}
          
					if (invalidSchema) {
						if (this._sourceTargetType == SourceTargetTypeEnum.SQLServer_SQLServer) {
							throw new Exception("sqlserver -> sqlserver: source/target field counts, names and datatypes must be identical");
						} else {
							throw new Exception("sqlite -> sqlserver: source/target field counts and names must be identical");
						}
					}
					_log.AppendDoubleDividerLine();
				} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
					if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Append || _sqlObject.TargetExistsAction == TargetExistsActionEnum.Truncate) {
						int loopCount = Math.Max(sourceTable.Rows.Count, targetTable.Rows.Count);
						int srcFieldWidth = 0;
						int srcDataTypeWidth = 0;
						int tgtFieldWidth = 0;
              
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							srcFieldWidth = Math.Max(srcFieldWidth, sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
							srcDataTypeWidth = Math.Max(srcDataTypeWidth, sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString().Length);
						}
              
						for (int j = 0; j < targetTable.Rows.Count; j++) {
							tgtFieldWidth = Math.Max(tgtFieldWidth, targetTable.Rows[j][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
						}
              
						_log.AppendLine();
						_log.AppendDoubleDividerLine();
						_log.AppendLine("Source-to-target field reconciliation");
						_log.AppendDoubleDividerLine();
              
						bool invalidSchema = false;
              
						for (int i = 0; i < loopCount; i++) {
							if (i < sourceTable.Rows.Count && i < targetTable.Rows.Count) {
                
								string marker = " ";
								string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
								string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
								string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
								string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
                
                
								// Names are compared only when strict field names are on. The
								// source name is first passed through CleanseIdentifier and both
								// sides are compared in upper case, so "id" matches "ID".
								if (_sqlObject.TargetIsStrictFieldNames && clsAppUtility.CleanseIdentifier(sCsi).ToUpper() != tCsi.ToUpper()) {
									marker = "*"; invalidSchema = true;
								}
								_log.AppendLine(string.Format("{0} {1} {2} --> {3} {4}"
															, marker
															, sCsi.PadRight(srcFieldWidth, ' ')
															, sCsiDataType.PadRight(srcDataTypeWidth, ' ')
															, tCsi.PadRight(tgtFieldWidth, ' ')
															, tCsiDataType));
               
							} else if (i < sourceTable.Rows.Count) {
								invalidSchema = true;
                
								string sCsi = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
								string sCsiDataType = sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
                
								_log.AppendLine(string.Format("* {0} {1} --> {2}", sCsi.PadRight(srcFieldWidth, ' '), sCsiDataType.PadRight(srcDataTypeWidth, ' '), "*** missing tgt field ***"));
							} else {
								invalidSchema = true;
                
								string tCsi = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
								string tCsiDataType = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
								_log.AppendLine(string.Format("* {0} --> {1} {2}", "*** missing src field ***".PadRight(srcFieldWidth + srcDataTypeWidth + 1), tCsi.PadRight(tgtFieldWidth, ' '), tCsiDataType));
							}
						}
              
						if (invalidSchema) {
							if (this._sourceTargetType == SourceTargetTypeEnum.SQLServer_SQLServer) {
								throw new Exception("sqlserver -> sqlserver: source/target field counts, names and datatypes must be identical");
							} else {
								throw new Exception("sqlite -> sqlserver: source/target field counts and names must be identical");
							}
						}
						_log.AppendDoubleDividerLine();
					}
				}
				_log.AppendLineTS("Source/target schema tables validated");
				#endregion

				#region "read source data and write target file"
				// Delimited target: a header line of source column names, one line per row, then a
				// companion log file next to the output.
				if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextDelimited) {
					object[] vals = new object[sourceTable.Rows.Count];

					_log.AppendLineTS("opening target file");
					using (StreamWriter sw = new StreamWriter(_sqlObject.TargetFile, false))
					{
						_log.AppendLineTS("target file opened");

						string fieldQualifier = string.Empty;
						// A NUL qualifier character means no qualifier, which leaves
						// fieldQualifier empty. fieldQualifier2 is the doubled form used to escape
						// qualifiers inside a value.
						if (_sqlObject.TargetFileTextQualifierChar != Convert.ToChar(0)) {
							fieldQualifier = _sqlObject.TargetFileTextQualifierChar.ToString();
						}
						string fieldQualifier2 = fieldQualifier + fieldQualifier;
            
						#region "write source field names"
						_log.AppendLineTS("writing target file header line");
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							if (i > 0) {
								sw.Write(_sqlObject.TargetFileFieldSeparatorChar);
							}
              
							string val = sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
              
							// A name is written bare unless it contains the separator or the
							// qualifier. Otherwise, qualifiers inside it are doubled and it is
							// wrapped. With separator ',' and qualifier '"', a"b,c becomes
							// "a""b,c". With no qualifier, the wrap adds nothing.
							if (val.IndexOf(_sqlObject.TargetFileFieldSeparatorChar) < 0 && val.IndexOf(_sqlObject.TargetFileTextQualifierChar) < 0) {
								sw.Write(val);
							} else {
								if (val.IndexOf(_sqlObject.TargetFileTextQualifierChar) >= 0) {
									val = val.Replace(fieldQualifier, fieldQualifier2);
								}
								sw.Write(fieldQualifier);
								sw.Write(val);
								sw.Write(fieldQualifier);
							}
						}
						sw.WriteLine();
						_log.AppendLineTS("target file header line written");
						#endregion
						_log.AppendLineTS("beginning source read");
						// Each row bumps the source counter and the form's loaded-row count before
						// its values are written.
						while (dataReader.Read()) {
							_resultSourceRowCount++;
							_frmQuery.ResultRowsLoaded++;

							dataReader.GetValues(vals);

							for (int i = 0; i < vals.Length; i++) {
								if (i > 0) {
									sw.Write(_sqlObject.TargetFileFieldSeparatorChar);
								}
				
								// DBNull writes nothing between separators, so a null becomes an
								// empty field. DateTime values use TargetDateTimeFormat; other
								// values use ToString, which follows the current culture.
								if (vals[i] != DBNull.Value) {
									string field;
									if (vals[i].GetType().Name == "DateTime") {
										field = ((DateTime)vals[i]).ToString(_sqlObject.TargetDateTimeFormat);
									} else {
										field = vals[i].ToString();
									}
                
									if (field.IndexOf(_sqlObject.TargetFileFieldSeparatorChar) < 0 && field.IndexOf(_sqlObject.TargetFileTextQualifierChar) < 0) {
										sw.Write(field);
									} else {
										if (field.IndexOf(_sqlObject.TargetFileTextQualifierChar) >= 0) {
											field = field.Replace(fieldQualifier, fieldQualifier2);
										}
										sw.Write(fieldQualifier);
										sw.Write(field);
										sw.Write(fieldQualifier);
									}
								}
							}
              
							sw.WriteLine();
              
							_resultTargetRowCountInsertApplied++;
							_resultTargetRowCountInsertAffected = _resultTargetRowCountInsertApplied;
						}
						_log.AppendLineTS("source read completed");
          
						sw.Flush();
						sw.Close();

						_log.AppendLine("source rows read    : " + _resultSourceRowCount.ToString("#,##0"));
						_log.AppendLine("target rows applied : " + _resultTargetRowCountInsertApplied.ToString("#,##0"));
						_log.AppendLine("target rows affected: " + _resultTargetRowCountInsertAffected.ToString("#,##0"));
                
						_log.AppendLineTS("target load completed");
					}

					#region "write log file: <target-file-name>_<target-file-extension>.log"
					_log.AppendLine();
					_log.AppendLineTS("writing log file");

					// The log name is the target path with its extension folded into the name. For
					// example, out\data.csv becomes out\data_csv.log, and a target with no
					// extension gives data_.log.
					FileInfo fi = new FileInfo(_sqlObject.TargetFile);
					string logName = fi.FullName.Substring(0,fi.FullName.Length - fi.Extension.Length) + "_" + fi.Extension.TrimStart(new char[]{'.'}) + ".log";

					fi = new FileInfo(logName);
					// Attributes of an existing log file, such as read-only, are reset so the
					// overwrite that follows can open it.
					if (fi.Exists) {
						fi.Attributes = FileAttributes.Normal;
					}

					using (StreamWriter sw = new StreamWriter(logName, false)) {
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- date               : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
						sw.WriteLine("-- source rows read   : " + _resultSourceRowCount.ToString("#,##0"));
						sw.WriteLine("-- target rows written: " + _resultTargetRowCountInsertAffected.ToString("#,##0"));
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();

						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source connection");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();
						sw.WriteLine(RedactConnectionString(_sourceConnectionString));
            
						// The Snowflake context block appears only in this delimited-target log.
						if (this._snowflakeContext != string.Empty) {
							sw.WriteLine();
							sw.WriteLine(new string('.', 40));
							sw.WriteLine(this._snowflakeContext);
							sw.WriteLine(new string('.', 40));
						}

						sw.WriteLine();
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source command");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();
            
						sw.WriteLine(_statement.SQL);
            
						sw.WriteLine();
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source table prototype DDL");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();

						// A starter CREATE TABLE built from the source schema, with bracketed
						// names padded to the longest name plus 5. With columns "id" and "name",
						// the width is 9, so "[id]" is padded to 9 characters. Lines after the
						// first begin with a comma.
						sw.WriteLine("create table <TABLE_NAME> (");
						int declWidth = 0;
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							declWidth = Math.Max(declWidth, sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
						}
						declWidth = declWidth + 5;
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							sw.WriteLine(string.Format("  {0} {1} {2}"
												, (i == 0 ? ' ' : ',')
												, ("[" + sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString() + "]").PadRight(declWidth)
												, sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME]));
						}
						sw.WriteLine(")");
						sw.WriteLine();

						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- end of file");
						sw.WriteLine(new string('-', 60));
					}

					_log.AppendLineTS("log file written");
					#endregion
				} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.TextSqlInsert) {
					// Insert-file target: one INSERT statement per source row, then a companion
					// log with the same layout as the delimited target's, minus the Snowflake
					// context block.
					object[] vals = new object[sourceTable.Rows.Count];

					_log.AppendLineTS("opening target file");
					using (StreamWriter sw = new StreamWriter(_sqlObject.TargetFile, false))
					{
						_log.AppendLineTS("target file opened");

						string cmdPrefix = "insert into " + _sqlObject.TargetTable;
						#region "infer insert-field-name list from source table"        
						// When enabled, the statement lists the source column names in brackets,
						// comma-separated, after the table name.
						if (_sqlObject.TargetFileIsIncludeFieldNames) {
							cmdPrefix = cmdPrefix + " (";
							for (int i = 0; i < sourceTable.Rows.Count; i++) {
								cmdPrefix = cmdPrefix + "[" + sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString() + "]";
								if (i < sourceTable.Rows.Count - 1) {
									cmdPrefix = cmdPrefix + ",";
								}
							}
							cmdPrefix = cmdPrefix + ")";
						}
						cmdPrefix = cmdPrefix + " values (";
						#endregion

						#region "write source records"
						_log.AppendLineTS("beginning source read");
						var cmd = new StringBuilder();
						while (dataReader.Read()) {
							cmd.Clear();
							cmd.Append(cmdPrefix);

							_resultSourceRowCount++;
							_frmQuery.ResultRowsLoaded++;
              
							dataReader.GetValues(vals);
              
							for (int i = 0; i < vals.Length; i++) {
								// Each value is formatted by its original source type name, with a
								// single quote as the text qualifier. For example, a row (1, it's)
								// produces "insert into T ([a],[b]) values (1,'it''s');".
								cmd.Append(usrFormatValue(vals[i], sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME_ORIGINAL].ToString(), "'"));
								if (i < vals.Length - 1) {
									cmd.Append(",");
								}
							}
							cmd.Append(");");
							sw.WriteLine(cmd.ToString());

							_resultTargetRowCountInsertApplied++;
							_resultTargetRowCountInsertAffected = _resultTargetRowCountInsertApplied;
						}
						_log.AppendLineTS("source read completed");
						#endregion

						sw.Flush();
						sw.Close();

						_log.AppendLine("source rows read    : " + _resultSourceRowCount.ToString("#,##0"));
						_log.AppendLine("target rows applied : " + _resultTargetRowCountInsertApplied.ToString("#,##0"));
						_log.AppendLine("target rows affected: " + _resultTargetRowCountInsertAffected.ToString("#,##0"));
						_log.AppendLineTS("target load completed");
                
					}

					#region "write log file: <target-file-name>_<target-file-extension>.log"
					_log.AppendLine();
					_log.AppendLineTS("writing log file");
					// Same log naming and layout rule as the delimited target.
					FileInfo fi = new FileInfo(_sqlObject.TargetFile);
					string logName = fi.FullName.Substring(0,fi.FullName.Length - fi.Extension.Length) + "_" + fi.Extension.TrimStart(new char[]{'.'}) + ".log";
          
					fi = new FileInfo(logName);
					if (fi.Exists) {
						fi.Attributes = FileAttributes.Normal;
					}
          
					using (StreamWriter sw = new StreamWriter(logName, false)) {
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- date               : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
						sw.WriteLine("-- source rows read   : " + _resultSourceRowCount.ToString("#,##0"));
						sw.WriteLine("-- target rows written: " + _resultTargetRowCountInsertAffected.ToString("#,##0"));
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();
            
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source connection");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();
						sw.WriteLine(RedactConnectionString(_sourceConnectionString));
						sw.WriteLine();
            
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source command");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();
            
						sw.WriteLine(_statement.SQL);
            
						sw.WriteLine();
						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- source table prototype DDL");
						sw.WriteLine(new string('-', 60));
						sw.WriteLine();

						sw.WriteLine("create table <TABLE_NAME> (");
						int declWidth = 0;
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							declWidth = Math.Max(declWidth, sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString().Length);
						}
						declWidth = declWidth + 5;
						for (int i = 0; i < sourceTable.Rows.Count; i++) {
							sw.WriteLine(string.Format("  {0} {1} {2}"
												, (i == 0 ? ' ' : ',')
												, ("[" + sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString() + "]").PadRight(declWidth)
												, sourceTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME]));
						}
						sw.WriteLine(")");
						sw.WriteLine();

						sw.WriteLine(new string('-', 60));
						sw.WriteLine("-- end of file");
						sw.WriteLine(new string('-', 60));
					}
					_log.AppendLineTS("log file written");
					#endregion
				} else if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.Snowflake) {
					// Snowflake target: optionally build a CREATE statement, write a temp file for
					// database sources, prepare the table, PUT the file into the table stage, COPY
					// it in, then delete the temp file.
					IDbConnection cn = _snowflakeConnection;
					
					StringBuilder sql = new StringBuilder();
					// Counts each cleansed column name, so duplicates get numeric suffixes. Two
					// columns that both cleanse to NAME become NAME and NAME_2, and a third
					// becomes NAME_3.
					System.Collections.Generic.Dictionary<string, int> fldNames = new System.Collections.Generic.Dictionary<string, int>() ;
					StringBuilder cmdCreate = new StringBuilder();
          
					#region "create staging table, if necessary"
					// The CREATE statement is built only for fail and replace, from the schema in
					// targetTable, which is the source schema in these modes. It is executed
					// later, once a command exists.
					if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Fail
						|| _sqlObject.TargetExistsAction == TargetExistsActionEnum.Replace) {
						this.frmQuery.usrSetUpdateStatusMessage("initializing");

						cmdCreate.AppendLine("CREATE TABLE " + _sqlObject.TargetTable + " (");
						for (int i = 0; i < targetTable.Rows.Count; i++) {
							string tgtFld = targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
              
							string tgtTyp1 = string.Empty;
							// SQL Server-style type names are translated where Snowflake needs a
							// different name. Binary-like and datetimeoffset columns stop the
							// load. Every other name, including unlisted ones, passes through
							// unchanged, and every column is declared nullable.
							switch (targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString().ToLower()) {
								case "bit":
									tgtTyp1 = "boolean";
									break;
								case "money":
									tgtTyp1 = "number(19,4)";
									break;
								case "smallmoney":
									tgtTyp1 = "number(10,4)";
									break;
								case "smalldatetime":
									tgtTyp1 = "datetime";
									break;
								case "datetime2":
									tgtTyp1 = "datetime";
									break;
								case "datetimeoffset":
									throw new Exception(tgtFld + ": datetimeoffset datatype not supported");
								case "binary":
									throw new Exception(tgtFld + ": binary datatype not supported");
								case "varbinary":
									throw new Exception(tgtFld + ": varbinary datatype not supported");
								case "image":
									throw new Exception(tgtFld + ": image datatype not supported");
								case "float":
								case "real":
								case "date":
								case "datetime":
								case "time":
								case "decimal":
								case "numeric":
								case "tinyint":
								case "smallint":
								case "int":
								case "bigint":
								case "char":
								case "text":
								case "varchar":
								case "nchar":
								case "ntext":
								case "nvarchar":
								default:
									tgtTyp1 = targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString();
									break;
							}
              
							tgtFld = clsAppUtility.CleanseIdentifier(tgtFld);
              
              
							if (fldNames.ContainsKey(tgtFld)) {
								tgtFld = tgtFld + "_" + (++fldNames[tgtFld]).ToString();
							} else {
								fldNames.Add(tgtFld, 1);
							}
              
							cmdCreate.AppendLine(string.Format("  {0}{1} {2} {3}"
															, (i == 0 ? " " : ",")
															, tgtFld
															, tgtTyp1
															, "null"));
						}
						cmdCreate.AppendLine(");");
					}
					#endregion
          
					#region "create temp file from source"
					this.frmQuery.usrSetUpdateStatusMessage("creating temp file");

					// Only database sources get a temp file. A delimited source file is uploaded
					// as is, with its own separator, qualifier and header settings. The
					// overwritten source-file settings make the COPY options match the temp file:
					// one header row, tab separator, no qualifier, trimming on.
					if (this._sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer || this._sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite) {
						// The temp file name is the temp folder plus the target table with dots
						// turned into underscores, plus a yyyyMMdd_HHmmss stamp, so "dbo.orders"
						// becomes dbo_orders_<stamp>.txt.
						this._sqlObject.SourceFileName = string.Format(@"{0}\{1}_{2}.txt", _sqlObject.SourceTempFileFolder, _sqlObject.TargetTable.Replace('.', '_'), DateTime.Now.ToString("yyyyMMdd_HHmmss"));
						this._sqlObject.SourceFileHeaderRowCount = 1;
						this._sqlObject.SourceFileFieldSeparatorChar = Convert.ToChar(9);
						this._sqlObject.SourceFileTextQualifierChar = Convert.ToChar(0);
						this._sqlObject.SourceFileIsTrimCharValues = true;
						object[] vals = new object[sourceTable.Rows.Count];

						_log.AppendLine();
						_log.AppendDoubleDividerLine();
						_log.AppendLineTS("create temp data file: " + this._sqlObject.SourceFileName);
						using (StreamWriter sw = new StreamWriter(this._sqlObject.SourceFileName, false))
						{
							for (int i = 0; i < sourceTable.Rows.Count; i++) {
								if (i > 0) {
									sw.Write('\t');
								}
              
								sw.Write(sourceTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString());
							}
							sw.WriteLine();

							int recordCounter = 0;
							while (dataReader.Read()) {
								recordCounter++;

								dataReader.GetValues(vals);

								for (int i = 0; i < vals.Length; i++) {
									if (i > 0) {
										sw.Write('\t');
									}

									// Values are written unquoted, separated by tabs. A null
									// becomes an empty field, and DateTime values use
									// TargetDateTimeFormat.
									if (vals[i] != DBNull.Value) {
										string field;
										if (vals[i].GetType().Name == "DateTime") {
											field = ((DateTime)vals[i]).ToString(_sqlObject.TargetDateTimeFormat);
										} else {
											field = vals[i].ToString();
										}
										
										sw.Write(field);

									}
								}

								sw.WriteLine();

								// In this branch the applied and affected counters count temp-file
								// rows. Nothing here raises the source-read counter.
								_resultTargetRowCountInsertApplied++;
								_resultTargetRowCountInsertAffected = _resultTargetRowCountInsertApplied;
							}
							_log.AppendLineTS(recordCounter.ToString("#,##0") + " rows written to temp data file");
							_log.AppendLine();

							sw.Flush();
							sw.Close();
						}
					}
					#endregion
          
					using (var cmd = cn.CreateCommand())
					{
						// A timeout of 0 means no limit in ADO.NET, so long uploads and copies are
						// not cut off.
						cmd.CommandTimeout = 0;

						#region "create destination table, if necessary"
						this.frmQuery.usrSetUpdateStatusMessage("initializing table");

						// Refers to the temp file for database sources, or to the user's own file
						// for delimited sources.
						FileInfo fi = new FileInfo(this._sqlObject.SourceFileName);
						// The target table must be written as schema.table. The part before the
						// first dot is the schema and the rest is the table, so "SALES.ORDERS"
						// gives SALES and ORDERS. A name with no dot makes Substring throw.
						string stageSchema = this._sqlObject.TargetTable.Substring(0, this._sqlObject.TargetTable.IndexOf('.'));
						string stageTable = this._sqlObject.TargetTable.Substring(this._sqlObject.TargetTable.IndexOf('.') + 1);

						// Replace drops and then creates the table; fail only creates it; truncate
						// empties the existing table; append changes nothing before loading.
						if (this._sqlObject.TargetExistsAction == TargetExistsActionEnum.Replace) {
							cmd.CommandText = "DROP TABLE IF EXISTS " + this._sqlObject.TargetTable + ";";

							_log.AppendDoubleDividerLine();
							_log.AppendLineTS("drop target table");
							_log.AppendLine();
							_log.AppendLine(cmd.CommandText);
							cmd.ExecuteNonQuery();
							_log.AppendLine();
							_log.AppendLineTS("command completed successfully");
							_log.AppendLine();
						}

						if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Replace || _sqlObject.TargetExistsAction == TargetExistsActionEnum.Fail) {
							cmd.CommandText = cmdCreate.ToString();

							_log.AppendDoubleDividerLine();
							_log.AppendLineTS("create target table");
							_log.AppendLine();
							_log.AppendLine(cmd.CommandText);
							cmd.ExecuteNonQuery();
							_log.AppendLine();
							_log.AppendLineTS("command completed successfully");
							_log.AppendLine();
						}

						if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Truncate) {
							cmd.CommandText = "TRUNCATE TABLE " + _sqlObject.TargetTable + ";";

							_log.AppendDoubleDividerLine();
							_log.AppendLineTS("truncate target table");
							_log.AppendLine();
							_log.AppendLine(cmd.CommandText);
							cmd.ExecuteNonQuery();
							_log.AppendLine();
							_log.AppendLineTS("command completed successfully");
							_log.AppendLine();
						}
						#endregion
            
						#region "upload staging file to target's staging area"
						this.frmQuery.usrSetUpdateStatusMessage("uploading file");

						// Setting the schema makes "@%table" in the PUT and COPY statements refer
						// to the stage of the table in that schema.
						cmd.CommandText = "USE SCHEMA " + stageSchema + ";";

						_log.AppendDoubleDividerLine();
						_log.AppendLineTS("set schema context");
						_log.AppendLine();
						_log.AppendLine(cmd.CommandText);
						
						cmd.ExecuteNonQuery();
						_log.AppendLine();
						_log.AppendLineTS("command completed successfully");
						_log.AppendLine();

						// PUT uploads the local file to the table's internal stage. Backslashes in
						// the path are doubled for the quoted literal, and OVERWRITE replaces any
						// staged file with the same name.
						sql.AppendLine(string.Format("PUT 'file://{0}' @%{1} OVERWRITE=TRUE;", fi.FullName.Replace("\\", "\\\\"), stageTable));


						_log.AppendDoubleDividerLine();
						_log.AppendLineTS("upload file to internal table stage");
						_log.AppendLine();
						_log.AppendLine(sql.ToString());
						_log.AppendLine();

						// Run through a data adapter so that the first result table the command
						// returns can be written to the log.
						using (OdbcDataAdapter da = new OdbcDataAdapter(sql.ToString(), (OdbcConnection)cn))
						{
							da.SelectCommand.CommandTimeout = 0;
							DataSet ds = new DataSet();
							da.Fill(ds);

							_log.AppendLine();
							_log.AppendLineTS("command completed successfully");
							_log.AppendLine();

							_log.AppendLine(clsAppUtility.DataTableToString(ds.Tables[0], true));
						}
						#endregion

						#region "load target table from staging area"
						this.frmQuery.usrSetUpdateStatusMessage("loading table");

						sql = new StringBuilder();
						// Snowflake PUT gzip-compresses by default, which is why the COPY names
						// the file with ".gz". ABORT_STATEMENT stops the whole copy on the first
						// bad row, and PURGE removes the staged file after a successful load.
						sql.AppendLine(string.Format("COPY INTO {0}", this._sqlObject.TargetTable));
						sql.AppendLine(string.Format("FROM '@%{0}/{1}.gz'", stageTable, fi.Name));
						sql.AppendLine("ON_ERROR = 'ABORT_STATEMENT'");
						sql.AppendLine("PURGE = TRUE");
						sql.AppendLine("FILE_FORMAT = (");
						sql.AppendLine("  TYPE = 'CSV'");
						// A tab separator is written as the escape sequence '\t'. Any other
						// separator character is placed inside the quotes as is.
						if (this._sqlObject.SourceFileFieldSeparatorChar == Convert.ToChar(9)) {
							sql.AppendLine(@"  FIELD_DELIMITER = '\t'");
						} else {
							sql.AppendLine(string.Format("  FIELD_DELIMITER = '{0}'", this._sqlObject.SourceFileFieldSeparatorChar));
						}
						if (this._sqlObject.SourceFileTextQualifierChar != Convert.ToChar(0)) {
							sql.AppendLine(string.Format("  FIELD_OPTIONALLY_ENCLOSED_BY = '{0}'", this._sqlObject.SourceFileTextQualifierChar));
						}
						sql.AppendLine(string.Format("  SKIP_HEADER = {0}", this._sqlObject.SourceFileHeaderRowCount));
						if (this._sqlObject.SourceFileIsTrimCharValues) {
							sql.AppendLine("  TRIM_SPACE = TRUE");
						} else {
							sql.AppendLine("  TRIM_SPACE = FALSE");
						}
						if (this._sqlObject.SourceFileIsIgnoreEmptyLines) {
							sql.AppendLine("  SKIP_BLANK_LINES = TRUE");
						} else {
							sql.AppendLine("  SKIP_BLANK_LINES = FALSE");
						}
						if (this._sqlObject.SourceFileEncoding.Length > 0) {
							// EscapeLiteral doubles single quotes, so encoding and null text can
							// be placed inside quoted literals.
							sql.AppendLine(string.Format("  ENCODING = '{0}'", EscapeLiteral(this._sqlObject.SourceFileEncoding)));
						}
						if (this._sqlObject.SourceFileNullText.Length > 0) {
							sql.AppendLine(string.Format("  NULL_IF = ('{0}')", EscapeLiteral(this._sqlObject.SourceFileNullText)));
						}
						sql.AppendLine(");");

						_log.AppendDoubleDividerLine();
						_log.AppendLineTS("load target table from internal table stage");
						_log.AppendLine();
						_log.AppendLine(sql.ToString());
						_log.AppendLine();

						using (OdbcDataAdapter da = new OdbcDataAdapter(sql.ToString(), (OdbcConnection)cn))
						{
							da.SelectCommand.CommandTimeout = 0;
							DataSet ds = new DataSet();
							da.Fill(ds);

							_log.AppendLineTS("command completed successfully");
							_log.AppendLine();

							_log.AppendLine(clsAppUtility.DataTableToString(ds.Tables[0], true));
							_log.AppendLine();
						}
						#endregion
					}

					#region "delete temporary file"
					// Only the temp file written for database sources is deleted, so a user's own
					// source file is kept. If an earlier step throws, this step is skipped and the
					// temp file remains.
					if (this._sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLServer || this._sqlObject.SourceDatastoreType == DatastoreTypeEnum.SQLite) {
						_log.AppendDoubleDividerLine();
						_log.AppendLine("delete temporary source file: " + this._sqlObject.SourceFileName);
						File.Delete(this._sqlObject.SourceFileName);

						_log.AppendLine();
						_log.AppendLineTS("temporary source file deleted successfully");
						_log.AppendLine();
					}
					#endregion
          
					_log.AppendDoubleDividerLine();
					_log.AppendLine();
					_log.AppendLineTS("target load completed");
					this.frmQuery.usrSetUpdateStatusMessage(string.Empty);
				} else {
					// SQLite target: create the table, record the run in a per-table log table,
					// insert every row in one transaction, then update both log tables.
					if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLite) {
						using (IDbConnection cn = clsDb.GetDbConnection(_targetConnectionString))
						{
							_log.AppendLineTS("opening target connection");

							cn.Open();
							_log.AppendLineTS("target connection opened");

							using (IDbCommand cd = cn.CreateCommand())
							{
								// Only replace drops the existing table. Under fail, the CREATE
								// that follows raises an error if the table already exists.
								if (_sqlObject.TargetExistsAction == TargetExistsActionEnum.Replace) {
									_log.AppendLineTS("dropping target table");
									cd.CommandText = "drop table if exists \"" + _sqlObject.TargetTable + "\"";
									_log.AppendLine(cd.CommandText);
									cd.ExecuteNonQuery();
									_log.AppendLineTS("target table dropped");
								}
                
								_log.AppendLineTS("creating target table");
								var cdsql = new StringBuilder();
                
								#region "create target table ddl"
								cdsql.AppendLine("create table \"" + _sqlObject.TargetTable + "\" (");
								for (int i = 0; i < targetTable.Rows.Count; i++) {
									// Each column is declared as its quoted name, its type name
									// and the schema table's Nullability text.
									cdsql.AppendLine(string.Format(@"  {0}""{1}"" {2} {3}", (i == 0 ? " " : ","), targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString(), targetTable.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString(), targetTable.Rows[i][SCHEMA_FIELD_NULLABILITY].ToString()));
								}
								cdsql.AppendLine(")");
								#endregion
        
								cd.CommandText = cdsql.ToString();
								_log.AppendLine(cd.CommandText);

								cd.ExecuteNonQuery();
								_log.AppendLineTS("target table created");
               
                
								#region "drop + create dbview-log table"
								// The per-table log name is the target name plus " (log)", so
								// "orders" gives "orders (log)". Quoting lets the space through.
								// The table is dropped and recreated on every run.
								string logTable = this._sqlObject.TargetTable + " (log)";

								_log.AppendLineTS("dropping target table log");
								cd.CommandText = "drop table if exists \"" + logTable + "\"";
								_log.AppendLine(cd.CommandText);
								cd.ExecuteNonQuery();
								_log.AppendLineTS("target table log dropped");
                
								cdsql = new StringBuilder();
								cdsql.AppendLine("create table \"" + logTable + "\" (");
								cdsql.AppendLine("   load_start_ts          datetime");
								cdsql.AppendLine("  ,load_end_ts            datetime");
								cdsql.AppendLine("  ,src_connection_tx      text");
								cdsql.AppendLine("  ,command_tx             text");
								cdsql.AppendLine("  ,src_row_count          int");
								cdsql.AppendLine("  ,tgt_applied_row_count  int");
								cdsql.AppendLine("  ,tgt_affected_row_count int");
								cdsql.AppendLine(")");
                
								cd.CommandText = cdsql.ToString();
								_log.AppendLine(cd.CommandText);

								cd.ExecuteNonQuery();
								_log.AppendLineTS("target table log created");
                
								cdsql = new StringBuilder();
								// The start row records the time, the redacted source connection
								// and the statement text. End time and counts are filled in after
								// the load.
								cdsql.AppendLine(string.Format(@"insert into ""{0}"" (load_start_ts, src_connection_tx, command_tx) values ({1}, {2}, {3})",
									logTable,
									clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
									clsAppUtility.DelimitString(RedactConnectionString(_sourceConnectionString)),
									clsAppUtility.DelimitString(_statement.SQL)));
                
								cd.CommandText = cdsql.ToString();
								cd.ExecuteNonQuery();
								_log.AppendLineTS("target table log initialized");
								#endregion
                
								#region "parameterized target bulk copy insert"
								_log.AppendLineTS("creating parameterized target insert command");
								// One positional "?" parameter per target column. The parameters
								// are created once and reused for every row; only their values
								// change.
								var initParams = new IDataParameter[targetTable.Rows.Count];

								StringBuilder insc = new StringBuilder();
								StringBuilder insv = new StringBuilder();

								insc.AppendLine(@"insert into """ + _sqlObject.TargetTable + @""" (");
								insv.Append("values (");
                
								for (int i = 0; i < targetTable.Rows.Count; i++) {
									insc.AppendLine(string.Format(@"  {0}""{1}""", (i == 0 ? " " : ","), targetTable.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString()));
									insv.Append(string.Format("{0}?", (i == 0 ? string.Empty : ",")));

									initParams[i] = cd.CreateParameter();
									cd.Parameters.Add(initParams[i]);
								}

								insc.AppendLine(")");
								insv.AppendLine(")");
                
								cd.CommandText = insc.ToString() + insv.ToString();
								_log.AppendLine(cd.CommandText);

								_log.AppendLineTS("parameterized target insert command completed");


								_log.AppendLineTS("beginning target load");
								// Sized by the reader's field count, which can exceed the
								// parameter count when a field load list skips columns.
								var vals = new object[dataReader.FieldCount];
              
								_log.AppendLineTS("starting target transaction");
								// All inserts share one transaction and are committed only after
								// the last row. An exception before Commit leaves them
								// uncommitted.
								cd.Transaction = cn.BeginTransaction();
								_log.AppendLineTS("target transaction started");
              
								// With no load list, reader field i fills parameter i. Otherwise,
								// only fields whose definition has IsLoad set fill parameters, in
								// order: definitions (a load, b skip, c load) put a into parameter
								// 0 and c into parameter 1.
								if (_sqlObject.SourceFileFieldLoadList.Count == 0) {
									while (dataReader.Read()) {
										_resultSourceRowCount++;
										_frmQuery.ResultRowsLoaded++;

										dataReader.GetValues(vals);

										for (int i = 0; i < vals.Length; i++) {
											initParams[i].Value = vals[i];
										}

										_resultTargetRowCountInsertApplied++;
										// Each ExecuteNonQuery result is added, so affected can
										// differ from applied when an insert reports a count other
										// than one.
										_resultTargetRowCountInsertAffected += cd.ExecuteNonQuery();
									}
								} else {
									while (dataReader.Read()) {
										_resultSourceRowCount++;
										_frmQuery.ResultRowsLoaded++;

										dataReader.GetValues(vals);

										int j = 0;
										for (int i = 0; i < _sqlObject.SourceFileFieldDefinitions.Count; i++) {
											if (_sqlObject.SourceFileFieldDefinitions[i].IsLoad) {
												initParams[j].Value = vals[i];
												j++;
											}
										}

										_resultTargetRowCountInsertApplied++;
										_resultTargetRowCountInsertAffected += cd.ExecuteNonQuery();
									}
								}
								_log.AppendLineTS("committing target transaction");
								cd.Transaction.Commit();
								_log.AppendLineTS("target transaction committed");
                
								_log.AppendLine("source rows read    : " + _resultSourceRowCount.ToString("#,##0"));
								_log.AppendLine("target rows applied : " + _resultTargetRowCountInsertApplied.ToString("#,##0"));
								_log.AppendLine("target rows affected: " + _resultTargetRowCountInsertAffected.ToString("#,##0"));
								_log.AppendLineTS("target load completed");
								#endregion
	                
								#region "update dbview-log table"
								// Runs after the commit and fills the end time and the three
								// counters into the single row inserted at start.
								cdsql = new StringBuilder();
								cdsql.AppendLine(string.Format(@"update [{0}] set load_end_ts = {1}, src_row_count = {2}, tgt_applied_row_count = {3}, tgt_affected_row_count = {4}",
									logTable,
									clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
									_resultSourceRowCount,
									_resultTargetRowCountInsertApplied,
									_resultTargetRowCountInsertAffected));
                
								cd.CommandText = cdsql.ToString();
								cd.ExecuteNonQuery();
								_log.AppendLineTS("target table log completed");
               
								//also log to system-wide logging table/file: dbview_import_log
								logTable = "dbview_import_log";
								// The shared import log is created only if missing. Each run then
								// appends one row, with values given in column order.
								cdsql = new StringBuilder();
								cdsql.AppendLine(@"create table if not exists " + logTable + " (");
								cdsql.AppendLine("   ts                     datetime");
								cdsql.AppendLine("  ,src_connection_tx      text");
								cdsql.AppendLine("  ,command_tx             text");
								cdsql.AppendLine("  ,src_row_count          int");
								cdsql.AppendLine("  ,tgt_table              text");
								cdsql.AppendLine("  ,tgt_applied_row_count  int");
								cdsql.AppendLine("  ,tgt_affected_row_count int");
								cdsql.AppendLine(")");
                
								cd.CommandText = cdsql.ToString();
								_log.AppendLine(cd.CommandText);

								cd.ExecuteNonQuery();
								_log.AppendLineTS("dbview log created if necessary");
                
								cdsql = new StringBuilder();
								cdsql.AppendLine(string.Format(@"insert into {0} values ({1}, {2}, {3}, {4}, {5}, {6}, {7})",
									logTable,
									clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
									clsAppUtility.DelimitString(RedactConnectionString(_sourceConnectionString)),
									clsAppUtility.DelimitString(_statement.SQL),
									_resultSourceRowCount,
									clsAppUtility.DelimitString(this._sqlObject.TargetTable),
									_resultTargetRowCountInsertApplied,
									_resultTargetRowCountInsertAffected));

								cd.CommandText = cdsql.ToString();
								cd.ExecuteNonQuery();
								_log.AppendLineTS("dbview log updated");
								#endregion
							}
						}
					}

					#region "other db targets"
					// SQL Server target: optional truncation chosen by TargetTruncate, then a bulk
					// copy streamed from the reader. Form counters are reset first so progress
					// restarts at zero.
					if (_sqlObject.TargetDatastoreType == DatastoreTypeEnum.SQLServer) {
						this.frmQuery.ResultRowsLoaded = 0;
						this.frmQuery.ResultRowsPerSecond = 0;

						#region "truncate target table"
						string truncateCommand = string.Empty;
						// StoredProc, Truncate and Delete each produce a command. Any other
						// setting leaves the command empty, and the table is loaded without
						// clearing it.
						switch (_sqlObject.TargetTruncate) {
							case TargetTruncateEnum.StoredProc:
								if (_sqlObject.TargetTable.IndexOf('.') < 0) {
									throw new Exception("Missing schema on target table?");
								}
								// The database name comes from the target connection's Initial
								// Catalog. Schema and table come from splitting the target at its
								// first dot, and every value is quote-escaped.
								truncateCommand = string.Format("exec master.dbo.usp_DBS_TableTruncate  @DBName='{0}', @SCHEMAName='{1}',  @TBLName='{2}', @DEBUG='Y';",
									EscapeLiteral(clsDb.GetNvpValue(_targetConnectionString, "Initial Catalog")),
									EscapeLiteral(_sqlObject.TargetTable.Substring(0, _sqlObject.TargetTable.IndexOf('.'))),
									EscapeLiteral(_sqlObject.TargetTable.Substring(_sqlObject.TargetTable.IndexOf('.') + 1)));
								break;

							case TargetTruncateEnum.Truncate:
								truncateCommand = "truncate table " + _sqlObject.TargetTable + ";";
								break;

							case TargetTruncateEnum.Delete:
								truncateCommand = "delete from " + _sqlObject.TargetTable + ";";
								break;
						}

						if (truncateCommand.Length > 0) {
							_log.AppendLine();
							_log.AppendLineTS("Truncating target table");

							using (IDbConnection cn = clsDb.GetDbConnection(_targetConnectionString))
							{
								// Server info messages, such as procedure output, are captured by
								// the handler. Only the last message raised is kept.
								_infoMessage = string.Empty;
								((SqlConnection)cn).InfoMessage += new SqlInfoMessageEventHandler(clsQuery_InfoMessage);

								cn.Open();

								using (IDbCommand cmd = cn.CreateCommand())
								{
									cmd.CommandText = truncateCommand;

									_log.AppendLineTS("Attempting Command: " + cmd.CommandText);
									// Any captured message is logged whether the command succeeds
									// or fails. On failure the exception is rethrown after
									// logging.
									try	{
										cmd.ExecuteNonQuery();
										if (_infoMessage.Length > 0) {
											_log.AppendDoubleDividerLine();
											_log.AppendLine(_infoMessage);
											_log.AppendDoubleDividerLine();
										}
										_log.AppendLineTS("Command succeeded");
									}
									catch {
										if (_infoMessage.Length > 0) {
											_log.AppendDoubleDividerLine();
											_log.AppendLine(_infoMessage);
											_log.AppendDoubleDividerLine();
										}
										_log.AppendLineTS("Command failed");
										throw;
									}
								}
							}
						}
						#endregion
						#region "load target table"

						// The connection string is taken after its first colon, which drops the
						// type prefix. CheckConstraints makes the server enforce check constraints
						// during the copy. NotifyAfter equals the batch size, so progress is
						// reported once per committed batch.
						using (SqlBulkCopy bulkCopy = new SqlBulkCopy(_targetConnectionString.Substring(_targetConnectionString.IndexOf(':') + 1).Trim(), SqlBulkCopyOptions.CheckConstraints)) {
							bulkCopy.BulkCopyTimeout = 00;
							bulkCopy.BatchSize = _sqlObject.TargetCommitInterval;
							bulkCopy.DestinationTableName = _sqlObject.TargetTable;

							bulkCopy.NotifyAfter = bulkCopy.BatchSize;
							bulkCopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(bulkCopy_SqlRowsCopied);
							try
							{
								_log.AppendLine();
								_log.AppendLineTS("Target bulk data load beginning");
								_bulkLoadStart = DateTime.Now;

								// The data reader is passed as the bulk-copy source, so rows
								// stream directly and the per-row counters used by other branches
								// are not raised.
								bulkCopy.WriteToServer(dataReader);

								TimeSpan elapsed = new TimeSpan(DateTime.Now.Ticks - _bulkLoadStart.Ticks);
								// Rows per second is the rows copied divided by elapsed seconds,
								// rounded. For example, 50,000 rows in 20 s gives 2,500.
								int rowsPerSecond = (int)Math.Round(bulkCopy.RowsCopiedCount() / elapsed.TotalSeconds,0);

								_log.AppendLineTS(string.Format("Target bulk data load complete: {0} rows loaded (rps {1})", bulkCopy.RowsCopiedCount().ToString("#,##0"), rowsPerSecond.ToString("#,##0")));
								this.frmQuery.ResultRowsLoaded = bulkCopy.RowsCopiedCount();
							} catch (Exception ex) {
								_log.AppendLine();
								_log.AppendLine(ex.Message);
								throw;
							}
						}
						#endregion
					}
					#endregion
				}
				#endregion
				#endregion
				// Closes the reader on success. The catch below closes it on failure.
				dataReader.Close();
			}
			catch {
				try {
					dataReader.Close();
				}
				catch {}
				throw;
			}
		}
    

		/// <summary>
		/// Overwrites rather than appends, so with several messages only the last one remains for
		/// Execute to log.
		/// </summary>
		private void clsQuery_InfoMessage(object sender, SqlInfoMessageEventArgs e) {
			_infoMessage = e.Message;
		}

		/// <summary>
		/// Runs after each notified batch. It pushes the copied count and rate to the form and logs
		/// them; for example, 10,000 rows after 4 s gives 2,500 rps.
		/// </summary>
		private void bulkCopy_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e) {
			frmQuery.ResultRowsLoaded = (int)e.RowsCopied;
			TimeSpan elapsed = new TimeSpan(DateTime.Now.Ticks - _bulkLoadStart.Ticks);
			int rowsPerSecond = (int)Math.Round(e.RowsCopied / elapsed.TotalSeconds, 0);
			frmQuery.ResultRowsPerSecond = rowsPerSecond;
			_log.AppendLineTS("Target bulk data load:" + e.RowsCopied.ToString("#,##0") + " rows loaded (rps = " + rowsPerSecond.ToString("#,##0") + ")");
		}


		/// <summary>
		/// Masks the value of any password or pwd key, ignoring case, up to the next semicolon.
		/// "Pwd = abc;Server=x" becomes "Pwd=*****;Server=x". Null or empty input is returned
		/// unchanged.
		/// </summary>
		private static string RedactConnectionString(string connectionString) {
			if (string.IsNullOrEmpty(connectionString)) {
				return connectionString;
			}
			return Regex.Replace(connectionString, @"(password|pwd)\s*=\s*[^;]*", "$1=*****", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal, so O'Brien becomes O''Brien.
		/// A null input stays null.
		/// </summary>
		private static string EscapeLiteral(string value) {
			return value == null ? null : value.Replace("'", "''");
		}


		/// <summary>
		/// Turns one value into SQL literal text by its source type name, compared without regard
		/// to case. DBNull gives the word null; dates and character types are wrapped in the
		/// qualifier; datetime2 and time throw; anything else is its ToString output.
		/// </summary>
		private string usrFormatValue(object value, string dbDatatype, string textQualifier) {
			if (value == DBNull.Value) {
				return "null";
			}
      
			string retVal = value.ToString();
      
			switch (dbDatatype.ToLower()) {
				case "datetime":
					return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString(DEFAULT_DATETIME_FORMAT));
				case "datetime2":
					throw new Exception("datetime2 not yet handled - See DaldaTra");
				case "smalldatetime":
					return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
				case "date":
					return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString("yyyy-MM-dd"));
				case "time":
					throw new Exception("time not yet handled - See DaldaTra");
				case "nchar":
				case "nvarchar":
				case "ntext":
				case "char":
				case "varchar":
				case "text":
					// The check looks for a single quote, which is the qualifier passed in this
					// file. With "'" as qualifier, it's becomes 'it''s', while abc becomes 'abc'.
					if (retVal.IndexOf("'") == -1) {
						return string.Format("{0}{1}{0}", textQualifier, retVal);
					} else {
						return string.Format("{0}{1}{0}", textQualifier, retVal.Replace(textQualifier, textQualifier + textQualifier));
					}
				default:
					return retVal;
			}
		}
    

		/// <summary>
		/// Opens its own connection, reads the query's schema without rows, and reduces it to name,
		/// display type and original type. Without a DataTypeName column, the .NET type name minus
		/// "System." is used, and string becomes text.
		/// </summary>
		private DataTable BuildSchemaTable(string connection, string query) {
			DataTable dtsrc = null;

			using (IDbConnection cn = clsDb.GetDbConnection(connection))
			{
				cn.Open();

				using (IDbCommand cd = cn.CreateCommand())
				{
					cd.CommandText = query;
					dtsrc = cd.ExecuteReader(CommandBehavior.SchemaOnly).GetSchemaTable();
				}
			}

			DataTable dtqry = new DataTable();
			dtqry.Columns.Add(SCHEMA_FIELD_COLUMN_NAME, Type.GetType("System.String"));
			dtqry.Columns.Add(SCHEMA_FIELD_DATA_TYPE_NAME, Type.GetType("System.String"));
			dtqry.Columns.Add(SCHEMA_FIELD_DATA_TYPE_NAME_ORIGINAL, Type.GetType("System.String"));
			dtqry.BeginLoadData();
			for (int i = 0; i < dtsrc.Rows.Count; i++) {
				string _cn = dtsrc.Rows[i][SCHEMA_FIELD_COLUMN_NAME].ToString();
				string _dt;
				string _do;
				if (dtsrc.Columns.Contains(SCHEMA_FIELD_DATA_TYPE_NAME)) {
					_do = dtsrc.Rows[i][SCHEMA_FIELD_DATA_TYPE_NAME].ToString().ToLower();
					_dt = _do;
				} else {
					_do = dtsrc.Rows[i][SCHEMA_FIELD_DATA_TYPE].ToString().Replace("System.", string.Empty).ToLower();
					_dt = _do;
					if (_dt == "string") {
						_dt = "text";
					}
				}

				string _cs = dtsrc.Rows[i][SCHEMA_FIELD_COLUMN_SIZE].ToString();
				string _np = dtsrc.Rows[i][SCHEMA_FIELD_NUMERIC_PRECISION].ToString();
				string _ns = dtsrc.Rows[i][SCHEMA_FIELD_NUMERIC_SCALE].ToString();

				// Character types get their size, and decimals get precision and scale, so
				// nvarchar of size 50 becomes nvarchar(50) and System.Decimal 18/2 becomes
				// decimal(18,2). Because string was already renamed to text, it gets no size,
				// while its original entry stays "string".
				if (_dt.Contains("char") || _dt.Contains("string")) {
					_dt = _dt + "(" + _cs + ")";
				} else if (_dt.ToLower().Contains("decimal")) {
					_dt = _dt + "(" + _np + "," + _ns + ")";
				}

				dtqry.Rows.Add(_cn, _dt, _do);
			}
			dtqry.EndLoadData();

			return dtqry;
		}

		/// <summary>
		/// Unknown is the first member and so the default value, which Validate rejects. Names read
		/// source first, then target.
		/// </summary>
		private enum SourceTargetTypeEnum
		{
			Unknown,
			TextDelimited_Snowflake,
			TextDelimited_SQLServer,
			TextDelimited_SQLite,
			TextFixed_SQLServer,
			TextFixed_SQLite,
			SQLServer_SQLServer,
			SQLServer_SQLite,
			SQLServer_Snowflake,
			SQLite_SQLServer,
			SQLite_SQLite,
			SQLite_Snowflake,
			GenericDb_TextDelimited,
			GenericDb_TextSqlInsert,
			GenericDb_SQLite
		}
	}
}
