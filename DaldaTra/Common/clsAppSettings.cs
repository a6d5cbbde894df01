using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

namespace DaldaTra.Common
{
    /// <summary>
    /// The user's options, kept between runs as name=value lines in a settings file under the
    /// user's application-data folder. Setting IsImmediateExecute to false holds writes back
    /// until it is set to true again.
    /// </summary>
    public static class clsAppSettings
    {
        /// <summary>
        /// Filled on the first read of Values and kept for the life of the process; every get and
        /// set after that uses this copy, so the file is read only once.
        /// </summary>
        private static Dictionary<string, string> _values;
        /// <summary>
        /// True: each set rewrites the file at once. False: sets change only the values in memory.
        /// </summary>
        private static bool _isImmediateExecute = true;
        /// <summary>
        /// The recent-files list holds at most this many entries, the newest one included.
        /// </summary>
        private const int RECENT_FILE_MAX = 20;

        public static string SettingsFolder
        {
            get
            {
                // Created on every read, so a save never has to check for the folder;
                // CreateDirectory does nothing when the folder is already there.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dbView");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string SettingsFile
        {
            get { return Path.Combine(SettingsFolder, "dbView.settings"); }
        }

        /// <summary>
        /// Setting this to true writes the file at once, so every set made while it was false is
        /// saved in that one write. Setting it to false writes nothing.
        /// </summary>
        public static bool IsImmediateExecute
        {
            get { return _isImmediateExecute; }
            set
            {
                _isImmediateExecute = value;
                if (value) { usrSave(); }
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                // With no settings file the dictionary stays empty, and every getter returns its
                // default.
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(SettingsFile))
                    {
                        foreach (string line in File.ReadAllLines(SettingsFile))
                        {
                            int pos = line.IndexOf('=');
                            // Only the first '=' splits a line, so a value may hold more '='
                            // signs. A line with no '=', or one that starts with '=' (an empty
                            // name), is skipped. A later line with the same name replaces an
                            // earlier one.
                            if (pos > 0)
                            {
                                _values[line.Substring(0, pos)] = usrUnescape(line.Substring(pos + 1));
                            }
                        }
                    }
                }
                return _values;
            }
        }

        private static string usrUnescape(string value)
        {
            // Stored text C:\\new reads back as C:\new with a real backslash, not as a line break.
            // A backslash before any other character is kept as it is.
            return System.Text.RegularExpressions.Regex.Replace(value, @"\\[\\nr]", m => m.Value == "\\n" ? "\n" : m.Value == "\\r" ? "\r" : "\\"); // one pass, as usrSave escapes
        }

        private static void usrSave()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kvp in Values)
            {
                // Backslashes are escaped before \r and \n are added, so those escapes are not
                // doubled. Every value must fit on one line for the loader. Example: "x", a line
                // break, then "y" is written as x\ny. Keys are not escaped; they are property
                // names and hold no '=' or line break.
                lines.Add(kvp.Key + "=" + kvp.Value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n"));
            }
            // Every save rewrites the whole file with every key, not only the one that changed.
            File.WriteAllLines(SettingsFile, lines.ToArray());
        }

        /// <summary>
        /// The key is the name of the calling property, so renaming a property gives it a new key
        /// and its stored value is no longer found.
        /// </summary>
        private static string usrGetString(string defaultValue, [CallerMemberName] string name = null)
        {
            string value;
            // A missing key returns the default without storing it; nothing is written until the
            // property is set.
            return Values.TryGetValue(name, out value) ? value : defaultValue;
        }

        private static void usrSetString(string value, [CallerMemberName] string name = null)
        {
            // Null is stored as an empty string, so the getter then returns "" rather than its
            // default.
            Values[name] = value ?? string.Empty;
            if (_isImmediateExecute) { usrSave(); }
        }

        private static bool usrGetBool(bool defaultValue, [CallerMemberName] string name = null)
        {
            // A missing key parses the default's own text. A stored value other than True or False
            // (in any case) throws a FormatException.
            return bool.Parse(usrGetString(defaultValue.ToString(), name));
        }

        private static int usrGetInt(int defaultValue, [CallerMemberName] string name = null)
        {
            // Written and read in the invariant culture; stored text that is not a whole number
            // throws.
            return int.Parse(usrGetString(defaultValue.ToString(CultureInfo.InvariantCulture), name), CultureInfo.InvariantCulture);
        }

        private static decimal usrGetDecimal(decimal defaultValue, [CallerMemberName] string name = null)
        {
            return decimal.Parse(usrGetString(defaultValue.ToString(CultureInfo.InvariantCulture), name), CultureInfo.InvariantCulture);
        }

        private static DateTime usrGetDate(DateTime defaultValue, [CallerMemberName] string name = null)
        {
            // "s" is the sortable pattern yyyy-MM-ddTHH:mm:ss, which reads back the same in every
            // culture; fractions of a second are dropped.
            return DateTime.Parse(usrGetString(defaultValue.ToString("s"), name), CultureInfo.InvariantCulture);
        }

        private static Color usrGetColor(Color defaultValue, [CallerMemberName] string name = null)
        {
            // ToHtml gives a colour name for a known colour or #RRGGBB otherwise, and FromHtml
            // reads both forms; alpha is not kept.
            return ColorTranslator.FromHtml(usrGetString(ColorTranslator.ToHtml(defaultValue), name));
        }

        private static string usrFolder(string name)
        {
            // The folder under the system temp path is created on every call. The temp-folder
            // getters therefore create their default folder even when a stored value overrides it.
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            return folder;
        }

        #region application

        /// <summary>
        /// The default is that program's path only when the file exists on this machine, and empty
        /// otherwise; it is checked again on each read while no value is stored.
        /// </summary>
        public static string Application_ExternalCompareUtility { get { return usrGetString(File.Exists("/usr/bin/meld") ? "/usr/bin/meld" : string.Empty); } set { usrSetString(value); } }
        public static string Application_ExternalTextEditor { get { return usrGetString(File.Exists("/usr/bin/gedit") ? "/usr/bin/gedit" : string.Empty); } set { usrSetString(value); } }
        public static string Application_TempDataFolder_DbView { get { return usrGetString(usrFolder("dbView_data")); } set { usrSetString(value); } }
        public static string Application_TempFileFolder_DbView { get { return usrGetString(usrFolder("dbView_files")); } set { usrSetString(value); } }

        /// <summary>
        /// Each colour setter writes the same HTML form that usrGetColor reads back.
        /// </summary>
        public static Color Application_FieldColorNumberSKey { get { return usrGetColor(Color.DarkOrange); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberInteger { get { return usrGetColor(Color.Blue); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberNonInteger { get { return usrGetColor(Color.DarkCyan); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorDateTime { get { return usrGetColor(Color.DarkGreen); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorString { get { return usrGetColor(Color.Black); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorOther { get { return usrGetColor(Color.Purple); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberSKey_Inaccessible { get { return usrGetColor(Color.NavajoWhite); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberInteger_Inaccessible { get { return usrGetColor(Color.LightSteelBlue); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberNonInteger_Inaccessible { get { return usrGetColor(Color.PaleTurquoise); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorDateTime_Inaccessible { get { return usrGetColor(Color.DarkSeaGreen); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorString_Inaccessible { get { return usrGetColor(Color.DarkGray); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorOther_Inaccessible { get { return usrGetColor(Color.Thistle); } set { usrSetString(ColorTranslator.ToHtml(value)); } }

        #endregion

        #region editor

        public static string Editor_IndentString { get { return usrGetString("    "); } set { usrSetString(value); } }
        public static bool Editor_IsShowLineNumbers { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool Editor_IsAutoConvertTabsToSpaces { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool Editor_IsVirtualSpaceAtLineEndEnabled { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static int Editor_TabSize { get { return usrGetInt(4); } set { usrSetString(value.ToString()); } }

        #endregion

        #region query results

        public static string Query_FormatStringNumberWhole { get { return usrGetString("#,##0"); } set { usrSetString(value); } }
        public static string Query_FormatStringNumberReal { get { return usrGetString("#,##0.00##"); } set { usrSetString(value); } }
        public static string Query_FormatStringDateTime { get { return usrGetString("yyyy-MM-dd HH:mm:ss"); } set { usrSetString(value); } }
        public static string Query_NullValueString { get { return usrGetString("(null)"); } set { usrSetString(value); } }
        public static bool Query_IsFormatResultsNumberWhole { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsFormatResultsNumberReal { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsFormatResultsDateTime { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsHighlightNullValues { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsHighlightEmptyStrings { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsHighlightWhitespace { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool Query_IsUseNullValueString { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static int Query_Timeout { get { return usrGetInt(0); } set { usrSetString(value.ToString()); } }
        public static Color Query_NullValueBackGroundColor { get { return usrGetColor(Color.LightYellow); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Query_EmptyStringBackGroundColor { get { return usrGetColor(Color.Lavender); } set { usrSetString(ColorTranslator.ToHtml(value)); } }
        public static Color Query_WhitespaceBackGroundColor { get { return usrGetColor(Color.MistyRose); } set { usrSetString(ColorTranslator.ToHtml(value)); } }

        #endregion

        #region copy special

        public static string CopySpecial_Format { get { return usrGetString("Fixed"); } set { usrSetString(value); } }
        public static bool CopySpecial_WrapColumnText { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static int CopySpecial_FixedWidthWrapLength { get { return usrGetInt(40); } set { usrSetString(value.ToString()); } }
        public static int CopySpecial_FixedWithColumnLength { get { return usrGetInt(2); } set { usrSetString(value.ToString()); } }
        public static bool CopySpecial_ColumnDividers { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool CopySpecial_RowDividers { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool CopySpecial_IncludeRowNumbers { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static int CopySpecial_HtmlFontSize { get { return usrGetInt(10); } set { usrSetString(value.ToString()); } }

        #endregion

        #region dbView

        public static string dbView_Application_LastSaveFolder { get { return usrGetString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); } set { usrSetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputFile { get { return usrGetString("model"); } set { usrSetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputFolder { get { return usrGetString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); } set { usrSetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputType { get { return usrGetString("svg"); } set { usrSetString(value); } }
        public static string dbView_Application_DataModelDiagram_LayoutEngine { get { return usrGetString("dot"); } set { usrSetString(value); } }
        public static string dbView_Application_DataModelDiagram_LayoutDirection { get { return usrGetString("LR"); } set { usrSetString(value); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeKeyIndicators { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeColumnNullability { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeKeys { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeDatatypes { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeNulls { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }

        public static bool dbView_CollapseOutliningOnDocumentLoad { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_ConfirmActionQueries { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_WrapActionQueriesInTransaction { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_ResultIsAutoPivot { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static int dbView_ResultAutoPivot_MaxRowCount { get { return usrGetInt(1); } set { usrSetString(value.ToString()); } }
        public static int dbView_MaxPivotColumns { get { return usrGetInt(100); } set { usrSetString(value.ToString()); } }
        public static int dbView_ArrangeColumns_LastWidth { get { return usrGetInt(400); } set { usrSetString(value.ToString()); } }
        public static int dbView_ArrangeColumns_LastHeight { get { return usrGetInt(500); } set { usrSetString(value.ToString()); } }
        public static int dbView_frmDatabaseFilter_Width { get { return usrGetInt(500); } set { usrSetString(value.ToString()); } }
        public static int dbView_frmDatabaseFilter_Height { get { return usrGetInt(400); } set { usrSetString(value.ToString()); } }

        public static bool dbView_DatabaseExplorerCopyFullObjectName { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        /// <summary>
        /// Decimals are stored in the invariant culture, so 9.5 is stored as "9.5" and still reads
        /// back where the decimal separator is a comma.
        /// </summary>
        public static decimal dbView_DatabaseExplorerFontSize { get { return usrGetDecimal(9m); } set { usrSetString(value.ToString(CultureInfo.InvariantCulture)); } }
        public static bool dbView_DatabaseIsLoadAncillaryObjects { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_DatabaseIsLoadSnowflakeConstraints { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_DatabaseIsLoadInaccessibleObjects { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }

        public static string dbView_SearchLog_Regex_Connection { get { return usrGetString(string.Empty); } set { usrSetString(value); } }
        public static string dbView_SearchLog_Regex_SQL { get { return usrGetString(string.Empty); } set { usrSetString(value); } }
        public static bool dbView_SearchLog_Option_IsIgnoreCase { get { return usrGetBool(true); } set { usrSetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsMultiLine { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsSingleLine { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsIgnorePatternWhitespace { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_SearchLog_IsSearchFrom { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static bool dbView_SearchLog_IsSearchTo { get { return usrGetBool(false); } set { usrSetString(value.ToString()); } }
        public static decimal dbView_SearchLog_RowLimit { get { return usrGetDecimal(100m); } set { usrSetString(value.ToString(CultureInfo.InvariantCulture)); } }
        /// <summary>
        /// The default is today at midnight, worked out again on each read while no value is
        /// stored.
        /// </summary>
        public static DateTime dbView_SearchLog_SearchFromDate { get { return usrGetDate(DateTime.Today); } set { usrSetString(value.ToString("s")); } }
        public static DateTime dbView_SearchLog_SearchToDate { get { return usrGetDate(DateTime.Today); } set { usrSetString(value.ToString("s")); } }

        /// <summary>The explorer's saved filters, one "id|name|pattern" line each.</summary>
        public static string dbView_DatabaseFilters { get { return usrGetString(string.Empty); } set { usrSetString(value); } }

        #endregion

        #region recent files: newest first, "yyyy-MM-dd HH:mm:ss|path" separated by new lines

        /// <summary>
        /// Each entry is "time|path", and only the text after the first '|' is returned. An entry
        /// with no '|' is returned whole, since IndexOf gives -1 and the substring starts at 0. An
        /// empty stored value gives an empty list.
        /// </summary>
        public static List<string> dbView_RecentFiles
        {
            get
            {
                List<string> files = new List<string>();
                // The key is given explicitly so that dbView_RecentFileInsertUpdate, which has a
                // different name, uses the same key. Splitting on '\n' works because usrSave
                // escapes line breaks inside the value and usrUnescape restores them.
                foreach (string entry in usrGetString(string.Empty, "dbView_RecentFiles").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    files.Add(entry.Substring(entry.IndexOf('|') + 1));
                }
                return files;
            }
        }

        /// <summary>
        /// Puts filePath first with the time in when, drops older entries for the same path
        /// (compared ignoring case) and keeps at most RECENT_FILE_MAX entries.
        /// </summary>
        public static void dbView_RecentFileInsertUpdate(DateTime when, string filePath)
        {
            // A null or empty path leaves the list as it is and writes nothing.
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            List<string> entries = new List<string>();
            entries.Add(when.ToString("yyyy-MM-dd HH:mm:ss") + "|" + filePath);
            foreach (string entry in usrGetString(string.Empty, "dbView_RecentFiles").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The count includes the new entry, so at most 19 old entries are kept. Example:
                // with 20 stored entries and none for this path, the oldest one is dropped.
                if (!entry.Substring(entry.IndexOf('|') + 1).Equals(filePath, StringComparison.OrdinalIgnoreCase) && entries.Count < RECENT_FILE_MAX)
                {
                    entries.Add(entry);
                }
            }
            // Goes through usrSetString, so the write waits while IsImmediateExecute is false.
            usrSetString(string.Join("\n", entries.ToArray()), "dbView_RecentFiles");
        }

        #endregion
    }
}
