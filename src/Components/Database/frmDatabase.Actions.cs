/*
 * Implements the context-menu and drag actions for a database tree whose node Tag holds the
 * selected schema, table or column object, and the database-wide reports built from _database.
 * Most click handlers only pick a helper and a ScriptAsTargetTypeEnum; the helpers read
 * tvwDatabase.SelectedNode, build SQL or fetch a DataTable, and pass the result to clsApp as a
 * results tab, a new editor file or clipboard text. Report helpers label their results with the
 * connection string and clear the status bar in a finally block, so it is reset even when the
 * report throws. Table comparison spans two calls: the left-side fields must already hold a
 * declaration when the right side is chosen, and the pair is then written to temp files for an
 * external compare tool.
 */
using System;

using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Data.Odbc;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using ActiproSoftware.Text.WinForms;

using WeifenLuo.WinFormsUI.Docking;

using OfficeOpenXml;

using DaldaTra.Common;
using DaldaTra.Controls;
using DaldaTra.Database;
using DaldaTra.Database.Analysis;
using DaldaTra.Database.Compare;
using DaldaTra.Database.Compare.Classes;
using DaldaTra.SQLEditor;

using dbView.Database;


namespace dbView.Components.Database
{
	public partial class frmDatabase : DockContent
	{
		#region table options

		/// <summary>
		/// Pairs the selected table or view declaration with whatever the left-side fields hold.
		/// File writing and launching happen only when an external compare utility is configured;
		/// otherwise the right-side fields keep their new values.
		/// </summary>
		private void tsmiTableCompareToLeftSideSelection_Click(
			object sender,
			EventArgs e)
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			// Both right-side fields are reset first, so a table with no declaration leaves the
			// right side fully blank rather than holding a previous selection.
			_rightSideTableSelectionName = string.Empty;
			_rightSideTableSelectionContent = string.Empty;

			if (t.IsView)
			{
				_rightSideTableSelectionContent = t.ViewDeclaration;
			}
			else
			{
				_rightSideTableSelectionContent = t.TableDeclaration;
			}
			// An object with no declaration text ends the comparison here, before any file is
			// written or the left side is cleared.
			if (_rightSideTableSelectionContent == string.Empty)
			{
				return;
			}
			// The connection string serves as the right-side label, so the compare tool's first
			// line shows which connection each declaration came from.
			_rightSideTableSelectionName = _connectionString;

			if (clsApp.ExternalCompareUtilityDefined())
			{
				string tempLeft;
				string tempRight;

				// Fixed file names in the temp folder are overwritten on every comparison (append
				// is false), so only the latest pair is on disk.
				tempLeft = string.Format("{0}\\left.txt", clsAppSettings.Application_TempDataFolder_DbView);
				tempRight = string.Format("{0}\\right.txt", clsAppSettings.Application_TempDataFolder_DbView);

				// Each file holds the side's label, two empty lines, then the declaration, keeping
				// the label visibly apart from the compared text.
				using (var outFile = new StreamWriter(tempLeft, false))
				{
					outFile.WriteLine(_leftSideTableSelectionName);
					outFile.WriteLine();
					outFile.WriteLine();
					outFile.WriteLine(_leftSideTableSelectionContent);

					outFile.Flush();
					outFile.Close();
				}

				using (var outFile = new StreamWriter(tempRight, false))
				{
					outFile.WriteLine(_rightSideTableSelectionName);
					outFile.WriteLine();
					outFile.WriteLine();
					outFile.WriteLine(_rightSideTableSelectionContent);

					outFile.Flush();
					outFile.Close();
				}

				// All four fields are cleared before launching, so the next comparison needs a
				// fresh left-side selection.
				_leftSideTableSelectionName = string.Empty;
				_leftSideTableSelectionContent = string.Empty;
				_rightSideTableSelectionName = string.Empty;
				_rightSideTableSelectionContent = string.Empty;

				// Each path is wrapped in quotes so that a temp folder containing spaces still
				// reaches the tool as exactly two arguments.
				clsAppUtility.StartProcess(clsAppSettings.Application_ExternalCompareUtility, string.Format("\"{0}\" \"{1}\"", tempLeft, tempRight));
			}
		}

		#endregion


		#region column actions

		/// <summary>
		/// Runs just before the column menu opens; the selected column node's parent must carry a
		/// clsTable in its Tag. Index creation shows only when the connection supports it and the
		/// parent is not a view, and both pattern queries are enabled only on PostgreSQL.
		/// </summary>
		private void cmsColumn_Opening(
			object sender,
			CancelEventArgs e)
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Parent.Tag;

			tssColumnCreateIndex.Visible = (usrDatabase.CanCreateIndex && (!t.IsView));
			tsmiColumnCreateIndex.Visible = (usrDatabase.CanCreateIndex && (!t.IsView));

			tsmiColumnPatternA9Query.Enabled = (_database.DatabaseType == DatabaseTypeEnum.PostgreSQL);
			tsmiColumnPatternAa9Query.Enabled = (_database.DatabaseType == DatabaseTypeEnum.PostgreSQL);
		}




		/// <summary>
		/// The column handlers below carry no logic: each forwards a fixed target to one column
		/// helper, so adding a target means adding a handler and wiring it in the designer.
		/// </summary>
		private void tsmiColumnSelectQueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelect(ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnSelectQueryToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelect(ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnSelectQueryToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelect(ScriptAsTargetTypeEnum.Clipboard);
		}

		/// <summary>
		/// Uses the same select helper as the three handlers above, with the Profile target instead
		/// of an output destination.
		/// </summary>
		private void tsmiColumnProfile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelect(ScriptAsTargetTypeEnum.Profile);
		}


		private void tsmiColumnDistinctQueryBasicExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctBasic(ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnDistinctQueryBasicScriptToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctBasic(ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnDistinctQueryBasicScriptToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctBasic(ScriptAsTargetTypeEnum.Clipboard);
		}




		private void tsmiColumnDistinctQueryAdvancedExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctAdvanced(ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnDistinctQueryAdvancedScriptToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctAdvanced(ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnDistinctQueryAdvancedScriptToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectDistinctAdvanced(ScriptAsTargetTypeEnum.Clipboard);
		}






		/// <summary>
		/// The first argument is true for the nulls-and-distinct profile menu items and false for
		/// the plain profile items that follow.
		/// </summary>
		private void tsmiColumnProfileNullsDistinctQueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(true, ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnProfileNullsDistinctQueryNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(true, ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnProfileNullsDistinctQueryClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(true, ScriptAsTargetTypeEnum.Clipboard);
		}



		private void tsmiColumnProfileQueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(false, ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnProfileQueryScriptToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(false, ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnProfileQueryScriptToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnScriptAsProfile(false, ScriptAsTargetTypeEnum.Clipboard);
		}




		private void tsmiColumnHistogramQueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectHistogram(ScriptAsTargetTypeEnum.ImmediateExecute);
		}

		private void tsmiColumnHistogramQueryScriptAsNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectHistogram(ScriptAsTargetTypeEnum.NewFile);
		}

		private void tsmiColumnHistogramQueryScriptToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectHistogram(ScriptAsTargetTypeEnum.Clipboard);
		}


		/// <summary>
		/// The second argument is false for the A9 pattern items and true for the Aa9 items; both
		/// menus are disabled unless the database is PostgreSQL.
		/// </summary>
		private void tsmiColumnPatternA9QueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.ImmediateExecute, false);
		}

		private void tsmiColumnPatternA9QueryNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.NewFile, false);
		}

		private void tsmiColumnPatternA9QueryClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.Clipboard, false);
		}




		private void tsmiColumnPatternAa9QueryExecute_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.ImmediateExecute, true);
		}

		private void tsmiColumnPatternAa9QueryNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.NewFile, true);
		}

		private void tsmiColumnPatternAa9QueryClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrColumnSelectPattern(ScriptAsTargetTypeEnum.Clipboard, true);
		}





		/// <summary>
		/// true requests a unique index, false an index that allows duplicate values.
		/// </summary>
		private void tsmiColumnCreateIndexUnique_Click(
			object sender,
			EventArgs e)
		{
			usrColumnCreateIndex(true);
		}

		private void tsmiColumnCreateIndexDuplicates_Click(
			object sender,
			EventArgs e)
		{
			usrColumnCreateIndex(false);
		}

		#endregion




		#region function actions
		/// <summary>
		/// Functions and stored procedures offer only clipboard and new-file targets; there is no
		/// execute option for them.
		/// </summary>
		private void tsmiFunctionScriptAsCreateToClipboard_Click(
			object sender,
			EventArgs e)
		{
			usrFunctionScriptAsCreate(ScriptAsTargetTypeEnum.Clipboard);
		}

		private void tsmiFunctionScriptAsCreateToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrFunctionScriptAsCreate(ScriptAsTargetTypeEnum.NewFile);
		}
		#endregion

		#region stored procedure actions
		private void tsmiStoredProcedureScriptAsCreateToClipboard_Click(
			object sender,
			EventArgs e)

		{
			usrStoredProcedureScriptAsCreate(ScriptAsTargetTypeEnum.Clipboard);
		}

		private void tsmiStoredProcedureScriptAsCreateToNewFile_Click(
			object sender,
			EventArgs e)
		{
			usrStoredProcedureScriptAsCreate(ScriptAsTargetTypeEnum.NewFile);
		}
		#endregion





		#region database events
		/// <summary>
		/// Starts a copy drag from a tree node. Nodes with no Tag, or items that are not TreeNodes,
		/// start no drag. Schema and column nodes drag their delimited name as plain text, and any
		/// other tagged node drags its displayed text.
		/// </summary>
		private void tvwDatabase_ItemDrag(
			object sender,
			ItemDragEventArgs e)
		{
			TreeNode node;

			if (e.Item == null)
			{
				return;
			}
			if (!(e.Item is TreeNode))
			{
				return;
			}

			node = (TreeNode)e.Item;

			if (node.Tag == null)
			{
				return;
			}


			if (node.Tag is clsSchema)
			{
				DoDragDrop(((clsSchema)node.Tag).NameDelimitedIfNecessary, DragDropEffects.Copy);
			}
			else if (node.Tag is clsTable)
			{
				// A table drag carries two formats: the delimited name as text (with
				// auto-conversion allowed) for ordinary text targets, and the clsTable object
				// itself for drop targets that can use the full table.
				DataObject data = new DataObject();
				data.SetData(DataFormats.Text, true, ((clsTable)node.Tag).NameDelimitedIfNecessary);
				data.SetData(((clsTable)node.Tag));
				DoDragDrop(data, DragDropEffects.Copy);
			}
			else if (node.Tag is clsColumn)
			{
				DoDragDrop(((clsColumn)node.Tag).NameDelimitedIfNecessary, DragDropEffects.Copy);
			}
			else
			{
				DoDragDrop(node.Text, DragDropEffects.Copy);
			}
		}
		#endregion



		#region database operations

		#region search


		/// <summary>
		/// Searches column names through _database and shows the returned table. The header reads
		/// "Column Name Search", an empty line, the connection string, an empty line, then one
		/// aligned "label: value" line for the search text, case flag, tables flag and views flag.
		/// </summary>
		private void usrDatabaseColumnSearch(
			string findWhat,
			bool isMatchCase,
			bool isUseRegularExpressions,
			bool isIncludeTables,
			bool isIncludeViews)
		{
			// The catch rethrows the exception unchanged; the finally block clears the busy status
			// whether the search succeeds or throws.
			try
			{
				clsApp.AppForm.usrStatusShowBusy("searching column names for: " + findWhat);

				clsApp.ResultsShowDataTable(
					"find: " + findWhat,
					_database.ColumnSearch(findWhat, isMatchCase, isUseRegularExpressions, isIncludeTables, isIncludeViews),
					string.Format("Column Name Search" +
						"{0}" +
						"{0}" +
						"{1}" +
						"{0}" +
						"{0}" +
						"find what     : {2}" +
						"{0}" +
						"match case    : {3}" +
						"{0}" +
						"include tables: {4}" +
						"{0}" +
						"include views : {5}",
						Environment.NewLine,
						_connectionString,
						findWhat,
						isMatchCase,
						isIncludeTables,
						isIncludeViews));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}

		#endregion



		#region server reports





		/// <summary>
		/// Unlike the grid reports below, this report gets SQL text from _database, splits it into
		/// statements with the parser and runs it as a dedicated query tab titled with the server
		/// name, passing the Snowflake ODBC connection.
		/// </summary>
		private void usrServerConnectionsReport()
		{
			try
			{
				clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements(_database.ServerConnectionsReportSQL()), _connectionString, false, "connections: " + _database.ServerName, usrDatabase.SnowflakeOdbcConnection);
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}




		/// <summary>
		/// Each server report asks _database for a DataTable and shows it in a tab titled with a
		/// short prefix and the server name. The format "{0}{0}{1}" puts two newlines after the
		/// title, giving the title, an empty line and then the connection string.
		/// </summary>
		private void usrServerFilesReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"srv files: " + _database.ServerName,
					_database.ServerFilesReport(),
					string.Format("Server Files Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}



		private void usrServerSecurityReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"srv security: " + _database.ServerName,
					_database.ServerSecurityReport(),
					string.Format("Server Files Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}

		/// <summary>
		/// Shows the summary form of the server security report; it uses the same tab title prefix
		/// as the detailed report above.
		/// </summary>
		private void usrServerSecurityReportSummary()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"srv security: " + _database.ServerName,
					_database.ServerSecurityReportSummary(),
					string.Format("Server Files Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}



		private void usrServerTableReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"srv tables: " + _database.ServerName,
					_database.ServerTableReport(),
					string.Format("Server Tables Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}
		#endregion


		#region space usage report



		/// <summary>
		/// Shows space usage as a grid. Unlike the text version below, it sets no busy status
		/// beforehand, but still clears the status afterward.
		/// </summary>
		private void usrDatabaseSpaceUsage()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"db space: " + _database.Name,
					_database.DatabaseSpaceUsedReport(),
					string.Format("Space Usage Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}

		/// <summary>
		/// Shows space usage as plain text. A busy status is shown while _database builds the
		/// report and cleared in the finally block.
		/// </summary>
		private void usrDatabaseSpaceUsageText()
		{
			try
			{
				clsApp.AppForm.usrStatusShowBusy("Building Space Usage Report ...");

				clsApp.ResultsShowText(
					"db space: " + _database.Name,
					_database.DatabaseSpaceUsedReportText());
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}

		#endregion

		#region security report


		/// <summary>
		/// Database-level reports below follow the server pattern, except that the tab title uses
		/// the database name instead of the server name.
		/// </summary>
		private void usrDatabaseSecurityReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"db security: " + _database.Name,
					_database.DatabaseSecurityReport(),
					string.Format("Detailed Security Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}


		private void usrDatabaseSecurityReportSummary()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"db security summary: " + _database.Name,
					_database.DatabaseSecurityReport_Summary(),
					string.Format("Summary Security Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}
		#endregion

		#region table, index, fk reports




		/// <summary>
		/// The table, index and foreign key reports each show one DataTable from _database, headed
		/// by the report title, an empty line and the connection string.
		/// </summary>
		private void usrDatabaseTableReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"db tables: " + _database.Name,
					_database.DatabaseTableReport(),
					string.Format("Table Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}


		private void usrDatabaseIndexReport()
		{


			try
			{
				clsApp.ResultsShowDataTable(
					"db indexes: " + _database.Name,
					_database.DatabaseIndexReport(),
					string.Format("Index Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}


		private void usrDatabaseForeignKeyReport()
		{
			try
			{
				clsApp.ResultsShowDataTable(
					"db foreign keys: " + _database.Name,
					_database.DatabaseForeignKeyReport(),
					string.Format("Foreign Key Report{0}{0}{1}",
						Environment.NewLine,
						_connectionString));
			}
			catch
			{
				throw;
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}

		#endregion

		#endregion



		#region table actions

		/// <summary>
		/// Opens the selected table with select * and always wraps each name part in the database's
		/// identifier delimiters. The placeholders are {0} open delimiter, {1} close, {2} schema,
		/// {3} name; with brackets, schema dbo and table Orders this gives [dbo].[Orders]. The
		/// schema is included only when the database uses schemas.
		/// </summary>
		private void usrOpenSelectedTable()
		{
			clsTable t;
			string delimTableName;
			StringBuilder sb = new StringBuilder();

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			if (_database.IsSchemas)
			{
				delimTableName = string.Format("{0}{2}{1}.{0}{3}{1}", _database.IdentifierDelimiterOpen, _database.IdentifierDelimiterClose, t.Schema, t.Name);
			}
			else
			{
				delimTableName = string.Format("{0}{2}{1}", _database.IdentifierDelimiterOpen, _database.IdentifierDelimiterClose, t.Name);
			}

			sb.Append(string.Format("select * from {0}", delimTableName));



			// Runs as a dedicated query tab titled with the bare table name.
			clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements(sb.ToString()), _connectionString, false, t.Name, usrDatabase.SnowflakeOdbcConnection);
		}


		/// <summary>
		/// The table definition, HTML summary and GraphViz helpers each show one representation of
		/// the selected table in a results tab titled with its full name.
		/// </summary>
		private void usrTableGetDefSelected()
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			clsApp.ResultsShowDataTable("def: " + t.FullName, t.TableDefinition, _connectionString);
		}

		private void usrTableSummaryReportSelected()
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			clsApp.ResultsShowHtml("rpt: " + t.FullName, t.TableDefinitionHTML);
		}

		private void usrTableGraphVizDefinitionSelected()
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			clsApp.ResultsShowText("graphviz: " + t.FullName, t.TableDefinitionGraphViz());
		}

		/// <summary>
		/// Builds a Visio entity shape for the selected table and leaves it on the clipboard. The
		/// dialog is seeded from the saved settings, and its choices are saved back only when the
		/// user clicks OK. Cancelling returns inside the using block, but the outer finally still
		/// clears the status.
		/// </summary>
		private void usrTableCopyAsVisioObject()
		{
			clsTable t;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			try
			{
				bool isIncludeDatatypes;
				bool isIncludeNulls;
				bool isIncludeKeys;


				using (frmVisioShapeDialog dlg = new frmVisioShapeDialog())
				{
					dlg.usrTableName = t.FullName;
					dlg.usrIncludeKeys = clsAppSettings.dbView_Application_VisioShape_IsIncludeKeys;
					dlg.usrIncludeDatatypes = clsAppSettings.dbView_Application_VisioShape_IsIncludeDatatypes;
					dlg.usrIncludeNulls = clsAppSettings.dbView_Application_VisioShape_IsIncludeNulls;


					if (dlg.ShowDialog(clsApp.ActiveDatabaseForm) != DialogResult.OK)
					{
						return;
					}

					isIncludeKeys = dlg.usrIncludeKeys;
					isIncludeDatatypes = dlg.usrIncludeDatatypes;
					isIncludeNulls = dlg.usrIncludeNulls;

					clsAppSettings.dbView_Application_VisioShape_IsIncludeKeys = isIncludeKeys;
					clsAppSettings.dbView_Application_VisioShape_IsIncludeDatatypes = isIncludeDatatypes;
					clsAppSettings.dbView_Application_VisioShape_IsIncludeNulls = isIncludeNulls;
				}


				clsApp.AppForm.usrStatusShowBusy("Copying table definition to Visio shape object");

				DataTable table;
				string tableData;
				string fileNameMasters;
				string fileNameDocument;
				Microsoft.Office.Interop.Visio.Document visioMasters;
				Microsoft.Office.Interop.Visio.Shape visioShape;

				table = t.TableDefinition;
				// Identifying columns and defaults are always dropped, and the key, datatype and
				// nullable columns are dropped according to the dialog choices. Each removal
				// checks Contains first, so a definition lacking any of these columns does not
				// throw.
				if (table.Columns.Contains("#"))
				{
					table.Columns.Remove("#");
				}
				if (table.Columns.Contains("database"))
				{
					table.Columns.Remove("database");
				}
				if (table.Columns.Contains("schema"))
				{
					table.Columns.Remove("schema");
				}
				if (table.Columns.Contains("table"))
				{
					table.Columns.Remove("table");
				}
				if (!isIncludeKeys)
				{
					if (table.Columns.Contains("key"))
					{
						table.Columns.Remove("key");
					}
				}
				if (!isIncludeDatatypes)
				{
					if (table.Columns.Contains("datatype"))
					{
						table.Columns.Remove("datatype");
					}
				}
				if (!isIncludeNulls)
				{
					if (table.Columns.Contains("nullable"))
					{
						table.Columns.Remove("nullable");
					}
				}
				if (table.Columns.Contains("default"))
				{
					table.Columns.Remove("default");
				}



				// The remaining columns are flattened to one text block, which becomes the shape's
				// body text.
				tableData = clsAppUtility.DataTableToString(table, false, false);

				string exeFolder = new FileInfo(Application.ExecutablePath).DirectoryName;

				// The stencil and template files are looked up beside the executable, not in the
				// working directory.
				fileNameMasters = Path.Combine(exeFolder, "visio_data_model_stencil.vssx");
				fileNameDocument = Path.Combine(exeFolder, "visio_data_model_template.vstx");



				Microsoft.Office.Interop.Visio.Application visio = new Microsoft.Office.Interop.Visio.Application();

				// The two open flags are combined by adding them, so the stencil opens both hidden
				// and read-only.
				visioMasters = visio.Documents.OpenEx(fileNameMasters, (short)Microsoft.Office.Interop.Visio.VisOpenSaveArgs.visOpenHidden + (short)Microsoft.Office.Interop.Visio.VisOpenSaveArgs.visOpenRO);
				Microsoft.Office.Interop.Visio.Document visioDocument = visio.Documents.Add(fileNameDocument);
				// Visio page collections are 1-based, so Pages[1] is the first page. The Entity
				// master is dropped at position (1, 1), and its first and second sub-shapes take
				// the table name and the column text.
				visioShape = visioDocument.Pages[1].Drop(visioMasters.Masters["Entity"], 1.0, 1.0);
				visioShape["User.ID"].Formula = "=\"0\"";
				visioShape.Shapes[1].Text = t.FullName;
				visioShape.Shapes[2].Text = tableData;
				// The size follows the text size but is capped at 10 wide and 15 high in Visio
				// internal units; for example, a text width of 12.3 gives 10, while 4.2 stays 4.2.
				visioShape["Width"].Formula = Math.Min(10, visioShape["User.TextWidth"].ResultIU).ToString();
				visioShape["Height"].Formula = Math.Min(15, visioShape["User.TextHeight"].ResultIU).ToString();
				visioShape.Copy();
				// The document is marked as saved before Quit, so Visio does not treat the
				// template copy as having unsaved changes; the copied shape stays on the
				// clipboard.
				visioDocument.Saved = true;
				visio.Quit();

				clsApp.AppMessageBoxInfo(string.Format("The definition for '{0}' has been placed on the clipboard as a Visio shape object suitable for pasting into Visio documents.", t.FullName));
			}
			catch (Exception ex)
			{
				// On failure the status is cleared and the exception message is shown with the
				// table name, so no error leaves this method.
				clsApp.AppForm.usrStatusClear();
				clsApp.AppMessageBoxError(string.Format("Error copying '{0}' definition to Visio shape object\n\n{1}", t.FullName, ex.Message));
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();
			}
		}



		/// <summary>
		/// Counts rows in the selected table or view, together with the database name and the
		/// object's name. The database name comes from current_database() on PostgreSQL, db_name()
		/// on Polyhedra and otherwise from _database.Name passed through DelimitString.
		/// </summary>
		private void usrTableCountSelected()
		{
			clsTable t;
			string tableName;
			string delimTableName;
			StringBuilder sb = new StringBuilder();

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			// tableName is the undelimited label shown in the result; delimTableName is the
			// identifier actually queried, for example dbo.Orders as the label against
			// [dbo].[Orders].
			if (_database.IsSchemas)
			{
				tableName = string.Format("{0}.{1}", t.Schema, t.Name);
				delimTableName = string.Format("{0}{2}{1}.{0}{3}{1}", _database.IdentifierDelimiterOpen, _database.IdentifierDelimiterClose, t.Schema, t.Name);
			}
			else
			{
				tableName = string.Format("{0}", t.Name);
				delimTableName = string.Format("{0}{2}{1}", _database.IdentifierDelimiterOpen, _database.IdentifierDelimiterClose, t.Name);
			}

			sb.AppendLine("select");
			if (_database.DatabaseType == DatabaseTypeEnum.PostgreSQL)
			{
				sb.AppendLine(string.Format("{0} current_database() as database_name", clsAppSettings.Editor_IndentString));
			}
			else if (_database.DatabaseType == DatabaseTypeEnum.Polyhedra)
			{
				sb.AppendLine(string.Format("{0} db_name() as database_name", clsAppSettings.Editor_IndentString));
			}
			else
			{
				sb.AppendLine(string.Format("{0} {1} as database_name", clsAppSettings.Editor_IndentString, clsAppUtility.DelimitString(_database.Name)));
			}
			// The alias becomes view_name or table_name depending on the object, and the label
			// passes through DelimitString so that it appears as a value rather than an
			// identifier.
			sb.AppendLine(string.Format("{0},{1} as {2}_name", clsAppSettings.Editor_IndentString, clsAppUtility.DelimitString(tableName), t.IsView ? "view" : "table"));
			sb.AppendLine(string.Format("{0},count(*) as row_count", clsAppSettings.Editor_IndentString));
			sb.AppendLine(string.Format("from {0};", delimTableName));


			// Runs through ExecuteQuery rather than a dedicated tab, unlike opening the table.
			clsApp.ExecuteQuery(clsParser.ParseIntoSqlStatements(sb.ToString()), _connectionString, false, usrDatabase.SnowflakeOdbcConnection);
		}

		#region script as

		/// <summary>
		/// Scripts the selected object's CREATE text: the view declaration for views, the table
		/// declaration otherwise. An empty declaration produces nothing, and only the Clipboard and
		/// NewFile targets receive the text.
		/// </summary>
		private void usrTableScriptAsCreate(ScriptAsTargetTypeEnum target)
		{
			clsTable t;
			string createSql;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			createSql = string.Empty;
			if (t.IsView)
			{
				createSql = t.ViewDeclaration;
			}
			else
			{
				createSql = t.TableDeclaration;
			}

			if (createSql == string.Empty)
			{
				return;
			}

			switch (target)
			{
				case ScriptAsTargetTypeEnum.Clipboard:
					Clipboard.SetText(createSql);
					break;
				case ScriptAsTargetTypeEnum.NewFile:
					clsApp.FileNew(createSql);
					break;
			}
		}


		/// <summary>
		/// Builds a select either as select * or with every column listed. A table with no columns
		/// returns at once, so no text is produced.
		/// </summary>
		private void usrTableScriptAsSelect(
			ScriptAsTargetTypeEnum target,
			bool isSelectStar)
		{
			clsTable t;
			StringBuilder sb = new StringBuilder();
			int pos;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			if (t.Columns.Count == 0)
			{
				return;
			}

			if (isSelectStar)
			{
				sb.AppendLine("select *");
			}
			else
			{
				sb.AppendLine("select");

				pos = 0;
				foreach (clsColumn column in t.Columns.Values)
				{
					sb.Append(clsAppSettings.Editor_IndentString);
					// Leading-comma layout: the first column gets a space and later ones a comma,
					// so columns id and name give an indented " id" and ",name".
					sb.Append(pos++ == 0 ? ' ' : ',');
					sb.AppendLine(column.NameDelimitedIfNecessary);
				}
			}

			sb.AppendLine("from " + t.FullNameDelimitedIfNecessary);
			sb.AppendLine(";");

			switch (target)
			{
				case ScriptAsTargetTypeEnum.Clipboard:
					Clipboard.SetText(sb.ToString());
					break;
				case ScriptAsTargetTypeEnum.NewFile:
					clsApp.FileNew(sb.ToString());
					break;
				// Profile hands the select text to the profiling runner; Clipboard and NewFile
				// receive it as text, and any other target leaves it unused.
				case ScriptAsTargetTypeEnum.Profile:
					clsApp.ExecuteQueryAsProfile(sb.ToString());
					break;
			}
		}

		/// <summary>
		/// Builds an insert template: a column list, then a values list of "&lt; name, type &gt;"
		/// placeholders in the same column order for the user to replace. The placeholders use the
		/// undelimited column name.
		/// </summary>
		private void usrTableScriptAsInsert(ScriptAsTargetTypeEnum target)
		{
			clsTable t;
			StringBuilder sb = new StringBuilder();
			int pos;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			if (t.Columns.Count == 0)
			{
				return;
			}

			sb.AppendLine("insert into " + t.FullNameDelimitedIfNecessary);
			sb.AppendLine("(");

			pos = 0;
			foreach (clsColumn column in t.Columns.Values)
			{
				sb.Append(clsAppSettings.Editor_IndentString);
				sb.Append(pos++ == 0 ? ' ' : ',');
				sb.AppendLine(column.NameDelimitedIfNecessary);
			}

			sb.AppendLine(")");
			sb.AppendLine("values");
			sb.AppendLine("(");

			pos = 0;
			foreach (clsColumn column in t.Columns.Values)
			{
				sb.Append(clsAppSettings.Editor_IndentString);
				sb.Append(pos++ == 0 ? ' ' : ',');
				sb.AppendLine(string.Format("< {0}, {1} >", column.Name, column.DataType));
			}

			sb.AppendLine(")");
			sb.AppendLine(";");

			switch (target)
			{
				case ScriptAsTargetTypeEnum.Clipboard:
					Clipboard.SetText(sb.ToString());
					break;
				case ScriptAsTargetTypeEnum.NewFile:
					clsApp.FileNew(sb.ToString());
					break;
			}
		}


		/// <summary>
		/// Builds an update template with one "column = &lt; name, type &gt;" line per column, and
		/// emits no where clause.
		/// </summary>
		private void usrTableScriptAsUpdate(ScriptAsTargetTypeEnum target)
		{

			clsTable t;
			StringBuilder sb = new StringBuilder();
			int pos;
			int width;

			t = (clsTable)tvwDatabase.SelectedNode.Tag;

			if (t.Columns.Count == 0)
			{
				return;
			}

			sb.AppendLine("update " + t.FullNameDelimitedIfNecessary);
			sb.AppendLine("set");


			// A first pass finds the longest delimited column name so that every "=" lines up;
			// with id and customer_name, id is padded to 13 characters.
			width = 0;
			foreach (clsColumn column in t.Columns.Values)
			{
				width = Math.Max(width, column.NameDelimitedIfNecessary.Length);
			}


			pos = 0;
			foreach (clsColumn column in t.Columns.Values)
			{
				sb.Append(clsAppSettings.Editor_IndentString);
				sb.Append(pos++ == 0 ? ' ' : ',');
				sb.AppendLine(string.Format("{0} = < {1}, {2} >", column.NameDelimitedIfNecessary.PadRight(width), column.Name, column.DataType));
			}

			sb.AppendLine(";");

			switch (target)
			{
				case ScriptAsTargetTypeEnum.Clipboard:
					Clipboard.SetText(sb.ToString());
					break;
				case ScriptAsTargetTypeEnum.NewFile:
					clsApp.FileNew(sb.ToString());
					break;
			}
		}
		#endregion
		#endregion

	}
}
