/*
 * Parses one export or load statement into the source and target settings of a data transfer. The
 * constructor skips the leading keyword, then matches one name = value setting after another. It
 * passes each setting to usrApply, which converts it with usrCharOf, usrBoolOf or usrDatastoreOf
 * and stores it in a property. The text after the last setting is an export's query; for a load,
 * nothing may be left over. Any failure is caught and recorded in IsParsingError and
 * ParsingErrorMsg, and properties set before the failure keep their values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DaldaTra.SQL
{
    /// <summary>
    /// An export or import statement, read from the form the explorer's scripts write:
    /// <code>
    /// export
    ///     tgt_type = 'sqlite'
    ///     tgt_file = 'c:\data\copy.sqlite'
    ///     tgt_table = 'customer'
    /// select * from customer
    /// ;
    /// </code>
    /// or <c>load src_type = 'text_delimited' src_file = '…' tgt_table = '…' … ;</c>. Each setting is a name,
    /// "=", and a quoted text or a number; an export's query follows its settings.
    /// </summary>
    public class clsSQLObject
    {
        /// <summary>
        /// \G anchors each match at the position passed to Match, so settings must follow one
        /// another with only whitespace between them; the first text that is not a src_ or tgt_
        /// setting ends the list. A quote inside quoted text is written doubled, as in 'O''Brien'.
        /// </summary>
        private static Regex _setting = new Regex(@"\G\s*(?<name>(src|tgt)_\w+)\s*=\s*(?:'(?<text>(?:[^']|'')*)'|(?<number>-?\d+))", RegexOptions.IgnoreCase);

        public clsSQLObject(string sql, SqlStatementTypeEnum type)
        {
            try
            {
                // If neither keyword starts the text, the match fails with Length 0, so setting
                // parsing begins at position 0.
                Match keyword = Regex.Match(sql, @"^\s*(export|load)\b", RegexOptions.IgnoreCase);
                int pos = keyword.Length;
                for (Match m = _setting.Match(sql, pos); m.Success; m = _setting.Match(sql, pos))
                {
                    // The name is lower-cased, so setting names are case-insensitive. A quoted
                    // value has '' turned back into ', and a number is passed on as its text. A
                    // repeated setting is applied again: the last value wins for single values,
                    // while src_file_fields keeps adding to its lists.
                    usrApply(m.Groups["name"].Value.ToLower(), m.Groups["text"].Success ? m.Groups["text"].Value.Replace("''", "'") : m.Groups["number"].Value);
                    pos = m.Index + m.Length;
                }

                // For example, "select * from customer\n;" becomes "select * from customer";
                // TrimEnd removes every trailing semicolon.
                string rest = sql.Substring(pos).Trim().TrimEnd(';').Trim();
                if (type == SqlStatementTypeEnum.Export)
                {
                    // An export always reads from the query's own database, overriding any
                    // src_type it was given.
                    SourceDatastoreType = DatastoreTypeEnum.Database;
                    SourceQuery = rest;
                    if (SourceQuery.Length == 0) { throw new Exception("the export has no query"); }
                }
                else if (rest.Length > 0)
                {
                    // A load gets everything from its settings, so any leftover text, such as a
                    // setting the regex could not match, is an error.
                    throw new Exception("unexpected text: " + rest);
                }
                // This property starts as '\0' and "none" or an empty value also give '\0', so in
                // all these cases an export falls back to a tab; a load keeps '\0'.
                if (type == SqlStatementTypeEnum.Export && TargetFileFieldSeparatorChar == '\0')
                {
                    TargetFileFieldSeparatorChar = '\t';
                }
            }
            catch (Exception ex)
            {
                IsParsingError = true;
                ParsingErrorMsg = ex.Message;
            }
        }

        /// <summary>
        /// Turns a separator or qualifier setting into one character: a name such as tab or pipe
        /// (in any case), empty or none as '\0', or a single literal character. For example, 'x'
        /// gives 'x' and 'xy' throws.
        /// </summary>
        private static char usrCharOf(string value)
        {
            switch (value.ToLower())
            {
                case "tab": return '\t';
                case "comma": return ',';
                case "pipe": return '|';
                case "semicolon": return ';';
                case "space": return ' ';
                case "dquote": case "double_quote": return '"';
                case "squote": case "single_quote": return '\'';
                case "": case "none": return '\0';
                default:
                    if (value.Length != 1) { throw new Exception("not a single character: " + value); }
                    return value[0];
            }
        }

        /// <summary>
        /// Accepts y, yes, true, 1 and n, no, false, 0 in any case; anything else throws, and the
        /// constructor records it as a parsing error.
        /// </summary>
        private static bool usrBoolOf(string value)
        {
            switch (value.ToLower())
            {
                case "y": case "yes": case "true": case "1": return true;
                case "n": case "no": case "false": case "0": return false;
                default: throw new Exception("not yes or no: " + value);
            }
        }

        /// <summary>
        /// Database has no name here, so it can come only from the defaults or from the export
        /// override.
        /// </summary>
        private static DatastoreTypeEnum usrDatastoreOf(string value)
        {
            switch (value.ToLower())
            {
                case "sqlite": return DatastoreTypeEnum.SQLite;
                case "sqlserver": return DatastoreTypeEnum.SQLServer;
                case "snowflake": return DatastoreTypeEnum.Snowflake;
                case "text_delimited": return DatastoreTypeEnum.TextDelimited;
                case "text_fixed": return DatastoreTypeEnum.TextFixed;
                case "text_sql_insert": return DatastoreTypeEnum.TextSqlInsert;
                default: throw new Exception("unknown type: " + value);
            }
        }

        /// <summary>
        /// An unknown name throws, so a misspelled setting fails the whole statement instead of
        /// being ignored.
        /// </summary>
        private void usrApply(string name, string value)
        {
            switch (name)
            {
                case "src_type": SourceDatastoreType = usrDatastoreOf(value); break;
                case "src_file": SourceFileName = value; break;
                case "src_server": SourceDatabaseServer = value; break;
                case "src_database": SourceDatabaseName = value; break;
                case "src_query": SourceQuery = value; break;
                case "src_temp_file_folder": SourceTempFileFolder = value; break;
                case "src_file_header_row_count": SourceFileHeaderRowCount = int.Parse(value); break;
                case "src_file_field_separator": SourceFileFieldSeparatorChar = usrCharOf(value); break;
                case "src_file_text_qualifier": SourceFileTextQualifierChar = usrCharOf(value); break;
                case "src_file_trim_values": SourceFileIsTrimCharValues = usrBoolOf(value); break;
                case "src_file_ignore_empty_lines": SourceFileIsIgnoreEmptyLines = usrBoolOf(value); break;
                case "src_file_encoding": SourceFileEncoding = value; break;
                case "src_file_null_text": SourceFileNullText = value; break;
                case "src_file_fields":
                    // "name, -skipped, …" or, for fixed-width files, "name:width, -skipped:width, …"
                    foreach (string field in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = field.Trim().Split(':');
                        // A leading minus marks a field that is defined, and so keeps its width,
                        // but is not loaded. For example, "id:5, -filler:3, name:20" gives three
                        // definitions and a load list of id and name.
                        clsSourceFileFieldDefinition definition = new clsSourceFileFieldDefinition { Name = parts[0].Trim().TrimStart('-'), IsLoad = !parts[0].Trim().StartsWith("-") };
                        if (parts.Length > 1) { definition.Width = int.Parse(parts[1]); }
                        SourceFileFieldDefinitions.Add(definition);
                        if (definition.IsLoad) { SourceFileFieldLoadList.Add(definition.Name); }
                    }
                    break;
                case "tgt_type": TargetDatastoreType = usrDatastoreOf(value); break;
                case "tgt_file": TargetFile = value; break;
                case "tgt_table": TargetTable = value; break;
                case "tgt_exists_action":
                    TargetExistsActionEnum action;
                    // Enum names match case-insensitively ('append' gives Append), and
                    // Enum.TryParse also accepts numeric text.
                    if (!Enum.TryParse(value, true, out action)) { throw new Exception("unknown tgt_exists_action: " + value); }
                    TargetExistsAction = action;
                    break;
                case "tgt_commit_interval": TargetCommitInterval = int.Parse(value); break;
                case "tgt_file_field_separator": TargetFileFieldSeparatorChar = usrCharOf(value); break;
                case "tgt_file_text_qualifier": TargetFileTextQualifierChar = usrCharOf(value); break;
                case "tgt_datetime_format": TargetDateTimeFormat = value; break;
                case "tgt_file_include_field_names": TargetFileIsIncludeFieldNames = usrBoolOf(value); break;
                case "tgt_strict_field_names": TargetIsStrictFieldNames = usrBoolOf(value); break;
                case "tgt_truncate":
                    TargetTruncateEnum truncate;
                    // Underscores are removed first, so 'stored_proc' matches StoredProc.
                    if (!Enum.TryParse(value.Replace("_", string.Empty), true, out truncate)) { throw new Exception("unknown tgt_truncate: " + value); }
                    TargetTruncate = truncate;
                    break;
                default: throw new Exception("unknown setting: " + name);
            }
        }

        public bool IsParsingError { get; private set; }
        public string ParsingErrorMsg { get; private set; } = string.Empty;

        #region source

        public DatastoreTypeEnum SourceDatastoreType { get; set; } = DatastoreTypeEnum.Database;
        public string SourceFileName { get; set; } = string.Empty;
        public string SourceDatabaseServer { get; set; } = string.Empty;
        public string SourceDatabaseName { get; set; } = string.Empty;
        public string SourceQuery { get; set; } = string.Empty;
        public string SourceTempFileFolder { get; set; } = string.Empty;
        /// <summary>
        /// These defaults apply whenever a statement omits the setting; for example, a load with no
        /// settings for them assumes one header row, tab separators and '"' as the qualifier.
        /// </summary>
        public int SourceFileHeaderRowCount { get; set; } = 1;
        public char SourceFileFieldSeparatorChar { get; set; } = '\t';
        public char SourceFileTextQualifierChar { get; set; } = '"';
        public bool SourceFileIsTrimCharValues { get; set; } = true;
        public bool SourceFileIsIgnoreEmptyLines { get; set; } = true;
        public string SourceFileEncoding { get; set; } = string.Empty;
        public string SourceFileNullText { get; set; } = string.Empty;
        public List<string> SourceFileFieldLoadList { get; } = new List<string>();
        public List<clsSourceFileFieldDefinition> SourceFileFieldDefinitions { get; } = new List<clsSourceFileFieldDefinition>();

        #endregion

        #region target

        public DatastoreTypeEnum TargetDatastoreType { get; set; } = DatastoreTypeEnum.Database;
        public TargetExistsActionEnum TargetExistsAction { get; set; } = TargetExistsActionEnum.Fail;
        public string TargetTable { get; set; } = string.Empty;
        public string TargetFile { get; set; } = string.Empty;
        public char TargetFileFieldSeparatorChar { get; set; }
        public char TargetFileTextQualifierChar { get; set; } = '"';
        public string TargetDateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm:ss.fff";
        public bool TargetFileIsIncludeFieldNames { get; set; } = true;
        public bool TargetIsStrictFieldNames { get; set; }
        public TargetTruncateEnum TargetTruncate { get; set; } = TargetTruncateEnum.None;
        public int TargetCommitInterval { get; set; } = 10000;

        #endregion
    }
}
