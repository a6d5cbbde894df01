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
        private static Dictionary<string, string> _values;
        private static bool _isImmediateExecute = true;
        private const int RECENT_FILE_MAX = 20;

        public static string SettingsFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dbView");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string SettingsFile
        {
            get { return Path.Combine(SettingsFolder, "dbView.settings"); }
        }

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
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(SettingsFile))
                    {
                        foreach (string line in File.ReadAllLines(SettingsFile))
                        {
                            int pos = line.IndexOf('=');
                            if (pos > 0)
                            {
                                _values[line.Substring(0, pos)] = Unescape(line.Substring(pos + 1));
                            }
                        }
                    }
                }
                return _values;
            }
        }

        private static string Unescape(string value)
        {
            return value.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\\\", "\\");
        }

        private static void usrSave()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kvp in Values)
            {
                lines.Add(kvp.Key + "=" + kvp.Value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n"));
            }
            File.WriteAllLines(SettingsFile, lines.ToArray());
        }

        private static string GetString(string defaultValue, [CallerMemberName] string name = null)
        {
            string value;
            return Values.TryGetValue(name, out value) ? value : defaultValue;
        }

        private static void SetString(string value, [CallerMemberName] string name = null)
        {
            Values[name] = value ?? string.Empty;
            if (_isImmediateExecute) { usrSave(); }
        }

        private static bool GetBool(bool defaultValue, [CallerMemberName] string name = null)
        {
            return bool.Parse(GetString(defaultValue.ToString(), name));
        }

        private static int GetInt(int defaultValue, [CallerMemberName] string name = null)
        {
            return int.Parse(GetString(defaultValue.ToString(CultureInfo.InvariantCulture), name), CultureInfo.InvariantCulture);
        }

        private static decimal GetDecimal(decimal defaultValue, [CallerMemberName] string name = null)
        {
            return decimal.Parse(GetString(defaultValue.ToString(CultureInfo.InvariantCulture), name), CultureInfo.InvariantCulture);
        }

        private static DateTime GetDate(DateTime defaultValue, [CallerMemberName] string name = null)
        {
            return DateTime.Parse(GetString(defaultValue.ToString("s"), name), CultureInfo.InvariantCulture);
        }

        private static Color GetColor(Color defaultValue, [CallerMemberName] string name = null)
        {
            return ColorTranslator.FromHtml(GetString(ColorTranslator.ToHtml(defaultValue), name));
        }

        private static string Folder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            return folder;
        }

        // ---- application

        public static string Application_ExternalCompareUtility { get { return GetString(File.Exists("/usr/bin/meld") ? "/usr/bin/meld" : string.Empty); } set { SetString(value); } }
        public static string Application_ExternalTextEditor { get { return GetString(File.Exists("/usr/bin/gedit") ? "/usr/bin/gedit" : string.Empty); } set { SetString(value); } }
        public static string Application_TempDataFolder_DbView { get { return GetString(Folder("dbView_data")); } set { SetString(value); } }
        public static string Application_TempFileFolder_DbView { get { return GetString(Folder("dbView_files")); } set { SetString(value); } }

        public static Color Application_FieldColorNumberSKey { get { return GetColor(Color.DarkOrange); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberInteger { get { return GetColor(Color.Blue); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberNonInteger { get { return GetColor(Color.DarkCyan); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorDateTime { get { return GetColor(Color.DarkGreen); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorString { get { return GetColor(Color.Black); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorOther { get { return GetColor(Color.Purple); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberSKey_Inaccessible { get { return GetColor(Color.NavajoWhite); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberInteger_Inaccessible { get { return GetColor(Color.LightSteelBlue); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorNumberNonInteger_Inaccessible { get { return GetColor(Color.PaleTurquoise); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorDateTime_Inaccessible { get { return GetColor(Color.DarkSeaGreen); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorString_Inaccessible { get { return GetColor(Color.DarkGray); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Application_FieldColorOther_Inaccessible { get { return GetColor(Color.Thistle); } set { SetString(ColorTranslator.ToHtml(value)); } }

        // ---- editor

        public static string Editor_IndentString { get { return GetString("    "); } set { SetString(value); } }
        public static bool Editor_IsShowLineNumbers { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool Editor_IsAutoConvertTabsToSpaces { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool Editor_IsVirtualSpaceAtLineEndEnabled { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static int Editor_TabSize { get { return GetInt(4); } set { SetString(value.ToString()); } }

        // ---- query results

        public static string Query_FormatStringNumberWhole { get { return GetString("#,##0"); } set { SetString(value); } }
        public static string Query_FormatStringNumberReal { get { return GetString("#,##0.00##"); } set { SetString(value); } }
        public static string Query_FormatStringDateTime { get { return GetString("yyyy-MM-dd HH:mm:ss"); } set { SetString(value); } }
        public static string Query_NullValueString { get { return GetString("(null)"); } set { SetString(value); } }
        public static bool Query_IsFormatResultsNumberWhole { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool Query_IsFormatResultsNumberReal { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool Query_IsFormatResultsDateTime { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool Query_IsHighlightNullValues { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool Query_IsHighlightEmptyStrings { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool Query_IsHighlightWhitespace { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool Query_IsUseNullValueString { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static int Query_Timeout { get { return GetInt(0); } set { SetString(value.ToString()); } }
        public static Color Query_NullValueBackGroundColor { get { return GetColor(Color.LightYellow); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Query_EmptyStringBackGroundColor { get { return GetColor(Color.Lavender); } set { SetString(ColorTranslator.ToHtml(value)); } }
        public static Color Query_WhitespaceBackGroundColor { get { return GetColor(Color.MistyRose); } set { SetString(ColorTranslator.ToHtml(value)); } }

        // ---- copy special

        public static string CopySpecial_Format { get { return GetString("Fixed"); } set { SetString(value); } }
        public static bool CopySpecial_WrapColumnText { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static int CopySpecial_FixedWidthWrapLength { get { return GetInt(40); } set { SetString(value.ToString()); } }
        public static int CopySpecial_FixedWithColumnLength { get { return GetInt(2); } set { SetString(value.ToString()); } }
        public static bool CopySpecial_ColumnDividers { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool CopySpecial_RowDividers { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool CopySpecial_IncludeRowNumbers { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static int CopySpecial_HtmlFontSize { get { return GetInt(10); } set { SetString(value.ToString()); } }

        // ---- dbView

        public static string dbView_Application_LastSaveFolder { get { return GetString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); } set { SetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputFile { get { return GetString("model"); } set { SetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputFolder { get { return GetString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); } set { SetString(value); } }
        public static string dbView_Application_DataModelDiagram_OutputType { get { return GetString("svg"); } set { SetString(value); } }
        public static string dbView_Application_DataModelDiagram_LayoutEngine { get { return GetString("dot"); } set { SetString(value); } }
        public static string dbView_Application_DataModelDiagram_LayoutDirection { get { return GetString("LR"); } set { SetString(value); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeKeyIndicators { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_Application_DataModelDiagram_IsIncludeColumnNullability { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeKeys { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeDatatypes { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_Application_VisioShape_IsIncludeNulls { get { return GetBool(false); } set { SetString(value.ToString()); } }

        public static bool dbView_CollapseOutliningOnDocumentLoad { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_ConfirmActionQueries { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_WrapActionQueriesInTransaction { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_ResultIsAutoPivot { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static int dbView_ResultAutoPivot_MaxRowCount { get { return GetInt(1); } set { SetString(value.ToString()); } }
        public static int dbView_MaxPivotColumns { get { return GetInt(100); } set { SetString(value.ToString()); } }
        public static int dbView_ArrangeColumns_LastWidth { get { return GetInt(400); } set { SetString(value.ToString()); } }
        public static int dbView_ArrangeColumns_LastHeight { get { return GetInt(500); } set { SetString(value.ToString()); } }
        public static int dbView_frmDatabaseFilter_Width { get { return GetInt(500); } set { SetString(value.ToString()); } }
        public static int dbView_frmDatabaseFilter_Height { get { return GetInt(400); } set { SetString(value.ToString()); } }

        public static bool dbView_DatabaseExplorerCopyFullObjectName { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static decimal dbView_DatabaseExplorerFontSize { get { return GetDecimal(9m); } set { SetString(value.ToString(CultureInfo.InvariantCulture)); } }
        public static bool dbView_DatabaseIsLoadAncillaryObjects { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_DatabaseIsLoadSnowflakeConstraints { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_DatabaseIsLoadInaccessibleObjects { get { return GetBool(true); } set { SetString(value.ToString()); } }

        public static string dbView_SearchLog_Regex_Connection { get { return GetString(string.Empty); } set { SetString(value); } }
        public static string dbView_SearchLog_Regex_SQL { get { return GetString(string.Empty); } set { SetString(value); } }
        public static bool dbView_SearchLog_Option_IsIgnoreCase { get { return GetBool(true); } set { SetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsMultiLine { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsSingleLine { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_SearchLog_Option_IsIgnorePatternWhitespace { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_SearchLog_IsSearchFrom { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static bool dbView_SearchLog_IsSearchTo { get { return GetBool(false); } set { SetString(value.ToString()); } }
        public static decimal dbView_SearchLog_RowLimit { get { return GetDecimal(100m); } set { SetString(value.ToString(CultureInfo.InvariantCulture)); } }
        public static DateTime dbView_SearchLog_SearchFromDate { get { return GetDate(DateTime.Today); } set { SetString(value.ToString("s")); } }
        public static DateTime dbView_SearchLog_SearchToDate { get { return GetDate(DateTime.Today); } set { SetString(value.ToString("s")); } }

        /// <summary>The explorer's saved filters, one "id|name|pattern" line each.</summary>
        public static string dbView_DatabaseFilters { get { return GetString(string.Empty); } set { SetString(value); } }

        // ---- recent files: newest first, "yyyy-MM-dd HH:mm:ss|path" separated by new lines

        public static List<string> dbView_RecentFiles
        {
            get
            {
                List<string> files = new List<string>();
                foreach (string entry in GetString(string.Empty, "dbView_RecentFiles").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    files.Add(entry.Substring(entry.IndexOf('|') + 1));
                }
                return files;
            }
        }

        public static void dbView_RecentFileInsertUpdate(DateTime when, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            List<string> entries = new List<string>();
            entries.Add(when.ToString("yyyy-MM-dd HH:mm:ss") + "|" + filePath);
            foreach (string entry in GetString(string.Empty, "dbView_RecentFiles").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!entry.Substring(entry.IndexOf('|') + 1).Equals(filePath, StringComparison.OrdinalIgnoreCase) && entries.Count < RECENT_FILE_MAX)
                {
                    entries.Add(entry);
                }
            }
            SetString(string.Join("\n", entries.ToArray()), "dbView_RecentFiles");
        }
    }
}
