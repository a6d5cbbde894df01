/*
 * Static helpers used across the program. They open paths or URLs and start processes, build SQL
 * string literals and names that are safe for files or identifiers, read values out of
 * "key=value;" strings, render a DataTable as aligned text, and put text or HTML on the clipboard.
 * The methods do not depend on one another, except that the two DataTableToString overloads share
 * one body. No method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DaldaTra.Common
{
    public static class clsAppUtility
    {
        /// <summary>
        /// The most entries UpdateComboBoxHistory keeps in a combo box list. Older entries fall off
        /// the bottom.
        /// </summary>
        private const int COMBO_HISTORY_MAX = 25;

        /// <summary>Opens a folder, a file or a URL with the desktop's default program.</summary>
        public static void ShellExecute(string pathOrUrl)
        {
            // On Unix the path goes to xdg-open in quotes, so a path with blanks stays one
            // argument. Elsewhere the operating system shell resolves the program from the file
            // type or URL scheme.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + pathOrUrl + "\"") { UseShellExecute = false });
            }
            else
            {
                Process.Start(new ProcessStartInfo(pathOrUrl) { UseShellExecute = true });
            }
        }

        public static void StartProcess(string exe, string arguments)
        {
            Process.Start(new ProcessStartInfo(exe, arguments) { UseShellExecute = false });
        }

        /// <summary>An SQL string literal: the text in single quotes, quotes doubled.</summary>
        public static string DelimitString(string text)
        {
            // Null becomes two quotes. For example, O'Brien becomes 'O''Brien'.
            return "'" + (text ?? string.Empty).Replace("'", "''") + "'";
        }

        public static string SafeFileName(string name)
        {
            // Each character the platform forbids in file names becomes an underscore.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // These characters are also replaced even where the platform allows them, so the name
            // holds on Windows as well.
            foreach (char c in new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' })
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        public static string ColorToHex(Color color)
        {
            // Alpha is dropped. For example, R 255, G 128, B 0 gives "#FF8000".
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>An identifier made of letters, digits and underscores only.</summary>
        public static string CleanseIdentifier(string identifier)
        {
            // Trimming happens first, so outer blanks vanish instead of turning into underscores.
            // For example, " 2nd col " becomes "2nd_col".
            string result = Regex.Replace(identifier.Trim(), @"[^A-Za-z0-9_]", "_");
            // A leading digit gets an underscore in front, so "2nd_col" becomes "_2nd_col". An
            // empty result stays empty.
            if (result.Length > 0 && char.IsDigit(result[0]))
            {
                result = "_" + result;
            }
            return result;
        }

        /// <summary>The value of key in a "key=value;key=value" string, or an empty string.</summary>
        public static string GetKvpValue(string connectionString, string key)
        {
            foreach (string pair in connectionString.Split(';'))
            {
                int pos = pair.IndexOf('=');
                // Only the first '=' splits a pair, so a value that itself holds '=' is kept
                // whole. A pair with no name before '=' is skipped, and key names match regardless
                // of case.
                if (pos > 0 && pair.Substring(0, pos).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    // Surrounding blanks and double quotes are stripped. For example, Database =
                    // "db" returns db. The first matching pair wins.
                    return pair.Substring(pos + 1).Trim().Trim('"');
                }
            }
            return string.Empty;
        }

        public static string DataTableToString(DataTable dataTable, bool isIncludeHeader)
        {
            return DataTableToString(dataTable, isIncludeHeader, isIncludeHeader);
        }

        /// <summary>The table as fixed-width text, a column's width being its longest value.</summary>
        public static string DataTableToString(DataTable dataTable, bool isIncludeHeader, bool isIncludeDivider)
        {
            int[] widths = new int[dataTable.Columns.Count];
            for (int c = 0; c < dataTable.Columns.Count; c++)
            {
                // With a header the starting width is the column name's length. For example, a
                // column "Id" holding 1 and 100 gets width 3.
                widths[c] = isIncludeHeader ? dataTable.Columns[c].ColumnName.Length : 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    widths[c] = Math.Max(widths[c], row[c].ToString().Length);
                }
            }

            StringBuilder sb = new StringBuilder();
            List<string> cells = new List<string>();
            if (isIncludeHeader)
            {
                for (int c = 0; c < widths.Length; c++) { cells.Add(dataTable.Columns[c].ColumnName.PadRight(widths[c])); }
                // Cells are two spaces apart. Trailing padding is trimmed from each text line.
                sb.AppendLine(string.Join("  ", cells.ToArray()).TrimEnd());
            }
            if (isIncludeDivider)
            {
                cells.Clear();
                for (int c = 0; c < widths.Length; c++) { cells.Add(new string('-', widths[c])); }
                // The divider is not trimmed, so its dashes run the full width of the last column.
                sb.AppendLine(string.Join("  ", cells.ToArray()));
            }
            foreach (DataRow row in dataTable.Rows)
            {
                cells.Clear();
                for (int c = 0; c < widths.Length; c++) { cells.Add(row[c].ToString().PadRight(widths[c])); }
                sb.AppendLine(string.Join("  ", cells.ToArray()).TrimEnd());
            }
            // Only the final line break is removed. An empty table without header or divider gives
            // an empty string.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        public static void SetClipboardText(string text)
        {
            // Clipboard.SetText rejects null and empty text, so the call is skipped in those
            // cases.
            if (string.IsNullOrEmpty(text)) { return; }
            Clipboard.SetText(text);
        }

        /// <summary>Puts an HTML fragment on the clipboard in the clipboard's HTML format, and as text.</summary>
        public static void SetClipboardHTML(string html)
        {
            if (string.IsNullOrEmpty(html)) { return; }

            const string header = "Version:0.9\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
            const string pre = "<html><body>\r\n<!--StartFragment-->";
            const string post = "<!--EndFragment-->\r\n</body></html>";
            // The header is ASCII of fixed length, because each offset is padded to ten digits.
            // Its length formatted with zeros is therefore its length with the real numbers.
            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            int startHtml = headerLength;
            // The offsets count UTF-8 bytes, not characters. Text outside ASCII would otherwise
            // shift the fragment markers.
            int startFragment = startHtml + Encoding.UTF8.GetByteCount(pre);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(html);
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(post);

            DataObject data = new DataObject();
            data.SetData(DataFormats.Html, string.Format(header, startHtml, endHtml, startFragment, endFragment) + pre + html + post);
            data.SetData(DataFormats.Text, html);
            // Passing true keeps the data on the clipboard after the program exits.
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>Moves text to the top of the combo box's list, keeping the list short.</summary>
        public static void UpdateComboBoxHistory(ComboBox comboBox, string text)
        {
            // Empty text is ignored. Null text throws here.
            if (text.Length == 0) { return; }
            // FindStringExact ignores case, so "abc" replaces an entry "ABC" instead of being
            // added next to it.
            int index = comboBox.FindStringExact(text);
            if (index >= 0)
            {
                comboBox.Items.RemoveAt(index);
            }
            comboBox.Items.Insert(0, text);
            // The oldest entries at the end are removed until at most COMBO_HISTORY_MAX remain.
            while (comboBox.Items.Count > COMBO_HISTORY_MAX)
            {
                comboBox.Items.RemoveAt(comboBox.Items.Count - 1);
            }
            comboBox.Text = text;
        }
    }
}
