/*
 * Serves as the app-wide hub: it holds shared constants and state (the main form, the result row
 * cap, the grid comparison slots and a shared column search form), hands file, query and result
 * commands to the main form, and exports grid data. The three export methods follow one path. Each
 * copies the grid's current view with its sort and filter applied, drops the hidden columns and
 * appends the sort and filter to the log. Each then asks the user for a target and writes the data
 * plus the log as tab-delimited text, an Excel workbook or a SQLite table. The grid comparison
 * needs both sides stored in the static fields before RunDataGridComparison runs.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.Database;
using DaldaTra.SQL;
using WeifenLuo.WinFormsUI.Docking;
using OfficeOpenXml;
using OfficeOpenXml.Style;

using dbView.Components.Database;
using dbView.Database;
using dbView.Components.Documents;

namespace dbView
{
    /// <summary>
    /// All members are static, so values such as AppForm, MaxRowsToLoad and the comparison slots
    /// are shared by every caller in the process.
    /// </summary>
    public static class clsApp
    {
        public static bool IsDebug = false;
        /// <summary>
        /// A 24-hour clock with milliseconds, written as four-digit year, month, day, then time.
        /// The tab-delimited export uses it for DateTime cells.
        /// </summary>
        public const string FORMAT_STRING_DATETIME = "yyyy-MM-dd HH:mm:ss.fff";
        /// <summary>
        /// #,##0 groups thousands and rounds away decimals, so 1234567.8 formats as 1,234,568. The
        /// two-decimal form below gives 1,234,567.80.
        /// </summary>
        public const string FORMAT_STRING_NUMBER = "#,##0";
        public const string FORMAT_STRING_NUMBER2 = "#,##0.00";

        /// <summary>
        /// A single shared instance of the column search form. It stays null until something
        /// assigns it.
        /// </summary>
        public static frmDatabaseColumnSearch DataBaseColumnSearchForm = null;

        // Simple general purpose app level methods and fields.

        public static string AppName
        {
            get { return "dbView"; }
        }

        private static frmMain _appForm;
        /// <summary>
        /// Set once the main form exists. The forwarding members below dereference it without a
        /// null check, so they must not run before it is assigned.
        /// </summary>
        public static frmMain AppForm
        {
            get { return _appForm; }
            set { _appForm = value; }
        }

        /// <summary>
        /// Returns true only when the configured path is non-empty and names an existing file.
        /// Otherwise it shows an info box pointing to the Options form and returns false, so
        /// callers can simply return.
        /// </summary>
        public static bool ExternalCompareUtilityDefined()
        {
            if (clsAppSettings.Application_ExternalCompareUtility.Equals(string.Empty) ||
                !File.Exists(clsAppSettings.Application_ExternalCompareUtility))
            {
                // external compare program doesn't exist - alert

                AppMessageBoxInfo("Invalid or missing file comparison utility. \n\nPlease select a file comparison utility on Application tab of Options form");
                return false;
            }

            return true;
        }

        public static void AppMessageBoxInfo(string msg)
        {
            MessageBox.Show(msg, clsApp.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void AppMessageBoxError(string msg)
        {
            MessageBox.Show(msg, clsApp.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void AppMessageBoxToDo(string msg)
        {
            MessageBox.Show(msg, "Not Yet Implemented", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns the button the user clicked. The export methods compare the result with
        /// DialogResult.Yes and treat anything else as no.
        /// </summary>
        public static DialogResult AppMessageBoxYesNo(string msg, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(msg, clsApp.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        // Database Methods

        public static frmDatabase ActiveDatabaseForm
        {
            get { return AppForm.appActiveDatabase; }
        }

        public static clsDatabase ActiveDatabase
        {
            // Yields null when no database form is active, instead of throwing on the missing
            // form.
            get { return ActiveDatabaseForm == null ? null : ActiveDatabaseForm.usrDatabase; }
        }

        public static IDocument ActiveFile
        {
            get { return AppForm.appActiveFile; }
        }

        /// <summary>
        /// The members from here through FileCloseAll only pass their arguments to the main form's
        /// app-prefixed method of the same name, so their behaviour is defined there.
        /// </summary>
        public static void ExecuteCurrentQuery()
        {
            AppForm.appExecuteCurrentQuery();
        }

        public static void ExecuteQueryAsProfile(string sql)
        {
            AppForm.appExecuteQueryAsProfile(sql);
        }

        public static void ExecuteCurrentQueryAsProfile()
        {
            AppForm.appExecuteCurrentQueryAsProfile();
        }

        public static void ExecuteQuery(clsSQLStatementSet sqlStmtSet, string connectionString, bool isLogResults, OdbcConnection snowflakeConnection)
        {
            AppForm.appExecuteQuery(sqlStmtSet, connectionString, isLogResults, snowflakeConnection);
        }

        public static void ExecuteQuery(clsSQLStatementSet sqlStmtSet, bool isLogResults)
        {
            AppForm.appExecuteQuery(sqlStmtSet, isLogResults);
        }

        public static void ExecuteDedicatedQuery(clsSQLStatementSet sqlStmtSet, string connectionString, bool isLogResults, string name, OdbcConnection snowflakeConnection)
        {
            AppForm.appExecuteDedicatedQuery(sqlStmtSet, connectionString, isLogResults, name, snowflakeConnection);
        }

        public static void ResultsShowDataTable(string name, DataTable datatable, string log)
        {
            AppForm.appResultsShowDataTable(name, datatable, log);
        }

        public static void ResultsShowHtml(string name, string html)
        {
            AppForm.appResultsShowHtml(name, html);
        }

        public static void ResultsShowText(string name, string text)
        {
            AppForm.appResultsShowText(name, text);
        }

        public static void StartResultManager()
        {
            AppForm.appStartResultManager();
        }

        public static void RevealDatabases()
        {
            AppForm.appRevealDatabases();
        }

        public static void RevealResults()
        {
            AppForm.appRevealResults();
        }

        public static void FileNewQueryBuilder()
        {
            AppForm.appFileNewQueryBuilder();
        }

        public static void FileNewModelBuilder()
        {
            AppForm.appFileNewModelBuilder();
        }

        public static void FileNew(string content)
        {
            AppForm.appFileNew(content);
        }

        public static void FileNew()
        {
            AppForm.appFileNew();
        }

        public static void FileOpen()
        {
            AppForm.appFileOpen();
        }

        public static void FileOpenRecent()
        {
            AppForm.appFileOpenRecent();
        }

        public static void FileOpen(string filePath)
        {
            AppForm.appFileOpen(filePath);
        }

        public static void FileClose()
        {
            AppForm.appFileClose();
        }

        public static void FileCloseAll(bool isKeepActiveDocumentOpen)
        {
            AppForm.appFileCloseAll(isKeepActiveDocumentOpen);
        }

        public static void FileSave()
        {
            // Does nothing when no document is active. After the save, the document's current path
            // is recorded in the recent-file list with the current time.
            if (ActiveFile == null) { return; }
            ActiveFile.usrSave();

            // add to recent file list
            try
            {
                // A failure while updating the recent-file list is swallowed, so it cannot turn a
                // finished save into an error.
                clsAppSettings.dbView_RecentFileInsertUpdate(DateTime.Now, ActiveFile.usrFilePath);
            }
            catch { }
        }

        public static void FileSaveAs()
        {
            if (ActiveFile == null) { return; }
            // Same as FileSave except the document may choose a new path first. The path recorded
            // is whatever usrFilePath holds after usrSaveAs returns.
            ActiveFile.usrSaveAs();

            // add to recent file list
            try
            {
                clsAppSettings.dbView_RecentFileInsertUpdate(DateTime.Now, ActiveFile.usrFilePath);
            }
            catch { }
        }

        // any types, other than IDocument, do not support usrFilePath and usrSave()
        public static void FileSaveAll()
        {
            // Walks the open dock contents in the order the main form returns them. Only contents
            // that implement IDocument are saved and recorded.
            foreach (IDockContent dockContent in Documents)
            {
                DockContent dc = (DockContent)dockContent;

                if (dc is IDocument)
                {
                    IDocument d = (IDocument)dc;

                    // Each of these three checks ends the whole method, not just this document. A
                    // save returning false, a document still marked modified, or one with no path
                    // leaves every later document unsaved and unrecorded.
                    if (!d.usrSave()) { return; }
                    if (d.usrIsModified) { return; }
                    if (d.usrFilePath == null) { return; }

                    // add to recent file list
                    try
                    {
                        clsAppSettings.dbView_RecentFileInsertUpdate(DateTime.Now, d.usrFilePath);
                    }
                    catch { }
                }
            }
        }

        public static IEnumerable<IDockContent> Documents
        {
            get { return AppForm.appDocuments; }
        }

        public static string NewDocumentName
        {
            get { return "Untitled"; }
        }

        /// <summary>
        /// Default cap on loaded result rows. MAX_ROWS_TO_LOAD_UNLIMITED, -1, is the value meaning
        /// no cap, since no real row count is negative.
        /// </summary>
        private static int _maxRowsToLoad = 2500;

        public const int MAX_ROWS_TO_LOAD_UNLIMITED = -1;

        public static int MaxRowsToLoad
        {
            get { return _maxRowsToLoad; }
            set { _maxRowsToLoad = value; }
        }

        public static void SetSelectedDatabase()
        {
            AppForm.appSetSelectedDatabase();
        }

        public static void RunDataGridComparison()
        {
            // Works on the grids and names stored in the DataGridComparison fields. Each grid is
            // written as a CSV into the dbView temp folder, and the two files are then opened in
            // the external compare utility.
            if (!clsApp.ExternalCompareUtilityDefined()) { return; }

            // The names become file names, so they are made file-safe first. The trimmed,
            // lower-case comparison then stops both sides from writing to the same CSV; for
            // example, 'Orders' and 'orders ' are rejected as equal.
            DataGridComparisonLeftSideName = clsAppUtility.SafeFileName(DataGridComparisonLeftSideName);
            DataGridComparisonRightSideName = clsAppUtility.SafeFileName(DataGridComparisonRightSideName);

            if (DataGridComparisonLeftSideName.Trim().ToLower() == DataGridComparisonRightSideName.Trim().ToLower())
            {
                AppMessageBoxInfo(string.Format("Left and right names must be unique: '{0}'", DataGridComparisonLeftSideName));
                // Returning here leaves both sides stored, unlike the success path, which clears
                // them.
                return;
            }

            string tempFileName1 = string.Format(@"{0}\{1}.csv", clsAppSettings.Application_TempDataFolder_DbView, DataGridComparisonLeftSideName);
            string tempFileName2 = string.Format(@"{0}\{1}.csv", clsAppSettings.Application_TempDataFolder_DbView, DataGridComparisonRightSideName);

            // One definition is reused for both files. It uses comma separators and a header row,
            // and wraps text, boolean and date values in double quotes, so both CSVs share one
            // layout.
            clsExportToFileDefinition exportDefinition = new clsExportToFileDefinition();
            exportDefinition.LineDelimiter = Environment.NewLine;
            exportDefinition.FieldDelimiter = ",";
            exportDefinition.IncludeFieldNamesOnFirstRow = true;
            exportDefinition.TextQualifier = "\"";
            exportDefinition.BooleanQualifier = exportDefinition.TextQualifier;
            exportDefinition.DateTimeQualifier = exportDefinition.TextQualifier;

            exportDefinition.BooleanTrueValueString = "True";
            exportDefinition.BooleanFalseValueString = "False";

            exportDefinition.FileName = tempFileName1;
            DataGridComparisonLeftSide.DataTableToFile(exportDefinition);

            exportDefinition.FileName = tempFileName2;
            DataGridComparisonRightSide.DataTableToFile(exportDefinition);

            // Each path is wrapped in double quotes, so folder or file names containing spaces
            // stay single arguments to the utility.
            clsAppUtility.StartProcess(clsAppSettings.Application_ExternalCompareUtility, string.Format(@"""{0}"" ""{1}""", tempFileName1, tempFileName2));

            // Clearing the slots means the next comparison needs both sides chosen again.
            DataGridComparisonLeftSide = null;
            DataGridComparisonLeftSideName = string.Empty;
            DataGridComparisonRightSide = null;
            DataGridComparisonRightSideName = string.Empty;
        }


        /// <summary>
        /// Comparison slots shared through this static class. RunDataGridComparison reads them and
        /// resets them after launching the utility.
        /// </summary>
        public static sbDataGridView DataGridComparisonLeftSide = null;
        public static sbDataGridView DataGridComparisonRightSide = null;
        public static string DataGridComparisonLeftSideName = string.Empty;
        public static string DataGridComparisonRightSideName = string.Empty;

        public static void OpenFileInTextEditor(string fileName)
        {
            // Because && binds tighter than ||, the editor is rejected when the setting is empty,
            // or when it names no existing file and is also not the bare name UEdit32.exe. That
            // bare name is passed to StartProcess as is.
            if (clsAppSettings.Application_ExternalTextEditor.Equals(string.Empty) ||
                !File.Exists(clsAppSettings.Application_ExternalTextEditor) && clsAppSettings.Application_ExternalTextEditor != "UEdit32.exe")
            {
                // text editor doesn't exist - alert
                AppMessageBoxInfo("Invalid or missing external text editor. \n\nPlease select an 'External Text Editor' utility on Application tab of Options form");
                return;
            }

            clsAppUtility.StartProcess(clsAppSettings.Application_ExternalTextEditor, fileName);
        }

        // move result display to app level so we can avoid external dependencies

        public static void SaveDataTableToTabDelimitedFile(string name, DataGridView dgvData, string log)
        {
            // take care of any dataview filtering/sorting

            DataTable dt = ((DataTable)dgvData.DataSource).DefaultView.ToTable();

            DataView dv = dt.DefaultView;

            // dt is a copy of the grid's default view, so it holds the rows in the displayed sort
            // order and only those passing the filter. Hidden columns are removed from the last
            // index down, so a removal never shifts a column not yet checked. Grid column i is
            // paired with dt column i, so the grid's columns are expected to match the table's in
            // order.
            for (int i = dgvData.ColumnCount - 1; i >= 0; i--)
            {
                if (!dgvData.Columns[i].Visible)
                {
                    dt.Columns.RemoveAt(i);
                }
            }

            // Sort and filter are read from the source table's view rather than the copy, so the
            // log records what the user had applied.
            log += "\nSort  : " + ((DataTable)dgvData.DataSource).DefaultView.Sort;
            log += "\nFilter: " + ((DataTable)dgvData.DataSource).DefaultView.RowFilter;

            // This is only the suggested name. The dialog's choice replaces it, and the chosen
            // folder is stored as the next starting folder.
            string fileName = clsAppUtility.SafeFileName(name) + ".txt";

            // prompt for location

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.FileName = fileName;
                dlg.InitialDirectory = clsAppSettings.dbView_Application_LastSaveFolder;
                dlg.Title = "Save '" + name + "' as tab-delimited text file";
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;
                dlg.OverwritePrompt = true;
                dlg.DefaultExt = "txt";
                dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dlg.RestoreDirectory = true;
                dlg.ValidateNames = true;

                if (dlg.ShowDialog(AppForm) != DialogResult.OK) { return; }

                clsAppSettings.dbView_Application_LastSaveFolder = (new FileInfo(dlg.FileName)).DirectoryName;
                fileName = dlg.FileName;
            }

            // write the file

            FileInfo fi = new FileInfo(fileName);
            // Clearing attributes first lets File.Delete remove a read-only file. The dialog has
            // already asked before overwriting.
            if (fi.Exists)
            {
                fi.Attributes = FileAttributes.Normal;
                File.Delete(fi.FullName);
            }

            // The log is written beside the data with .log appended to the full name, so
            // Orders.txt gets Orders.txt.log. Any old log is removed the same way.
            FileInfo fiLog = new FileInfo(fileName + ".log");
            if (fiLog.Exists)
            {
                fiLog.Attributes = FileAttributes.Normal;
                File.Delete(fiLog.FullName);
            }

            using (StreamWriter sw = new StreamWriter(fi.FullName, false))
            {
                // Header row: column names separated by tab characters (char 9), with no leading
                // or trailing tab.
                for (int cols = 0; cols < dt.Columns.Count; cols++)
                {
                    if (cols > 0)
                    {
                        sw.Write((char)9);
                    }
                    sw.Write(dt.Columns[cols].ColumnName);
                }
                sw.WriteLine();

                foreach (DataRow row in dt.Rows)
                {
                    for (int cols = 0; cols < dt.Columns.Count; cols++)
                    {
                        if (cols > 0)
                        {
                            sw.Write((char)9);
                        }
                        // A DBNull cell writes nothing and leaves two adjacent tabs, which keeps
                        // the later values under their headers.
                        if (row[cols] != DBNull.Value)
                        {
                            // format dates and times in more consumable 24-hour format
                            if (dt.Columns[cols].DataType == Type.GetType("System.DateTime"))
                            {
                                sw.Write(((DateTime)row[cols]).ToString(FORMAT_STRING_DATETIME));
                            }
                            else
                            {
                                sw.Write(row[cols].ToString());
                            }
                        }
                    }
                    sw.WriteLine();
                }
            }

            // write the log 

            using (StreamWriter sw = new StreamWriter(fiLog.FullName, false))
            {
                sw.WriteLine(log);
            }

            // prompt to view output?

            DialogResult res = AppMessageBoxYesNo("Done exporting '" + name + "' to '" + fi.FullName + "'\n\nOpen folder?", MessageBoxDefaultButton.Button1);

            // Yes opens the containing folder, not the file itself.
            if (res == DialogResult.Yes)
            {
                clsAppUtility.ShellExecute(fi.DirectoryName);
            }
        }


        public static void SaveDataTableToExcelFile(string name, DataGridView dgvData, string log)
        {
            // Uses the same view copy and hidden-column removal as the text export. The user then
            // picks a workbook, a sheet name and whether to copy cell formatting, and the data
            // sheet and its log sheet are replaced in that workbook.
            DataTable dt = ((DataTable)dgvData.DataSource).DefaultView.ToTable();

            DataView dv = dt.DefaultView;

            for (int i = dgvData.ColumnCount - 1; i >= 0; i--)
            {
                if (!dgvData.Columns[i].Visible)
                {
                    dt.Columns.RemoveAt(i);
                }
            }

            log += "\n\nSort  : " + ((DataTable)dgvData.DataSource).DefaultView.Sort;
            log += "\n\nFilter: " + ((DataTable)dgvData.DataSource).DefaultView.RowFilter;

            // prompt for location


            string tableName = name.Trim();
            string fileName = string.Empty;
            bool isSaveFormatting = false;

            using (frmExcelTableSelectionDialog dlg = new frmExcelTableSelectionDialog(tableName))
            {
                dlg.Text = "Export '" + tableName + "' Results to Excel File";
                if (dlg.ShowDialog(AppForm) != DialogResult.OK) { return; }

                fileName = dlg.usrFile;
                tableName = dlg.usrTable;
                isSaveFormatting = dlg.usrIsSaveFormatting;
            }

            // The log sheet name comes from the chosen sheet name, so Orders gives 'Orders (log)'.
            string logName = tableName + " (log)";

            // write the file

            try
            {
                AppForm.usrStatusShowBusy("Saving " + fileName);

                FileInfo fi = new FileInfo(fileName);

                // EPPlus opens the file when it exists and starts an empty workbook otherwise, so
                // sheets with other names in an existing workbook survive the export.
                using (ExcelPackage pckge = new ExcelPackage(fi))
                {
                    // Makes Worksheets[i] zero-based, so the index loops below run from Count-1
                    // down to 0. Cell and column addresses stay 1-based.
                    pckge.Compatibility.IsWorksheets1Based = false;

                    // Deletes an existing sheet whose name matches ignoring case, so Add does not
                    // meet a duplicate name. The loop stops after the first match found from the
                    // end.
                    for (int i = pckge.Workbook.Worksheets.Count - 1; i >= 0; i--)
                    {
                        if (pckge.Workbook.Worksheets[i].Name.ToLower() == tableName.ToLower())
                        {
                            pckge.Workbook.Worksheets.Delete(i);
                            break;
                        }
                    }

                    ExcelWorksheet shTable = pckge.Workbook.Worksheets.Add(tableName);
                    // Writes the header into row 1 and the data from row 2. That is why data cells
                    // below use rr + 2 and cc + 1; for example, dt row 0, column 0 lands in cell
                    // (2, 1).
                    shTable.Cells.LoadFromDataTable(dt, true);

                    // Header cells get bold text, a light solid fill and thin borders on all four
                    // sides.
                    for (int cc = 0; cc < dt.Columns.Count; cc++)
                    {
                        shTable.Cells[1, cc + 1].Style.Font.Bold = true;
                        shTable.Cells[1, cc + 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        shTable.Cells[1, cc + 1].Style.Fill.BackgroundColor.SetColor(Color.WhiteSmoke);
                        shTable.Cells[1, cc + 1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        shTable.Cells[1, cc + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        shTable.Cells[1, cc + 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        shTable.Cells[1, cc + 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        shTable.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Top;

                        // columns are 1 indexed, 

                        if (dgvData.Columns[dt.Columns[cc].ColumnName].InheritedStyle.Font.Name == "Consolas") // the grid column of the same name: hidden ones are not in dt
                        {
                            shTable.Column(cc + 1).Style.Font.SetFromFont(new Font(new FontFamily("Consolas"), 11));
                        }
                    }

                    // Optional per-cell copy. Every data cell gets thin borders, and a cell whose
                    // grid style has a back colour set gets that colour as a solid fill. Grid
                    // cells are found by column name and row index rr, pairing dt row rr with grid
                    // row rr.
                    if (isSaveFormatting)
                    {
                        for (int rr = 0; rr < dt.Rows.Count; rr++)
                        {
                            for (int cc = 0; cc < dt.Columns.Count; cc++)
                            {
                                shTable.Cells[rr + 2, cc + 1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                shTable.Cells[rr + 2, cc + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                shTable.Cells[rr + 2, cc + 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                shTable.Cells[rr + 2, cc + 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;

                                if (dgvData[dt.Columns[cc].ColumnName, rr].Style.BackColor != Color.Empty)
                                {
                                    shTable.Cells[rr + 2, cc + 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    shTable.Cells[rr + 2, cc + 1].Style.Fill.BackgroundColor.SetColor(dgvData[dt.Columns[cc].ColumnName, rr].Style.BackColor);
                                }
                            }
                        }
                    }


                    // Applies an Excel number format to whole DateTime columns, matching
                    // FORMAT_STRING_DATETIME's layout in Excel's notation, where minutes are mm
                    // and fractional seconds are .000.
                    for (int ii = 0; ii < dt.Columns.Count; ii++)
                    {
                        if (dt.Columns[ii].DataType.FullName == "System.DateTime")
                        {
                            shTable.Column(ii + 1).Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss.000";
                        }
                    }

                    // Column widths fit their content but stay between 12 and 100. FreezePanes(2,
                    // 1) keeps row 1, the header, in view without freezing any column.
                    shTable.Cells.AutoFitColumns(12, 100);
                    shTable.View.FreezePanes(2, 1);
                    // The sheet is protected so values can't be edited, while formatting,
                    // auto-filter and cell selection stay allowed. No password is set here.
                    shTable.Protection.AllowFormatColumns = true;
                    shTable.Protection.AllowFormatRows = true;
                    shTable.Protection.AllowFormatCells = true;
                    shTable.Protection.AllowAutoFilter = true;
                    shTable.Protection.AllowSelectLockedCells = true;
                    shTable.Protection.AllowSelectUnlockedCells = true;
                    shTable.Protection.IsProtected = true;

                    // Moves the data sheet to the front. Its log sheet is placed right after it
                    // further down.
                    pckge.Workbook.Worksheets.MoveToStart(shTable.Name);

                    // Same replace-by-name step for the log sheet, matched ignoring case.
                    for (int i = pckge.Workbook.Worksheets.Count - 1; i >= 0; i--)
                    {
                        if (pckge.Workbook.Worksheets[i].Name.ToLower() == logName.ToLower())
                        {
                            pckge.Workbook.Worksheets.Delete(i);
                            break;
                        }
                    }

                    ExcelWorksheet shLog = pckge.Workbook.Worksheets.Add(logName);

                    // Each log line goes into its own row in column A, starting at row 1. ReadLine
                    // returning null marks the end of the text.
                    int rowNum = 1;
                    using (StringReader sr = new StringReader(log))
                    {
                        while (true)
                        {
                            string line = sr.ReadLine();
                            if (line == null) { break; }
                            shLog.Cells[rowNum++, 1].Value = line;
                        }
                    }

                    shLog.Cells.Style.Font.Name = "Consolas";
                    shLog.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                    shLog.Protection.AllowFormatColumns = true;
                    shLog.Protection.AllowFormatRows = true;
                    shLog.Protection.AllowFormatCells = true;
                    shLog.Protection.AllowAutoFilter = true;
                    shLog.Protection.AllowSelectLockedCells = true;
                    shLog.Protection.AllowSelectUnlockedCells = true;
                    shLog.Protection.IsProtected = true;

                    pckge.Workbook.Worksheets.MoveAfter(shLog.Name, shTable.Name);

                    pckge.Save();
                }

                // The busy status is cleared on both the success path and the error path.
                AppForm.usrStatusClear();

                DialogResult res = AppMessageBoxYesNo("[" + name + "] saved as Excel workbook: " + fi.FullName + "\n\n Open in Excel ?", MessageBoxDefaultButton.Button1);

                if (res == DialogResult.Yes)
                {
                    clsAppUtility.ShellExecute(fi.FullName);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, building or saving the workbook lands here and is
                // shown as an error message instead of propagating.
                AppForm.usrStatusClear();
                AppMessageBoxError("Error: " + ex.Message);
            }
        }

        public static void SaveDataTableToSqliteTable(string name, DataGridView dgvData, string log)
        {
            // take care of any dataview filtering/sorting

            string tableName = name.Trim();
            string fileName = string.Empty;

            // Same view copy and hidden-column removal as the other exports. The data then goes
            // into a SQLite file the user picks, as a freshly created table plus two log tables.
            DataTable dt = ((DataTable)dgvData.DataSource).DefaultView.ToTable();

            DataView dv = dt.DefaultView;

            for (int i = dgvData.ColumnCount - 1; i >= 0; i--)
            {
                if (!dgvData.Columns[i].Visible)
                {
                    dt.Columns.RemoveAt(i);
                }
            }

            log += "\n\nSort  : " + ((DataTable)dgvData.DataSource).DefaultView.Sort;
            log += "\n\nFilter: " + ((DataTable)dgvData.DataSource).DefaultView.RowFilter;

            // prompt for file and table name

            using (frmSQLiteTableSelectionDialog dlg = new frmSQLiteTableSelectionDialog(tableName))
            {
                dlg.Text = "Export '" + tableName + "' Results to SQLite Database";

                if (dlg.ShowDialog(AppForm) != DialogResult.OK) { return; }

                fileName = dlg.usrFile;
                tableName = dlg.usrTable;
            }

            string connectionString = clsDb.BuildConnectionStringSQLite(fileName, false);

            // create table and populate code

            using (IDbConnection conn = clsDb.GetDbConnection(connectionString))
            {
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    string sql = string.Empty;

                    // a log table

                    string dbview_import_log_table_name = "dbview_import_log";
                    StringBuilder sb = new StringBuilder();

                    // dbview_import_log is created only if missing and gains one row per export,
                    // so it keeps a history of every export into this file.
                    sb.AppendLine("create table if not exists " + dbview_import_log_table_name + " (");
                    sb.AppendLine("   ts                     datetime");
                    sb.AppendLine("  ,src_connection_tx      text");
                    sb.AppendLine("  ,command_tx             text");
                    sb.AppendLine("  ,src_row_count          int");
                    sb.AppendLine("  ,tgt_table              text");
                    sb.AppendLine("  ,tgt_applied_row_count  int");
                    sb.AppendLine("  ,tgt_affected_row_count int");
                    sb.AppendLine(")");

                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();

                    sb = new StringBuilder();

                    // The source, applied and affected counts all hold the exported row count, and
                    // the connection column is written as SQL null. The timestamp, log and table
                    // name go through DelimitString so they can be placed into the statement text.
                    sb.AppendLine(string.Format("insert into {0} values ({1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        dbview_import_log_table_name,
                        clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        "null",
                        clsAppUtility.DelimitString(log),
                        dt.Rows.Count,
                        clsAppUtility.DelimitString(tableName),
                        dt.Rows.Count,
                        dt.Rows.Count
                    ));

                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();


                    // a log table for this table

                    string table_log_table_name = tableName + " (log)";

                    // The per-table log is dropped and recreated, so it holds only the latest
                    // export's log. Square brackets let the name contain the space and parentheses
                    // of ' (log)'.
                    sql = "drop table if exists [" + table_log_table_name + "]";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();

                    sb = new StringBuilder();
                    sb.AppendLine("create table [" + table_log_table_name + "] (");
                    sb.AppendLine("   save_ts datetime");
                    sb.AppendLine("  ,log_tx text");
                    sb.AppendLine(")");

                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();

                    sb = new StringBuilder();

                    sb.AppendLine(string.Format("insert into [{0}] (save_ts, log_tx) values ({1}, {2})",
                        table_log_table_name,
                        clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        clsAppUtility.DelimitString(log)
                    ));

                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();

                    // the data table

                    sql = "drop table if exists [" + tableName + "]";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();

                    // The data table was just dropped, so re-exporting under the same name
                    // replaces it. Column types come from the .NET types: integers map to int,
                    // DateTime to datetime, char and string to text, and decimal and floating
                    // types to real. Any other type, such as bool, gets no declared type, which
                    // SQLite accepts.
                    sb = new StringBuilder();
                    sb.AppendLine("create table [" + tableName + "] (");
                    string columnDataType = string.Empty;
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        switch (dt.Columns[i].DataType.ToString().ToLower())
                        {
                            case "system.byte":
                            case "system.sbyte":
                            case "system.int16":
                            case "system.int32":
                            case "system.int64":
                            case "system.uint16":
                            case "system.uint32":
                            case "system.uint64":
                                columnDataType = "int";
                                break;
                            case "system.datetime":
                                columnDataType = "datetime";
                                break;
                            case "system.char":
                            case "system.string":
                                columnDataType = "text";
                                break;
                            case "system.decimal":
                            case "system.double":
                            case "system.single":
                                columnDataType = "real";
                                break;
                            default:
                                columnDataType = string.Empty;
                                break;
                        }
                        // The first column is indented and each later one starts with a comma,
                        // giving one column definition per line.
                        if (i == 0)
                        {
                            sb.Append("   ");
                        }
                        else
                        {
                            sb.Append("  ,");
                        }
                        sb.AppendLine(string.Format(@"[{0}] {1}", dt.Columns[i].ColumnName, columnDataType));
                    }
                    sb.AppendLine(")");
                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();

                    // Builds one positional ? placeholder and one parameter per column; three
                    // columns give insert into [T] values (?,?,?). The parameters are created
                    // once, and only their values change per row.
                    StringBuilder sqlText = new StringBuilder();
                    sqlText.Append("insert into [" + tableName + "] values (");
                    IDataParameter[] colPrms = new IDataParameter[dt.Columns.Count];
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        sqlText.Append(string.Format("{0}?", (i == 0 ? string.Empty : ",")));
                        colPrms[i] = cmd.CreateParameter();
                        cmd.Parameters.Add(colPrms[i]);
                    }
                    sqlText.AppendLine(")");
                    cmd.CommandText = sqlText.ToString();

                    // All row inserts run in one transaction that is committed after the last row,
                    // instead of one commit per row.
                    cmd.Transaction = conn.BeginTransaction();

                    foreach (DataRow row in dt.Rows)
                    {
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Values are bound by column position, which matches both the
                            // placeholder order and the order the columns were created in.
                            colPrms[i].Value = row[i];
                        }
                        cmd.ExecuteNonQuery();
                    }

                    cmd.Transaction.Commit();
                }
            }

            // prompt to view output?

            DialogResult res = AppMessageBoxYesNo("Done exporting '" + name + "' to SQLite database '" + fileName + "'\n\nOpen database?", MessageBoxDefaultButton.Button1);

            // Yes opens the exported file in the databases panel using the same connection string.
            if (res == DialogResult.Yes)
            {
                AppForm.usrDatabases.usrDatabaseOpen(connectionString);
            }
        }
    }
}
