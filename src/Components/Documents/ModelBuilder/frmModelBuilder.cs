/*
 * Hosts a dockable diagram editor where database tables are dropped onto a panel as frmTable child
 * forms and joined by column relationships, then saved to and loaded from a SQLite file. Drag-drop
 * builds the diagram. A dropped clsTable adds a table. A dropped column link searches outward
 * foreign keys, then primary-key constraints, then a column-name search for a target, and asks the
 * user whenever no outward key settles it. Paint draws highlights, labels and connectors, and
 * records each connector's end points, which MouseDown later hit-tests. usrOpen and usrSave share
 * one five-table schema, usrIsModified drives the '*' tab marker and the close prompt, and
 * Validate and Compare check saved column snapshots against the active database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Data.SQLite;

using WeifenLuo.WinFormsUI.Docking;

using DaldaTra.Common;
using DaldaTra.Database;

namespace dbView.Components.Documents.ModelBuilder
{
	/// <summary>
	/// Implements IDocument so the application's save and close commands can treat a model like any
	/// other document tab; every table on the diagram is a non-top-level frmTable hosted inside
	/// pnlTables.
	/// </summary>
	public class frmModelBuilder : DockContent, IDocument
	{
		/// <summary>
		/// Relationships keyed by clsRelationship.Key, each holding its column pairs keyed by
		/// clsRelationshipColumn.Key; Paint, save, delete and table removal all walk this one
		/// dictionary.
		/// </summary>
		private Dictionary<string, clsRelationship> _relationships = new Dictionary<string, clsRelationship>();
		/// <summary>
		/// Table drawn with a gold border by Paint; set through usrSetSelectedTable and cleared by
		/// any click on the panel background.
		/// </summary>
		private frmTable _selectedTable;
		/// <summary>
		/// Set by MouseDown's hit test together with _selectedRelationshipColumn; edit, delete,
		/// double-click and the context menu all act only while these are non-null.
		/// </summary>
		private clsRelationship _selectedRelationship;
		private clsRelationshipColumn _selectedRelationshipColumn;
		/// <summary>
		/// Empty until the model is opened or saved; usrSave falls back to Save As while it stays
		/// empty.
		/// </summary>
		private string _filePath = string.Empty;
		/// <summary>
		/// True only during usrOpen, so the controls and data it loads do not flag the model as
		/// modified.
		/// </summary>
		private bool _isLoading;
		private bool _usrIsModified = false;
		/// <summary>
		/// Re-entry guard for usrAdjustPanel.
		/// </summary>
		private bool _isAdjusting;

		private IContainer components;
		private Panel pnlTables;
		private ContextMenuStrip cmsRelationship;
		private ToolStripMenuItem tsmiRelationshipDelete;
		private ContextMenuStrip cmsEditorTab;
		private ToolStripMenuItem tsmiEditorTabClose;
		private ToolStripMenuItem tsmiEditorTabCloseAllDocuments;
		private ToolStripMenuItem tsmiEditorTabCloseAllButThis;
		private SaveFileDialog saveFileDialog;
		private ToolStrip tsModelBuilder;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsbClear;
		private ToolStripButton tsbCollapseAllTables;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton tsbExpandAllTables;
		private ToolStripButton tsbShowRelationshipsAsText;
		private ToolStripSeparator toolStripSeparator4;
		private Panel pnlTop;
		private TextBox txtDiagramTitle;
		private Label lblDiagramTitle;
		private ToolStripButton tsbValidate;
		private ToolStripButton tsbLabels;
		private ToolTip toolTip1;
		private ToolStripButton tsbCompare;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton tsbSave;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton tsbOrigin;
		private ToolStripButton tsbGenerateVisioDiagram;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem tsmiRelationshipEdit;
		private ToolStripMenuItem tsmiEditorTabSave;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripSeparator toolStripMenuItem3;
		private ToolStripMenuItem tsmiEditorTabCopyFullPath;
		private ToolStripMenuItem tsmiEditorTabOpenContainingFolder;

		/// <summary>
		/// Builds the designer controls, then attaches cmsEditorTab as the menu the docking host
		/// shows on this document's tab.
		/// </summary>
		public frmModelBuilder()
		{
			InitializeComponent();

			TabPageContextMenuStrip = cmsEditorTab;
		}

		/// <summary>
		/// Records the table to highlight and repaints; the highlight is a gold rectangle 4 pixels
		/// larger than the table on each side.
		/// </summary>
		public void usrSetSelectedTable(frmTable table)
		{
			_selectedTable = table;
			usrRefresh();
		}

		/// <summary>
		/// Returns the field itself rather than a copy, so relationships added through it are the
		/// ones Paint draws and usrSave writes.
		/// </summary>
		public Dictionary<string, clsRelationship> usrRelationships
		{
			get { return _relationships; }
		}

		/// <summary>
		/// Drops every relationship whose key contains the table's key text, then removes the table
		/// form from the panel and marks the model modified. Matches are gathered in a separate
		/// list first because removing Dictionary entries while enumerating its Values would throw.
		/// Returns true in every case.
		/// </summary>
		public bool usrRemoveTable(frmTable table)
		{
			List<clsRelationship> relationships = new List<clsRelationship>();

			foreach (clsRelationship relationship in _relationships.Values)
				if (relationship.Key.Contains(table.usrKey))
					relationships.Add(relationship);

			foreach (clsRelationship relationship in relationships)
				_relationships.Remove(relationship.Key);

			pnlTables.Controls.Remove(table);

			usrIsModified = true;

			return true;
		}

		/// <summary>
		/// Sets the cursor effect: a whole clsTable may be copied onto the diagram, while a column
		/// link is accepted only when exactly one column is dragged and it is not the '*' entry;
		/// anything else shows no-drop.
		/// </summary>
		private void pnlTables_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent(typeof(clsTable)))
			{
				e.Effect = DragDropEffects.Copy;
				return;
			}

			if (e.Data.GetDataPresent(typeof(List<clsLink>)))
			{
				List<clsLink> linkObjectList = (List<clsLink>)e.Data.GetData(typeof(List<clsLink>));

				if (linkObjectList.Count == 1)
					if (linkObjectList[0].FieldName != "*") // no asterisk
						e.Effect = DragDropEffects.Link;
			}
		}

		/// <summary>
		/// Handles both drop kinds. A clsTable becomes a new frmTable at the drop point. A single
		/// column link starts a three-pass target search, and the first outward foreign-key match
		/// ends it at once; otherwise the gathered candidates go to frmLinkDialog. The chosen
		/// target table is then added at the drop point and joined to the source table by a
		/// one-column relationship.
		/// </summary>
		private void pnlTables_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(clsTable)))
			{
				clsTable table = (clsTable)e.Data.GetData(typeof(clsTable));

				frmTable frmTable = new frmTable();
				frmTable.usrInitialize(table);

				// TopLevel must be false before the form can be added as a child control of the
				// panel.
				frmTable.TopLevel = false;
				pnlTables.Controls.Add(frmTable);
				// DragEventArgs carries screen coordinates, so they are converted to panel client
				// coordinates; the table's top-left corner lands under the cursor.
				frmTable.Left = pnlTables.PointToClient(new Point(e.X, e.Y)).X;
				frmTable.Top = pnlTables.PointToClient(new Point(e.X, e.Y)).Y;

				frmTable.BringToFront();
				frmTable.Show();

				usrIsModified = true;

				return;
			}

			if (e.Data.GetDataPresent(typeof(List<clsLink>)))
			{
				clsCandidateLink  targetCandidateLink = null;

				List<clsLink> linkObjectList = (List<clsLink>)e.Data.GetData(typeof(List<clsLink>));

				// DragEnter only allows a link drop for a one-element list, so the first entry is
				// the dragged column.
				clsLink link = linkObjectList[0];

				frmTable sourceFormTable = link.frmTable;
				string sourceFieldName = link.FieldName;
				string sourceColumnFullName = sourceFormTable.usrTableFullName + "." + sourceFieldName;

				// process candidates

				Dictionary<string, clsCandidateLink> candidateLinks = new Dictionary<string, clsCandidateLink>();

				// get source table

				string[] sourceTableName = sourceFormTable.usrTableFullName.Split(new char[] { '.' });

				// A name without a dot is a table with no schema, and 'sales.orders' gives schema
				// 'sales' and table 'orders'; a name with more dots ends the drop with nothing
				// added.
				string sourceSchemaName = string.Empty;
				string sourceTableTxtName = string.Empty;

				if (sourceTableName.Length == 1)
					sourceTableTxtName = sourceTableName[0];
				else if (sourceTableName.Length == 2)
				{
					sourceSchemaName = sourceTableName[0];
					sourceTableTxtName = sourceTableName[1];
				}
				else
					return; // unrecognized table name format

				// Drops silently when the active database does not know the source table.
				clsTable sourceTable = clsApp.ActiveDatabase.GetTable(sourceSchemaName, sourceTableTxtName);

				if (sourceTable == null)
					return;

				// first look for an outward foreign key reference

				clsConstraint constraint;
				clsCandidateLink candidateLink;

				string constraintType;
				string tableOrViewType;

				// Outward pass: a foreign key on the source table whose owning column is the
				// dragged field names the target directly, and the first such match is taken
				// without asking the user.
				foreach (string constraintKey in sourceTable.ForeignConstraints.Keys)
				{
					constraint = sourceTable.ForeignConstraints[constraintKey];

					constraintType = "foreign key";
					tableOrViewType = "table";

					// Constraints named with the EXTERNAL_ prefix are labelled 'external'. Their
					// referenced object is looked up by lowercased schema and table name to tell a
					// view from a table, and stays 'external' when it cannot be found.
					if (constraint.Name.StartsWith("EXTERNAL_"))
					{
						constraintType = "external";
						tableOrViewType = "external";

						if (clsApp.ActiveDatabase.IsSchemas)
						{
							if (	clsApp.ActiveDatabase.Schemas.ContainsKey(constraint.ReferencedSchema.ToLower()) 
								&& (clsApp.ActiveDatabase.Schemas[constraint.ReferencedSchema.ToLower()].Tables.ContainsKey(constraint.ReferencedTable.ToLower()))
							)
								tableOrViewType = clsApp.ActiveDatabase.Schemas[constraint.ReferencedSchema.ToLower()].Tables[constraint.ReferencedTable.ToLower()].IsView ? "view" : "table";
						}
						else
						{
							if (clsApp.ActiveDatabase.Tables.ContainsKey(constraint.ReferencedTable.ToLower()))
								tableOrViewType = clsApp.ActiveDatabase.Tables[constraint.ReferencedTable.ToLower()].IsView ? "view" : "table";
						}
					}


					// Columns holds pairs like 'customer_id=id;region=region_cd': split on ';'
					// into pairs, then each pair on '=' into the owning column and the referenced
					// column.
					string[] columns = constraint.Columns.Split(new char[] { ';' });

					foreach (string column in columns)
					{
						string[] columnParts = column.Split(new char[] { '=' });

						string ownerColumn = columnParts[0].Trim();
						string referencedColumn = columnParts[1].Trim();

						// Exact, case-sensitive compare; the break leaves the pair loop, and the
						// check below then leaves the constraint loop.
						if (ownerColumn == sourceFieldName)
						{
							candidateLink = new clsCandidateLink(constraintType, tableOrViewType, constraint.ReferencedSchema, constraint.ReferencedTable, referencedColumn);
							candidateLinks.Add(candidateLink.Key, candidateLink);
							targetCandidateLink = candidateLink;
							break;
						}
					}

					if (targetCandidateLink != null)
						break;
				}

				// look for an inward foreign key reference

				if (targetCandidateLink == null)
				{
					// Inward pass: each primary-key constraint with a pair whose first part is the
					// dragged field adds a candidate for the constrained schema and table. None is
					// chosen, so the user still picks in the dialog.
					foreach (string constraintKey in sourceTable.PrimaryConstraints.Keys)
					{
						constraint = sourceTable.PrimaryConstraints[constraintKey];

						constraintType = "primary key";
						tableOrViewType = "table";

						if (constraint.Name.StartsWith("EXTERNAL_"))
						{
							constraintType = "external";
							tableOrViewType = "external";

							if (clsApp.ActiveDatabase.IsSchemas)
							{
								if (	clsApp.ActiveDatabase.Schemas.ContainsKey(constraint.ConstrainedSchema.ToLower()) 
									&& (clsApp.ActiveDatabase.Schemas[constraint.ConstrainedSchema.ToLower()].Tables.ContainsKey(constraint.ConstrainedTable.ToLower()))
								)
									tableOrViewType = clsApp.ActiveDatabase.Schemas[constraint.ConstrainedSchema.ToLower()].Tables[constraint.ConstrainedTable.ToLower()].IsView ? "view" : "table";
							}
							else
							{
								if (clsApp.ActiveDatabase.Tables.ContainsKey(constraint.ConstrainedTable.ToLower()))
									tableOrViewType = clsApp.ActiveDatabase.Tables[constraint.ConstrainedTable.ToLower()].IsView ? "view" : "table";
							}
						}

						string[] columns = constraint.Columns.Split(new char[] { ';' });

						foreach (string column in columns)
						{
							string[] columnParts = column.Split(new char[] { '=' });

							string ownerColumn = columnParts[0].Trim();
							string referencedColumn = columnParts[1].Trim();

							if (ownerColumn == sourceFieldName)
							{
								candidateLink = new clsCandidateLink(constraintType, tableOrViewType, constraint.ConstrainedSchema, constraint.ConstrainedTable, referencedColumn);
								candidateLinks.Add(candidateLink.Key, candidateLink);
								break;
							}
						}
					}
				}

				// last ditch, try field name search

				if (targetCandidateLink == null)
				{
					DataTable results = null;

					// Last pass, run only when the database supports it: every column whose name
					// exactly matches the dragged field becomes a 'field name' candidate.
					if (clsApp.ActiveDatabase.CanPerformColumnSearch)
					{
						try
						{
							// The busy status is cleared in finally whether the search succeeds or
							// throws; an exception still propagates out of the drop handler.
							clsApp.AppForm.usrStatusShowBusy("Searching");

							results = clsApp.ActiveDatabase.ColumnSearchExact(sourceFieldName);
						}
						catch
						{
							throw;
						}
						finally
						{
							clsApp.AppForm.usrStatusClear();
						}

						// Each result row supplies type, schema, name and column. A row whose key
						// equals the dragged column's full name is skipped so a field is not
						// offered as its own target, and keys already gathered by the key passes
						// are not added twice.
						foreach (DataRow row in results.Rows)
						{
							candidateLink = new clsCandidateLink("field name"
																		, row["type"].ToString()
																		, row["schema"].ToString()
																		, row["name"].ToString()
																		, row["column"].ToString()
																		);

							if (candidateLink.Key != sourceColumnFullName)
								if (!candidateLinks.ContainsKey(candidateLink.Key))
									candidateLinks.Add(candidateLink.Key, candidateLink);
						}
					}
				}

				// Reached whenever no outward foreign key matched; the dialog opens at the drop
				// point, and anything but OK cancels the drop without changes.
				if (targetCandidateLink == null)
				{
					using frmLinkDialog dialog = new frmLinkDialog(sourceFormTable.usrTableFullName + "." + sourceFieldName, sourceFormTable.usrIsView, candidateLinks);

					dialog.Left = e.X;
					dialog.Top = e.Y;

					dialog.ShowDialog(this);

					if (dialog.DialogResult != DialogResult.OK)
						return;

					targetCandidateLink = dialog.usrSelectedLink;
				}

				// The chosen target must still exist in the active database, otherwise nothing is
				// added.
				clsTable targetTable = clsApp.ActiveDatabase.GetTable(targetCandidateLink.SchemaName, targetCandidateLink.TableName);

				if (targetTable == null)
					return;

				// A new table form is always created for the target, even when the same table is
				// already on the diagram.
				frmTable targetFormTable = new frmTable();

				targetFormTable.usrInitialize(targetTable);

				targetFormTable.TopLevel = false;
				pnlTables.Controls.Add(targetFormTable);
				targetFormTable.Left = pnlTables.PointToClient(new Point(e.X, e.Y)).X;
				targetFormTable.Top = pnlTables.PointToClient(new Point(e.X, e.Y)).Y;

				targetFormTable.BringToFront();
				targetFormTable.Show();

				string relationshipKey;

				// The relationship stores the target as table 1 and the source as table 2, and its
				// single column pair follows the same order: target field first, dragged field
				// second.
				relationshipKey = clsRelationship.BuildKey(sourceFormTable, targetFormTable);

				usrRelationships.Add(relationshipKey, new clsRelationship(targetFormTable, sourceFormTable, RelationshipType.Undefined, RelationshipType.Undefined));

				clsRelationship relationship = usrRelationships[relationshipKey];

				string relationshipColumnKey;

				relationshipColumnKey = clsRelationshipColumn.BuildKey(targetCandidateLink.FieldName, sourceFieldName);

				relationship.Columns.Add(relationshipColumnKey, new clsRelationshipColumn(targetCandidateLink.FieldName, sourceFieldName));

				// The repaint draws the new connector and records its end points for hit-testing.
				usrRefresh();

				usrIsModified = true;
			}
		}

		/// <summary>
		/// Only invalidates; the drawing itself happens in pnlTables_Paint on the next paint
		/// message.
		/// </summary>
		public void usrRefresh()
		{
			pnlTables.Invalidate();
		}

		/// <summary>
		/// Clears IsSelected on every relationship column so no connector is drawn bold, then
		/// repaints.
		/// </summary>
		public void usrDeselectRelationships()
		{
			foreach (clsRelationship relationship in _relationships.Values)
				foreach (clsRelationshipColumn relationshipColumn in relationship.Columns.Values)
					relationshipColumn.IsSelected = false;

			usrRefresh();
		}

		/// <summary>
		/// Draws in two passes: first per-table decorations (selection border and stacked labels
		/// above each table), then every relationship column as three segments with cardinality
		/// text at both ends. It also stores each connector's stub end points in Point1 and Point2,
		/// which MouseDown tests against, so a connector can only be clicked once it has been
		/// painted at its current position.
		/// </summary>
		private void pnlTables_Paint(object sender, PaintEventArgs e)
		{
			using (Graphics g = pnlTables.CreateGraphics())
			{
				g.Clear(pnlTables.BackColor);

				using Pen pen = new Pen(Color.Black);
				using Brush brushBlack = new SolidBrush(Color.Black);
				using Brush brushRed = new SolidBrush(Color.Red);
				using Brush brushGold = new SolidBrush(Color.Gold);
				using Brush brushLightGray = new SolidBrush(Color.LightGray);

				using Font fontVerySmall = new Font("Verdana", 8.00F);
				using Font fontMedium = new Font("Verdana", 11.00F);

				using StringFormat format = new StringFormat();

				g.SmoothingMode = SmoothingMode.HighQuality;

				// Casts each child control to frmTable; labels stack upward, each 18 pixels above
				// the last. With origin and names both on, the timestamp sits at Top-18, the
				// source database at Top-36, the table name at Top-54 and a red warning, if any,
				// at Top-72.
				foreach (frmTable table in pnlTables.Controls)
				{
					int verticalOffset = 0;

					if (table == _selectedTable)
						g.FillRectangle(brushGold, new Rectangle(table.Left - 4, table.Top - 4, table.Width + 8, table.Height + 8));

					if (tsbOrigin.Checked)
					{
						verticalOffset += 18;
						g.DrawString("@ " + table.usrOriginalTableTimestamp, fontVerySmall, brushBlack, table.Left, table.Top - verticalOffset, format);

						verticalOffset += 18;
						g.DrawString("from " + table.usrOriginalTableDatabase, fontVerySmall, brushBlack, table.Left, table.Top - verticalOffset, format);
					}

					if (tsbLabels.Checked)
					{
						verticalOffset += 18;
						g.DrawString(table.usrTableFullName, fontVerySmall, brushBlack, table.Left, table.Top - verticalOffset, format);
					}

					// A missing table shows only the missing warning; the different warning can
					// appear only for tables that are present.
					if (table.usrIsMissingFromActiveDatabase)
					{
						verticalOffset += 18;
						g.DrawString(@"***missing from current database***", fontVerySmall, brushRed, table.Left, table.Top - verticalOffset, format);
					}
					else if (table.usrIsDifferentFromActiveDatabase)
					{
						verticalOffset += 18;
						g.DrawString(@"***different than current database***", fontVerySmall, brushRed, table.Left, table.Top - verticalOffset, format);
					}
				}

				foreach (clsRelationship relationship in _relationships.Values)
				{
					foreach (clsRelationshipColumn relationshipColumn in relationship.Columns.Values)
					{
						// The selected connector is drawn 2 pixels wide and all others 1 pixel
						// wide.
						if (relationshipColumn.IsSelected)
							pen.Width = 2;
						else
							pen.Width = 1;

						Point point1;
						Point point1a;
						Point point2;
						Point point2a;

						// draw lines

						{
							// When table 2 starts left of table 1's horizontal centre, the line
							// leaves table 1's left edge and enters table 2's right edge,
							// otherwise the reverse. Example: table 1 at Left 100 with Width 200
							// has centre 200, so table 2 at Left 150 takes this branch. Each end
							// gets a 24-pixel horizontal stub, and the stub ends are joined by the
							// third segment.
							if (relationship.frmTable2.Left < (   relationship.frmTable1.Left 
																+ (relationship.frmTable1.Width
																 / 2)))
							{
								// draw line from source column point outward
								point1 = new Point(relationship.frmTable1.Left, relationship.frmTable1.usrGetHandlePosition(relationshipColumn.Table1ColumnName));
								point1a = new Point(point1.X - 24, point1.Y);
								// The stub ends, not the table edges, are stored, so the hit-test
								// line is the middle segment.
								relationshipColumn.Point1 = point1a;

								// draw line from target column point outward
								point2 = new Point(relationship.frmTable2.Left + relationship.frmTable2.Width, relationship.frmTable2.usrGetHandlePosition(relationshipColumn.Table2ColumnName));
								point2a = new Point(point2.X + 24, point2.Y);
								relationshipColumn.Point2 = point2a;
							}
							else
							{
								// draw line from source column point outward
								point1 = new Point(relationship.frmTable1.Left + relationship.frmTable1.Width, relationship.frmTable1.usrGetHandlePosition(relationshipColumn.Table1ColumnName));
								point1a = new Point(point1.X + 24, point1.Y);
								relationshipColumn.Point1 = point1a;

								// draw line from target column point outward
								point2 = new Point(relationship.frmTable2.Left, relationship.frmTable2.usrGetHandlePosition(relationshipColumn.Table2ColumnName));
								point2a = new Point(point2.X - 24, point2.Y);
								relationshipColumn.Point2 = point2a;
							}

							g.DrawLine(pen, point1, point1a);
							g.DrawLine(pen, point2, point2a);
							g.DrawLine(pen, point1a, point2a);
						}

						// table 2 relationship type

						string relationshipTypeString;
						SizeF size;

						// Cardinality text for table 2. When the stub runs right from the table
						// edge, the RL string starts at the edge, pulled 4 pixels left if it
						// begins with '>'. Otherwise the LR string is right-aligned to end at the
						// edge, pushed 4 pixels right if it ends with '<'. Subtracting half the
						// measured height centres the text on the line.
						if (point2.X < point2a.X)
						{
							relationshipTypeString = relationship.Table2RelationshipTypeStringRL;

							size = g.MeasureString(relationshipTypeString, fontMedium);

							g.DrawString(relationshipTypeString, fontMedium, brushBlack, point2.X + (relationshipTypeString.StartsWith(">") ? -4 : 0), point2.Y - (size.Height / 2), format);
						}
						else
						{
							relationshipTypeString = relationship.Table2RelationshipTypeStringLR;

							size = g.MeasureString(relationshipTypeString, fontMedium);

							g.DrawString(relationshipTypeString, fontMedium, brushBlack, point2.X - size.Width + (relationshipTypeString.EndsWith("<") ? 4 : 0), point2.Y - (size.Height / 2), format);
						}

						// table 1 relationship type

						if (point1.X < point1a.X)
						{
							// Same placement rules as for table 2, applied at table 1's end.
							relationshipTypeString = relationship.Table1RelationshipTypeStringRL;

							size = g.MeasureString(relationshipTypeString, fontMedium);

							g.DrawString(relationshipTypeString, fontMedium, brushBlack, point1.X + (relationshipTypeString.StartsWith(">") ? -4 : 0), point1.Y - (size.Height / 2), format);
						}
						else
						{
							relationshipTypeString = relationship.Table1RelationshipTypeStringLR;

							size = g.MeasureString(relationshipTypeString, fontMedium);

							g.DrawString(relationshipTypeString, fontMedium, brushBlack, point1.X - size.Width + (relationshipTypeString.EndsWith("<") ? 4 : 0), point1.Y - (size.Height / 2), format);
						}

					}
				}
			}
		}

		/// <summary>
		/// Any click first clears every selection, then tests each relationship column's connector
		/// and selects the first one hit. Both tables highlight the joined fields, and a 3-pixel
		/// line is drawn straight onto the panel as immediate feedback ahead of the invalidated
		/// repaint. Focus is taken so the Delete and arrow keys reach pnlTables_PreviewKeyDown.
		/// </summary>
		private void pnlTables_MouseDown(object sender, MouseEventArgs e)
		{
			pnlTables.Focus();

			_selectedRelationship = null;
			_selectedRelationshipColumn = null;
			_selectedTable = null;

			usrDeselectRelationships();

			using (Graphics g = pnlTables.CreateGraphics())
			{
				foreach (clsRelationship relationship in _relationships.Values)
				{
					foreach (clsRelationshipColumn relationshipColumn in relationship.Columns.Values)
					{
						if (relationshipColumn.IsPointOnLine(e.X, e.Y))
						{
							_selectedRelationship = relationship;
							_selectedRelationshipColumn = relationshipColumn;
							relationshipColumn.IsSelected = true;
							relationship.frmTable1.usrSelectFieldByName(relationshipColumn.Table1ColumnName);
							relationship.frmTable2.usrSelectFieldByName(relationshipColumn.Table2ColumnName);
							usrRefresh();
							g.DrawLine(new Pen(Color.Black, 3), relationshipColumn.Point1, relationshipColumn.Point2);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the relationship menu on right-button release, but only when MouseDown has just
		/// selected a connector.
		/// </summary>
		private void pnlTables_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			if (_selectedRelationshipColumn == null)
				return;

			cmsRelationship.Show(pnlTables, e.X, e.Y);
		}

		/// <summary>
		/// Delete removes the selected relationship column through the menu handler, which ignores
		/// the call when nothing is selected. Marking the arrow keys as input keys keeps them from
		/// moving focus to another control.
		/// </summary>
		private void pnlTables_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tsmiRelationshipDelete_Click(null, null);
				e.IsInputKey = true;
				return;
			}

			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
				e.IsInputKey = true;
		}

		/// <summary>
		/// Double-clicking a connector opens the same cardinality editor as the context menu.
		/// </summary>
		private void pnlTables_DoubleClick(object sender, EventArgs e)
		{
			if (_selectedRelationship == null)
				return;

			tsmiRelationshipEdit_Click(null, null);
		}

		/// <summary>
		/// The dialog edits the selected relationship; only an OK result repaints and flags the
		/// model modified.
		/// </summary>
		private void tsmiRelationshipEdit_Click(object sender, EventArgs e)
		{
			if (_selectedRelationship == null)
				return;

			using (frmRelationshipDialog dialog = new frmRelationshipDialog(_selectedRelationship))
			{
				if (dialog.ShowDialog(clsApp.AppForm) == DialogResult.OK)
				{
					usrRefresh();
					usrIsModified = true;
				}
			}
		}

		/// <summary>
		/// Removes only the selected column pair. The whole relationship is removed once its last
		/// pair is gone, so no empty relationship is left to be drawn or saved.
		/// </summary>
		private void tsmiRelationshipDelete_Click(object sender, EventArgs e)
		{
			if (_selectedRelationship == null)
				return;

			if (_selectedRelationshipColumn == null)
				return;

			_selectedRelationship.Columns.Remove(_selectedRelationshipColumn.Key);

			if (_selectedRelationship.Columns.Count == 0)
				_relationships.Remove(_selectedRelationship.Key);

			usrRefresh();
			usrIsModified = true;
		}

		/// <summary>
		/// The setter does nothing while loading. The tab text changes only when the flag actually
		/// flips: true prefixes '* ' to the name, and false restores the bare name from usrName.
		/// </summary>
		public bool usrIsModified
		{
			get { return _usrIsModified; }
			set
			{
				if (_isLoading)
					return;

				bool statusChanged = (_usrIsModified != value);

				_usrIsModified = value;

				if (statusChanged)
					if (_usrIsModified)
						Text = "* " + usrName;
					else
						Text = usrName;
			}
		}

		public string usrFilePath
		{
			get { return _filePath; }

			set { _filePath = value; }
		}

		/// <summary>
		/// Tab text with a leading '*' stripped and trimmed, so '* sales.mdl' gives 'sales.mdl'.
		/// </summary>
		public string usrName
		{
			get
			{
				string text = Text;

				if (text.StartsWith("*"))
					text = text.Substring(1).Trim();

				return text;
			}
		}

		/// <summary>
		/// Replaces the whole diagram with the contents of a model file. It reads the title from
		/// model_tb, then each table_tb row with its table_column_tb rows in column_nr order, then
		/// each relationship_tb row with its relationship_column_tb pairs. Whatever was loaded
		/// before a failure stays on the panel, and _isLoading is reset in finally either way.
		/// </summary>
		public void usrOpen(string filePath)
		{
			_isLoading = true;

			try
			{
				clsApp.AppForm.usrStatusShowBusy("Opening " + filePath);

				_filePath = filePath;
				Text = Path.GetFileName(_filePath);
				ToolTipText = _filePath;

				// Existing relationships and tables are removed before loading so the file is not
				// merged into the old diagram.
				_relationships.Clear();
				pnlTables.Controls.Clear();
				pnlTables.Invalidate();
				string connectionString = string.Format(@"SQLITE:Data Source=""{0}""", _filePath);
				StringBuilder sb = new StringBuilder();

				sb.AppendLine("select diagram_title_tx from model_tb");

				DataSet ds = clsDb.GetDataSet(connectionString, sb.ToString());

				// Throws, and so reports a load error, if model_tb has no row.
				txtDiagramTitle.Text = ds.Tables[0].Rows[0][0].ToString();

				sb = new StringBuilder();
				sb.AppendLine("select");                                      
				sb.AppendLine("   table_key");                                
				sb.AppendLine("  ,name_tx");                                  
				sb.AppendLine("  ,is_view_tx");                               
				sb.AppendLine("  ,original_table_database_tx");               
				sb.AppendLine("  ,original_table_timestamp_tx");
				sb.AppendLine("  ,original_table_snapshot_tx");
				sb.AppendLine("  ,location_x");                               
				sb.AppendLine("  ,location_y");                               
				sb.AppendLine("  ,size_width");                               
				sb.AppendLine("  ,size_height");                              
				sb.AppendLine("from table_tb");

				DataSet dsTables = clsDb.GetDataSet(connectionString, sb.ToString());

				Dictionary<string, frmTable> tableLookup = new Dictionary<string, frmTable>();

				foreach (DataRow tableRow in dsTables.Tables[0].Rows)
				{
					frmTable frmTable = new frmTable();

					string tableKey = tableRow["table_key"].ToString();

					sb = new StringBuilder();
					sb.AppendLine("select");                      
					sb.AppendLine("   name_tx");                 
					sb.AppendLine("  ,datatype_tx");               
					sb.AppendLine("  ,nulls_tx");                  
					sb.AppendLine("  ,keys_tx");                   
					sb.AppendLine("  ,forecolor_tx");              
					sb.AppendLine("  ,is_selected_tx");            
					sb.AppendLine("from table_column_tb");         
					// Single quotes in the key are doubled so the key text stays inside the SQL
					// string literal.
					sb.AppendLine("where table_key = '" + tableKey.Replace("'", "''") + "'");
					sb.AppendLine("order by column_nr;");

					DataSet dsTableColumns = clsDb.GetDataSet(connectionString, sb.ToString());

					List<clsTableField> tableFields = new List<clsTableField>();

					foreach (DataRow tableColumnRow in dsTableColumns.Tables[0].Rows)
					{
						clsTableField field = new clsTableField();

						field.Keys = tableColumnRow["keys_tx"].ToString();
						field.Name = tableColumnRow["name_tx"].ToString();
						field.DataType = tableColumnRow["datatype_tx"].ToString();
						field.Nulls = tableColumnRow["nulls_tx"].ToString();
						// Colour and flag read back the text usrSave writes with Color.Name and
						// bool.ToString, such as 'Red' and 'True'.
						field.ForeColor = Color.FromName(tableColumnRow["forecolor_tx"].ToString());
						field.IsSelected = bool.Parse(tableColumnRow["is_selected_tx"].ToString());

						tableFields.Add(field);
					}

					frmTable.usrInitialize(tableKey
										 , tableRow["name_tx"].ToString()
										 , bool.Parse(tableRow["is_view_tx"].ToString())
										 , tableRow["original_table_database_tx"].ToString()
										 , tableRow["original_table_timestamp_tx"].ToString()
										 , tableRow["original_table_snapshot_tx"].ToString()
										 , tableFields
										 );

					frmTable.TopLevel = false;
					pnlTables.Controls.Add(frmTable);
					// Negative saved positions are clamped to 0, so a table is never placed above
					// or to the left of the panel's origin.
					frmTable.Left = Math.Max(0, int.Parse(tableRow["location_x"].ToString()));
					frmTable.Top = Math.Max(0, int.Parse(tableRow["location_y"].ToString()));
					frmTable.Width = int.Parse(tableRow["size_width"].ToString());
					frmTable.Height = int.Parse(tableRow["size_height"].ToString());

					frmTable.BringToFront();
					frmTable.Show();

					// Maps saved table keys to the new forms so relationship rows can find their
					// tables; a duplicate key in the file throws and ends the load.
					tableLookup.Add(frmTable.usrKey, frmTable);
				}

				sb = new StringBuilder();
				sb.AppendLine("select");                      
				sb.AppendLine("   relationship_key");                 
				sb.AppendLine("  ,table_1_key");               
				sb.AppendLine("  ,table_2_key");               
				sb.AppendLine("  ,table_1_type_tx");           
				sb.AppendLine("  ,table_2_type_tx");           
				sb.AppendLine("from relationship_tb");         

				DataSet dsRelationships = clsDb.GetDataSet(connectionString, sb.ToString());

				foreach (DataRow relationshipRow in dsRelationships.Tables[0].Rows)
				{
					RelationshipType table1RelationshipType = RelationshipType.Undefined;

					// Type text is matched against the enum names that usrSave writes with
					// ToString; any other text reads as Undefined.
					switch (relationshipRow["table_1_type_tx"].ToString())
					{
						case "ZeroOrOne":
							table1RelationshipType = RelationshipType.ZeroOrOne;
							break;
						case "OneAndOnlyOne":
							table1RelationshipType = RelationshipType.OneAndOnlyOne;
							break;
						case "ZeroToMany":
							table1RelationshipType = RelationshipType.ZeroToMany;
							break;
						case "OneToMany":
							table1RelationshipType = RelationshipType.OneToMany;
							break;
						default:
							table1RelationshipType = RelationshipType.Undefined;
							break;
					}

					RelationshipType table2RelationshipType = RelationshipType.Undefined;

					switch (relationshipRow["table_2_type_tx"].ToString())
					{
						case "ZeroOrOne":
							table2RelationshipType = RelationshipType.ZeroOrOne;
							break;
						case "OneAndOnlyOne":
							table2RelationshipType = RelationshipType.OneAndOnlyOne;
							break;
						case "ZeroToMany":
							table2RelationshipType = RelationshipType.ZeroToMany;
							break;
						case "OneToMany":
							table2RelationshipType = RelationshipType.OneToMany;
							break;
						default:
							table2RelationshipType = RelationshipType.Undefined;
							break;
					}

					// A relationship row naming a table key absent from table_tb throws
					// KeyNotFoundException, which the catch below reports as a load error.
					clsRelationship relationship = new clsRelationship(tableLookup[relationshipRow["table_1_key"].ToString()]
																	 , tableLookup[relationshipRow["table_2_key"].ToString()]
																	 , table1RelationshipType
																	 , table2RelationshipType
																	 );

					sb = new StringBuilder();
					sb.AppendLine("select");                      
					sb.AppendLine("   relationship_key");                 
					sb.AppendLine("  ,table_1_column");               
					sb.AppendLine("  ,table_2_column");               
					sb.AppendLine("from relationship_column_tb");         
					sb.AppendLine("where relationship_key = '" + relationshipRow["relationship_key"].ToString().Replace("'", "''") + "'");         

					DataSet dsRelationshipColumns = clsDb.GetDataSet(connectionString, sb.ToString());
				
					foreach (DataRow relationshipColumnRow in dsRelationshipColumns.Tables[0].Rows)
					{
						clsRelationshipColumn relationshipColumn = new clsRelationshipColumn(relationshipColumnRow["table_1_column"].ToString()
																						   , relationshipColumnRow["table_2_column"].ToString()
																						   );

						relationship.Columns.Add(relationshipColumn.Key, relationshipColumn);
					}

					// Added only after all its column pairs are read, keyed by the relationship's
					// own Key.
					_relationships.Add(relationship.Key, relationship);
				}
			}
			catch
			{
				_filePath = string.Empty; // a later save asks where, so the damaged file is not overwritten
				clsApp.AppMessageBoxError(string.Format("Error loading model builder file." + "\n" + "\n" + @"'{0}'", filePath));
			}
			finally
			{
				clsApp.AppForm.usrStatusClear();

				_isLoading = false;
			}
		}

		/// <summary>
		/// Saves to the current file, or asks for a path first when the model has never been saved;
		/// returns false when Save As is cancelled.
		/// </summary>
		public bool usrSave()
		{
			if (string.IsNullOrEmpty(_filePath))
				return usrSaveAs();

			return usrSave(_filePath);
		}

		/// <summary>
		/// Builds the whole file as one SQL script, schema first and then inserts, and runs it
		/// against a new SQLite file beside the target. Only after that succeeds does it replace
		/// the target. Any exception propagates to the caller after the busy status is cleared, and
		/// the modified flag stays set.
		/// </summary>
		public bool usrSave(string filePath)
		{
			try
			{
				clsApp.AppForm.usrStatusShowBusy("Saving " + filePath);

				string savePath = filePath + ".tmp"; // written beside the file, which it replaces once complete
				// A leftover temporary file from an earlier attempt is deleted so the create-table
				// statements start from an empty database.
				File.Delete(savePath);

				// Setting the tab text to the bare file name drops any '*' marker; the
				// usrIsModified change below then writes the same name.
				Text = Path.GetFileName(filePath);
				ToolTipText = filePath;
				string connectionString = string.Format(@"Data Source=""{0}""", savePath);
				StringBuilder sb;

				using (SQLiteConnection conn = new SQLiteConnection(connectionString))
				{
					using (SQLiteCommand cmd = conn.CreateCommand())
					{
						sb = new StringBuilder();

						sb.AppendLine("create table model_tb (");
						sb.AppendLine("  version_tx       text");
						sb.AppendLine(" ,diagram_title_tx text");
						sb.AppendLine(");");

						sb.AppendLine("create table table_tb (");
						sb.AppendLine("  table_key                   text");
						sb.AppendLine(" ,name_tx                     text");
						sb.AppendLine(" ,is_view_tx                  text");
						sb.AppendLine(" ,original_table_database_tx  text");
						sb.AppendLine(" ,original_table_timestamp_tx text");
						sb.AppendLine(" ,original_table_snapshot_tx  text");
						sb.AppendLine(" ,location_x                  integer");
						sb.AppendLine(" ,location_y                  integer");
						sb.AppendLine(" ,size_width                  integer");
						sb.AppendLine(" ,size_height                 integer");
						sb.AppendLine(");");

						sb.AppendLine("create table table_column_tb (");
						sb.AppendLine("  table_key             text");
						sb.AppendLine(" ,column_nr             integer");
						sb.AppendLine(" ,name_tx               text");
						sb.AppendLine(" ,datatype_tx           text");
						sb.AppendLine(" ,nulls_tx              text");
						sb.AppendLine(" ,keys_tx               text");
						sb.AppendLine(" ,forecolor_tx          text");
						sb.AppendLine(" ,is_selected_tx        text");
						sb.AppendLine(");");

						sb.AppendLine("create table relationship_tb (");
						sb.AppendLine("  relationship_key      text");
						sb.AppendLine(" ,table_1_key           text");
						sb.AppendLine(" ,table_1_type_tx       text");
						sb.AppendLine(" ,table_2_key           text");
						sb.AppendLine(" ,table_2_type_tx       text");
						sb.AppendLine(");");

						sb.AppendLine("create table relationship_column_tb (");
						sb.AppendLine("  relationship_key text");
						sb.AppendLine(" ,table_1_column        text");
						sb.AppendLine(" ,table_2_column        text");
						sb.AppendLine(");");

						// Tables scrolled above or left of the panel have negative locations. The
						// smallest X and Y, never above 0, become an offset that shifts every
						// saved position to start at 0: tables at X -30 and 50 give an offset of
						// 30 and are saved at 0 and 80.
						int minX = 0;
						int minY = 0;

						foreach (Control control in pnlTables.Controls)
							if (control is frmTable)
							{
								frmTable table = (frmTable)control;

								minX = Math.Min(minX, table.Location.X);
								minY = Math.Min(minY, table.Location.Y);
							}

						if (minX < 0)
							minX = Math.Abs(minX); // offset to zero
						else
							minX = 0; // no offset needed

						if (minY < 0)
							minY = Math.Abs(minY); // offset to zero
						else
							minY = 0; // no offset needed

						sb.AppendLine("insert into model_tb values (");
						sb.AppendLine("   '1.0'");
						// DelimitString turns each text value into a SQL literal for the script.
						sb.AppendLine("  ," + clsAppUtility.DelimitString(txtDiagramTitle.Text.Trim()));
						sb.AppendLine(");");

						foreach (Control control in pnlTables.Controls)
						{
							if (control is frmTable)
							{
								frmTable frmTable = (frmTable)control;

								sb.AppendLine("insert into table_tb values (");
								sb.AppendLine("   " + clsAppUtility.DelimitString(frmTable.usrKey));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(frmTable.usrTableFullName));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(frmTable.usrIsView.ToString()));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(frmTable.usrOriginalTableDatabase.ToString()));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(frmTable.usrOriginalTableTimestamp.ToString()));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(frmTable.usrOriginalTableSnapshot.ToString()));
								sb.AppendLine("  ," + (minX + frmTable.Location.X).ToString());
								sb.AppendLine("  ," + (minY + frmTable.Location.Y).ToString());
								sb.AppendLine("  ," + frmTable.Size.Width.ToString());
								sb.AppendLine("  ," + frmTable.Size.Height.ToString());
								sb.AppendLine(");");

								foreach (clsTableField field in frmTable.usrTableColumns)
								{
									sb.AppendLine("insert into table_column_tb values (");
									sb.AppendLine("   " + clsAppUtility.DelimitString(frmTable.usrKey));
									// Column_Nr is the value usrOpen orders by when it reads the
									// columns back.
									sb.AppendLine("  , " + field.Column_Nr.ToString());
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.Name));
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.DataType));
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.Nulls));
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.Keys));
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.ForeColor.Name.ToString()));
									sb.AppendLine("  ," + clsAppUtility.DelimitString(field.IsSelected.ToString()));
									sb.AppendLine(");");
								}
							}
						}

						foreach (clsRelationship relationship in _relationships.Values)
						{
							sb.AppendLine("insert into relationship_tb values (");
							sb.AppendLine("   " + clsAppUtility.DelimitString(relationship.Key));
							sb.AppendLine("  ," + clsAppUtility.DelimitString(relationship.frmTable1.usrKey));
							// Cardinalities are written as enum names, which usrOpen maps back
							// with its switch.
							sb.AppendLine("  ," + clsAppUtility.DelimitString(relationship.Table1RelationshipType.ToString()));
							sb.AppendLine("  ," + clsAppUtility.DelimitString(relationship.frmTable2.usrKey));
							sb.AppendLine("  ," + clsAppUtility.DelimitString(relationship.Table2RelationshipType.ToString()));
							sb.AppendLine(");");

							foreach (clsRelationshipColumn relationshipColumn in relationship.Columns.Values)
							{
								sb.AppendLine("insert into relationship_column_tb values (");
								sb.AppendLine("   " + clsAppUtility.DelimitString(relationship.Key));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(relationshipColumn.Table1ColumnName));
								sb.AppendLine("  ," + clsAppUtility.DelimitString(relationshipColumn.Table2ColumnName));
								sb.AppendLine(");");
							}
						}

						cmd.CommandText = sb.ToString();

						try
						{
							clsApp.AppForm.usrStatusShowBusy("Saving '" + filePath + "'");

							conn.Open();

							// All statements run in one transaction and are committed only if
							// every one succeeds.
							cmd.Transaction = conn.BeginTransaction();
							cmd.ExecuteNonQuery();
							cmd.Transaction.Commit();

							conn.Close();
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
				}

				// The original file is deleted and the finished temporary file is renamed into its
				// place, so a failure while writing leaves the original untouched.
				File.Delete(filePath);
				File.Move(savePath, filePath);

				usrIsModified = false;

				return true;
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
		/// Seeds the dialog with the tab name for a new model, or with the current folder and file
		/// name for a saved one. On OK the chosen path becomes the document's path before saving.
		/// </summary>
		public bool usrSaveAs()
		{
			if (string.IsNullOrEmpty(_filePath))
				saveFileDialog.FileName = usrName;
			else
			{
				FileInfo fileInfo = new FileInfo(_filePath);

				saveFileDialog.InitialDirectory = fileInfo.DirectoryName;
				saveFileDialog.FileName = fileInfo.Name;
			}

			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				_filePath = saveFileDialog.FileName;

				return usrSave(_filePath);
			}

			return false;
		}

		/// <summary>
		/// Copies the scroll position from the event onto the panel's scroll bar for the
		/// orientation being scrolled.
		/// </summary>
		private void pnlTables_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
			{
				pnlTables.VerticalScroll.Value = e.NewValue;
				return;
			}

			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
			{
				pnlTables.HorizontalScroll.Value = e.NewValue;
				return;
			}
		}

		private void pnlTables_Resize(object sender, EventArgs e)
		{
			usrAdjustPanel();
		}

		/// <summary>
		/// Sets AutoScrollMargin to how far the furthest table edge reaches past the panel. A table
		/// whose right edge is at 900 in a 709-pixel-wide panel gives a width margin of 191, and
		/// tables inside the panel give 0. The _isAdjusting flag makes a nested call return at
		/// once.
		/// </summary>
		public void usrAdjustPanel()
		{
			if (_isAdjusting)
				return;

			_isAdjusting = true;

			int maxX = 0;
			int maxY = 0;
			int extensionWidth;
			int extensionHeight;

			foreach (frmTable formTable in pnlTables.Controls)
			{
				maxX = Math.Max(maxX, formTable.Location.X + formTable.Width);
				maxY = Math.Max(maxY, formTable.Location.Y + formTable.Height);
			}

			extensionWidth = Math.Max(0, maxX - pnlTables.Width);
			extensionHeight = Math.Max(0, maxY - pnlTables.Height);

			pnlTables.AutoScrollMargin = new Size(extensionWidth, extensionHeight);

			_isAdjusting = false;
		}

		/// <summary>
		/// Tab menu actions delegate to the application, which closes this document, all documents,
		/// or all but this one.
		/// </summary>
		private void tsmiEditorTabClose_Click(object sender, EventArgs e)
		{
			clsApp.FileClose();
		}

		private void tsmiEditorTabCloseAllDocuments_Click(object sender, EventArgs e)
		{
			clsApp.FileCloseAll(false);
		}

		private void tsmiEditorTabCloseAllButThis_Click(object sender, EventArgs e)
		{
			clsApp.FileCloseAll(true);
		}

		/// <summary>
		/// Counts only the frmTable children of the panel.
		/// </summary>
		private int usrTableCount
		{
			get
			{
				int count = 0;

				foreach (Control control in pnlTables.Controls)
					if (control is frmTable)
						count++;

				return count;
			}
		}

		/// <summary>
		/// When true, FormClosing skips the save prompt entirely.
		/// </summary>
		public bool usrIsFormClosingAlreadyHandled { get; set; }

		public string usrSqlText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Prompts to save when the model is modified and either already has a file or the user is
		/// closing it directly; a modified, never-saved model closed for another reason closes
		/// without asking. Cancel keeps the form open, Yes saves and keeps the form open if the
		/// save does not complete, and No closes without saving.
		/// </summary>
		private void frmModelBuilder_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (usrIsFormClosingAlreadyHandled)
				return;

			if (   (usrIsModified && (usrFilePath != null && usrFilePath != string.Empty))
				|| (usrIsModified && e.CloseReason == CloseReason.UserClosing)
				)
			{
				string messageText = string.Empty;

				// The prompt shows the tab text with '*' and spaces trimmed when there is no file
				// yet, and the full path otherwise.
				if (usrFilePath == null || usrFilePath == string.Empty)
					messageText = "Save file: '" + this.Text.Trim(new char[] { '*', ' ' }) + "' ?";
				else
					messageText = "Save file: '" + usrFilePath + "' ?";

				DialogResult dialogResult = MessageBox.Show(this, messageText, clsApp.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

				if (dialogResult == DialogResult.Cancel)
					e.Cancel = true;
				else if (dialogResult == DialogResult.Yes)
					e.Cancel = !usrSave();
			}
		}

		public void usrUnwireEditorEvents()
		{
		}

		/// <summary>
		/// After a Yes confirmation, closes every child of the panel, walking backwards so the
		/// indexes stay valid if closing a table removes it from Controls.
		/// </summary>
		private void tsbClear_Click(object sender, EventArgs e)
		{
			if (clsApp.AppMessageBoxYesNo("Clear *ALL* content from model?", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				for (int i = (pnlTables.Controls.Count - 1); i >= 0; i--)
				{
					((frmTable)(pnlTables.Controls[i])).Close();
				}
			}
		}

		/// <summary>
		/// Hands the live relationship dictionary to a modal viewer.
		/// </summary>
		private void tsbShowRelationshipsAsText_Click(object sender, EventArgs e)
		{
			using (frmShowRelationshipsAsText frmShowRelationshipsAsText = new frmShowRelationshipsAsText())
			{
				frmShowRelationshipsAsText.usrInitialize(_relationships);

				frmShowRelationshipsAsText.ShowDialog(this);
			}
		}

		/// <summary>
		/// Collapses or expands every table form; the two handlers differ only in the call they
		/// make.
		/// </summary>
		private void tsbCollapseAllTables_Click(object sender, EventArgs e)
		{
			foreach (Control control in pnlTables.Controls)
				if (control is frmTable)
					((frmTable)control).usrCollapse();
		}

		private void tsbExpandAllTables_Click(object sender, EventArgs e)
		{
			foreach (Control control in pnlTables.Controls)
				if (control is frmTable)
					((frmTable)control).usrExpand();
		}

		public void usrCheckFileCurrency()
		{
			;
		}

		/// <summary>
		/// Does nothing on an empty diagram. Otherwise it passes the title, every table form and a
		/// list copy of the relationships to the modal diagram dialog.
		/// </summary>
		private void tsbGenerateVisioDiagram_Click(object sender, EventArgs e)
		{
			if (usrTableCount == 0)
				return;

			List<frmTable> tables = new List<frmTable>();

			foreach (Control control in pnlTables.Controls)
				if (control is frmTable)
					tables.Add((frmTable)control);

			using (frmGenerateVisioDiagramDialog dialog = new frmGenerateVisioDiagramDialog())
			{
				dialog.usrInitialize(txtDiagramTitle.Text.Trim(), tables, _relationships.Values.ToList());

				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Marks each table form as missing from the active database, or as different when its
		/// trimmed saved column snapshot no longer equals the live table's; the next paint shows
		/// the red warnings. Lookups use the name parts as written, without lowercasing. A
		/// schema-qualified name is found only in a database with schemas, and an unqualified one
		/// only in a database without them. Errors are shown in a message box rather than thrown.
		/// </summary>
		private void tsbCheck_Click(object sender, EventArgs e)
		{
			if (usrTableCount == 0)
				return;

			if (clsApp.ActiveDatabase == null)
				return;

			try
			{
				clsApp.AppForm.usrStatusShowBusy("Validating model against current database");

				foreach (Control control in pnlTables.Controls)
				{
					if (control is frmTable)
					{
						frmTable frmTable = (frmTable)control;

						string schemaName = string.Empty;
						string tableName = string.Empty;

						// Empty parts are dropped, so '.orders' still yields table 'orders'; at
						// most the first two parts are used.
						string[] tableNameParts = frmTable.usrTableFullName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

						if (tableNameParts.Length == 1)
							tableName = tableNameParts[0];
						else
						{
							schemaName = tableNameParts[0];
							tableName = tableNameParts[1];
						}

						clsTable clsActiveTable = null;

						if (schemaName.Length > 0 && (clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Schemas.ContainsKey(schemaName)) && (clsApp.ActiveDatabase.Schemas[schemaName].Tables.ContainsKey(tableName)))
							clsActiveTable = clsApp.ActiveDatabase.Schemas[schemaName].Tables[tableName];
						else if (schemaName.Length == 0 && !clsApp.ActiveDatabase.IsSchemas && (clsApp.ActiveDatabase.Tables.ContainsKey(tableName)))
							clsActiveTable = clsApp.ActiveDatabase.Tables[tableName];

						frmTable.usrIsMissingFromActiveDatabase = (clsActiveTable == null);

						// The different flag is set only for tables that were found.
						if (!frmTable.usrIsMissingFromActiveDatabase)
							frmTable.usrIsDifferentFromActiveDatabase = (frmTable.usrOriginalTableSnapshot.Trim() != clsActiveTable.ColumnSnapshot.Trim());
					}
				}

				usrRefresh();

				clsApp.AppForm.usrStatusClear();

				clsApp.AppMessageBoxInfo("model validation complete");
			}
			catch (Exception ex)
			{
				clsApp.AppForm.usrStatusClear();

				clsApp.AppMessageBoxError(ex.Message);
			}
		}

		/// <summary>
		/// Toggles the name labels above each table and repaints.
		/// </summary>
		private void tsbLabels_Click(object sender, EventArgs e)
		{
			tsbLabels.Checked = !tsbLabels.Checked;
			usrRefresh();
		}

		/// <summary>
		/// Writes the saved snapshot of each distinct table name to left.txt and the live
		/// definition to right.txt in the temp data folder, then opens both in the configured
		/// external compare tool. Both files are overwritten on each run, and the tables are
		/// written in the same panel order so matching sections line up.
		/// </summary>
		private void tsbCompare_Click(object sender, EventArgs e)
		{
			if (!clsApp.ExternalCompareUtilityDefined())
			{
				clsApp.AppMessageBoxInfo("Please define an external text comparison utility in application settings.");
				return;
			}

			if (clsApp.ActiveDatabase == null)
			{
				clsApp.AppMessageBoxInfo("No Active Database");
				return;
			}

			string leftFilePath = string.Format(@"{0}\left.txt", clsAppSettings.Application_TempDataFolder_DbView);
			string rightFilePath = string.Format(@"{0}\right.txt", clsAppSettings.Application_TempDataFolder_DbView);

			try
			{
				clsApp.AppForm.usrStatusShowBusy("Comparing model against current database");

				List<string> alreadySavedFullTableNames = new List<string>();

				using (StreamWriter swLeft = new StreamWriter(leftFilePath, false))
				using (StreamWriter swRight = new StreamWriter(rightFilePath, false))
				{
					foreach (Control control in pnlTables.Controls)
						if (control is frmTable)
						{
							frmTable frmTable = (frmTable)control;

							// A table placed on the diagram more than once is written only once.
							if (!alreadySavedFullTableNames.Contains(frmTable.usrTableFullName))
							{
								alreadySavedFullTableNames.Add(frmTable.usrTableFullName);

								string schemaName = string.Empty;
								string tableName = string.Empty;

								string[] tableNameParts = frmTable.usrTableFullName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

								if (tableNameParts.Length == 1)
									tableName = tableNameParts[0];
								else
								{
									schemaName = tableNameParts[0];
									tableName = tableNameParts[1];
								}

								clsTable clsActiveTable = null;

								if (schemaName.Length > 0 && (clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Schemas.ContainsKey(schemaName)) && (clsApp.ActiveDatabase.Schemas[schemaName].Tables.ContainsKey(tableName)))
									clsActiveTable = clsApp.ActiveDatabase.Schemas[schemaName].Tables[tableName];
								else if (schemaName.Length == 0 && !clsApp.ActiveDatabase.IsSchemas && (clsApp.ActiveDatabase.Tables.ContainsKey(tableName)))
									clsActiveTable = clsApp.ActiveDatabase.Tables[tableName];

								swLeft.WriteLine(new string('-', 80));
								swLeft.WriteLine(@"-- " + frmTable.usrTableFullName + (frmTable.usrIsView ? " (VIEW)" : " (TABLE)"));
								swLeft.WriteLine(new string('-', 80));
								swLeft.WriteLine();
								swLeft.WriteLine(@"-- Original Database : " + frmTable.usrOriginalTableDatabase.Trim());
								swLeft.WriteLine(@"-- Original Timestamp: " + frmTable.usrOriginalTableTimestamp);
								swLeft.WriteLine();
								swLeft.WriteLine(frmTable.usrOriginalTableSnapshot.Trim());
								swLeft.WriteLine();

								// A table that is not in the active database still gets a
								// right-hand section with a not-found marker, so the two files
								// keep the same sections.
								if (clsActiveTable == null)
								{
									swRight.WriteLine(new string('-', 80));
									swRight.WriteLine(@"-- " + frmTable.usrTableFullName + (frmTable.usrIsView ? " (VIEW)" : " (TABLE)"));
									swRight.WriteLine(new string('-', 80));
									swRight.WriteLine();
									swRight.WriteLine(@"-- Active  Database : " + clsApp.ActiveDatabase.DatabaseName.Trim());
									swRight.WriteLine(@"-- Current Timestamp: " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss UTC"));
									swRight.WriteLine();
									swRight.WriteLine(@"*** NOT FOUND IN ACTIVE DATABASE ***");
									swRight.WriteLine();
								}
								else
								{
									swRight.WriteLine(new string('-', 80));
									swRight.WriteLine(@"-- " + clsActiveTable.FullName + (clsActiveTable.IsView ? " (VIEW)" : " (TABLE)"));
									swRight.WriteLine(new string('-', 80));
									swRight.WriteLine();
									swRight.WriteLine(@"-- Active  Database : " + clsApp.ActiveDatabase.DatabaseName.Trim());
									swRight.WriteLine(@"-- Current Timestamp: " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss UTC"));
									swRight.WriteLine();
									swRight.WriteLine(clsActiveTable.ColumnSnapshot.Trim());
									swRight.WriteLine();
								}
							}
						}

					swLeft.WriteLine(new string('-', 80));
					swLeft.WriteLine(@"-- end of file");
					swLeft.WriteLine(new string('-', 80));

					swRight.WriteLine(new string('-', 80));
					swRight.WriteLine(@"-- end of file");
					swRight.WriteLine(new string('-', 80));

					swRight.Flush();
					swRight.Close();
					swLeft.Flush();
					swLeft.Close();
				}

				// The paths are quoted so folders with spaces reach the tool as single arguments.
				clsAppUtility.StartProcess(clsAppSettings.Application_ExternalCompareUtility, string.Format(@"""{0}"" ""{1}""", leftFilePath, rightFilePath));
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
		/// Saving goes through the application's file command rather than calling usrSave directly.
		/// </summary>
		private void tsbSave_Click(object sender, EventArgs e)
		{
			clsApp.FileSave();
		}

		/// <summary>
		/// Toggles the origin lines (source database and timestamp) above each table and repaints.
		/// </summary>
		private void tsbOrigin_Click(object sender, EventArgs e)
		{
			tsbOrigin.Checked = !tsbOrigin.Checked;
			usrRefresh();
		}

		/// <summary>
		/// Same application save command as the toolbar button.
		/// </summary>
		private void tsmiEditorTabSave_Click(object sender, EventArgs e)
		{
			clsApp.FileSave();
		}

		/// <summary>
		/// Copies the file path to the clipboard; a model that has never been saved has no path, so
		/// the command does nothing.
		/// </summary>
		private void tsmiEditorTabCopyFullPath_Click(object sender, EventArgs e)
		{
			if (usrFilePath == null)
				return;

			if (usrFilePath.Length == 0)
				return;

			Clipboard.SetText(usrFilePath);
		}

		/// <summary>
		/// Opens the folder that holds the saved file; does nothing for a model that has never been
		/// saved.
		/// </summary>
		private void tsmiEditorTabOpenContainingFolder_Click(object sender, EventArgs e)
		{
			if (usrFilePath == null)
				return;

			if (usrFilePath.Length == 0)
				return;

			FileInfo fileInfo = new FileInfo(usrFilePath);

			clsAppUtility.ShellExecute(fileInfo.DirectoryName);
		}

		/// <summary>
		/// The explicit IDocument.Close goes through the form's own Close, so FormClosing and its
		/// save prompt still run.
		/// </summary>
		void IDocument.Close()
		{
			base.Close();
		}

		/// <summary>
		/// Disposes the designer container, which owns the two context menus and the tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout. pnlTables fills the area below the toolbar and title bar,
		/// accepts drops, auto-scrolls, and has its mouse, key, paint, scroll and resize handlers
		/// wired. The names button starts checked and the origin button starts unchecked.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmModelBuilder));
			pnlTables = new Panel();
			cmsRelationship = new ContextMenuStrip(components);
			tsmiRelationshipEdit = new ToolStripMenuItem();
			toolStripMenuItem2 = new ToolStripSeparator();
			tsmiRelationshipDelete = new ToolStripMenuItem();
			cmsEditorTab = new ContextMenuStrip(components);
			tsmiEditorTabSave = new ToolStripMenuItem();
			toolStripMenuItem1 = new ToolStripSeparator();
			tsmiEditorTabClose = new ToolStripMenuItem();
			tsmiEditorTabCloseAllDocuments = new ToolStripMenuItem();
			tsmiEditorTabCloseAllButThis = new ToolStripMenuItem();
			toolStripMenuItem3 = new ToolStripSeparator();
			tsmiEditorTabCopyFullPath = new ToolStripMenuItem();
			tsmiEditorTabOpenContainingFolder = new ToolStripMenuItem();
			saveFileDialog = new SaveFileDialog();
			tsModelBuilder = new ToolStrip();
			tsbSave = new ToolStripButton();
			toolStripSeparator5 = new ToolStripSeparator();
			tsbValidate = new ToolStripButton();
			tsbCompare = new ToolStripButton();
			toolStripSeparator4 = new ToolStripSeparator();
			tsbGenerateVisioDiagram = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			tsbShowRelationshipsAsText = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			tsbLabels = new ToolStripButton();
			tsbOrigin = new ToolStripButton();
			toolStripSeparator3 = new ToolStripSeparator();
			tsbCollapseAllTables = new ToolStripButton();
			tsbExpandAllTables = new ToolStripButton();
			toolStripSeparator7 = new ToolStripSeparator();
			tsbClear = new ToolStripButton();
			pnlTop = new Panel();
			txtDiagramTitle = new TextBox();
			lblDiagramTitle = new Label();
			toolTip1 = new ToolTip(components);
			cmsRelationship.SuspendLayout();
			cmsEditorTab.SuspendLayout();
			tsModelBuilder.SuspendLayout();
			pnlTop.SuspendLayout();
			SuspendLayout();
			//
			// pnlTables
			//
			pnlTables.AllowDrop = true;
			pnlTables.AutoScroll = true;
			pnlTables.BackColor = SystemColors.Control;
			pnlTables.Dock = DockStyle.Fill;
			pnlTables.Location = new Point(0, 60);
			pnlTables.Margin = new Padding(4);
			pnlTables.Name = "pnlTables";
			pnlTables.Size = new Size(709, 498);
			pnlTables.TabIndex = 2;
			pnlTables.Scroll += new ScrollEventHandler(pnlTables_Scroll);
			pnlTables.DragDrop += new DragEventHandler(pnlTables_DragDrop);
			pnlTables.DragEnter += new DragEventHandler(pnlTables_DragEnter);
			pnlTables.Paint += new PaintEventHandler(pnlTables_Paint);
			pnlTables.DoubleClick += new EventHandler(pnlTables_DoubleClick);
			pnlTables.MouseDown += new MouseEventHandler(pnlTables_MouseDown);
			pnlTables.MouseUp += new MouseEventHandler(pnlTables_MouseUp);
			pnlTables.PreviewKeyDown += new PreviewKeyDownEventHandler(pnlTables_PreviewKeyDown);
			pnlTables.Resize += new EventHandler(pnlTables_Resize);
			//
			// cmsRelationship
			//
			cmsRelationship.Items.AddRange(new ToolStripItem[] { tsmiRelationshipEdit, toolStripMenuItem2, tsmiRelationshipDelete });
			cmsRelationship.Name = "cmsRelationship";
			cmsRelationship.Size = new Size(232, 54);
			//
			// tsmiRelationshipEdit
			//
			tsmiRelationshipEdit.Name = "tsmiRelationshipEdit";
			tsmiRelationshipEdit.Size = new Size(231, 22);
			tsmiRelationshipEdit.Text = "Edit Relationship Cardinality...";
			tsmiRelationshipEdit.ToolTipText = "edit relationship cardinality";
			tsmiRelationshipEdit.Click += new EventHandler(tsmiRelationshipEdit_Click);
			//
			// toolStripMenuItem2
			//
			toolStripMenuItem2.Name = "toolStripMenuItem2";
			toolStripMenuItem2.Size = new Size(228, 6);
			//
			// tsmiRelationshipDelete
			//
			tsmiRelationshipDelete.Name = "tsmiRelationshipDelete";
			tsmiRelationshipDelete.Size = new Size(231, 22);
			tsmiRelationshipDelete.Text = "Delete Relationship";
			tsmiRelationshipDelete.ToolTipText = "delete relationship";
			tsmiRelationshipDelete.Click += new EventHandler(tsmiRelationshipDelete_Click);
			//
			// cmsEditorTab
			//
			cmsEditorTab.Items.AddRange(new ToolStripItem[] { tsmiEditorTabSave, toolStripMenuItem1, tsmiEditorTabClose, tsmiEditorTabCloseAllDocuments, tsmiEditorTabCloseAllButThis, toolStripMenuItem3, tsmiEditorTabCopyFullPath, tsmiEditorTabOpenContainingFolder });
			cmsEditorTab.Name = "cmsEditorTab";
			cmsEditorTab.Size = new Size(202, 148);
			//
			// tsmiEditorTabSave
			//
			tsmiEditorTabSave.Image = Properties.Resources.app_file_save;
			tsmiEditorTabSave.Name = "tsmiEditorTabSave";
			tsmiEditorTabSave.Size = new Size(201, 22);
			tsmiEditorTabSave.Text = "Save";
			tsmiEditorTabSave.ToolTipText = "save data model";
			tsmiEditorTabSave.Click += new EventHandler(tsmiEditorTabSave_Click);
			//
			// toolStripMenuItem1
			//
			toolStripMenuItem1.Name = "toolStripMenuItem1";
			toolStripMenuItem1.Size = new Size(198, 6);
			//
			// tsmiEditorTabClose
			//
			tsmiEditorTabClose.Image = Properties.Resources.app_file_close;
			tsmiEditorTabClose.Name = "tsmiEditorTabClose";
			tsmiEditorTabClose.Size = new Size(201, 22);
			tsmiEditorTabClose.Text = "Close";
			tsmiEditorTabClose.Click += new EventHandler(tsmiEditorTabClose_Click);
			//
			// tsmiEditorTabCloseAllDocuments
			//
			tsmiEditorTabCloseAllDocuments.Name = "tsmiEditorTabCloseAllDocuments";
			tsmiEditorTabCloseAllDocuments.Size = new Size(201, 22);
			tsmiEditorTabCloseAllDocuments.Text = "Close All";
			tsmiEditorTabCloseAllDocuments.Click += new EventHandler(tsmiEditorTabCloseAllDocuments_Click);
			//
			// tsmiEditorTabCloseAllButThis
			//
			tsmiEditorTabCloseAllButThis.Name = "tsmiEditorTabCloseAllButThis";
			tsmiEditorTabCloseAllButThis.Size = new Size(201, 22);
			tsmiEditorTabCloseAllButThis.Text = "Close All But This";
			tsmiEditorTabCloseAllButThis.Click += new EventHandler(tsmiEditorTabCloseAllButThis_Click);
			//
			// toolStripMenuItem3
			//
			toolStripMenuItem3.Name = "toolStripMenuItem3";
			toolStripMenuItem3.Size = new Size(198, 6);
			//
			// tsmiEditorTabCopyFullPath
			//
			tsmiEditorTabCopyFullPath.Name = "tsmiEditorTabCopyFullPath";
			tsmiEditorTabCopyFullPath.Size = new Size(201, 22);
			tsmiEditorTabCopyFullPath.Text = "Copy Full Path";
			tsmiEditorTabCopyFullPath.Click += new EventHandler(tsmiEditorTabCopyFullPath_Click);
			//
			// tsmiEditorTabOpenContainingFolder
			//
			tsmiEditorTabOpenContainingFolder.Name = "tsmiEditorTabOpenContainingFolder";
			tsmiEditorTabOpenContainingFolder.Size = new Size(201, 22);
			tsmiEditorTabOpenContainingFolder.Text = "Open Containing Folder";
			tsmiEditorTabOpenContainingFolder.Click += new EventHandler(tsmiEditorTabOpenContainingFolder_Click);
			//
			// saveFileDialog
			//
			saveFileDialog.DefaultExt = "mdl";
			saveFileDialog.Filter = "Data Model Files (*.mdl)|*.mdl|All Files (*.*)|*.*";
			//
			// tsModelBuilder
			//
			tsModelBuilder.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			tsModelBuilder.GripStyle = ToolStripGripStyle.Hidden;
			tsModelBuilder.Items.AddRange(new ToolStripItem[] { tsbSave, toolStripSeparator5, tsbValidate, tsbCompare, toolStripSeparator4, tsbGenerateVisioDiagram, toolStripSeparator1, tsbShowRelationshipsAsText, toolStripSeparator2, tsbLabels, tsbOrigin, toolStripSeparator3, tsbCollapseAllTables, tsbExpandAllTables, toolStripSeparator7, tsbClear });
			tsModelBuilder.Location = new Point(0, 0);
			tsModelBuilder.Name = "tsModelBuilder";
			tsModelBuilder.Size = new Size(709, 25);
			tsModelBuilder.TabIndex = 0;
			tsModelBuilder.Text = "toolStrip1";
			//
			// tsbSave
			//
			tsbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbSave.Image = Properties.Resources.app_file_save;
			tsbSave.ImageTransparentColor = Color.Magenta;
			tsbSave.Name = "tsbSave";
			tsbSave.Size = new Size(23, 22);
			tsbSave.Text = "save file";
			tsbSave.Click += new EventHandler(tsbSave_Click);
			//
			// toolStripSeparator5
			//
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new Size(6, 25);
			//
			// tsbValidate
			//
			tsbValidate.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbValidate.Image = Properties.Resources.app_validate;
			tsbValidate.ImageTransparentColor = Color.Magenta;
			tsbValidate.Name = "tsbValidate";
			tsbValidate.Size = new Size(23, 22);
			tsbValidate.Text = "check";
			tsbValidate.TextImageRelation = TextImageRelation.TextBeforeImage;
			tsbValidate.ToolTipText = "validate model against current database";
			tsbValidate.Click += new EventHandler(tsbCheck_Click);
			//
			// tsbCompare
			//
			tsbCompare.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbCompare.Image = Properties.Resources.app_compare;
			tsbCompare.ImageTransparentColor = Color.Magenta;
			tsbCompare.Name = "tsbCompare";
			tsbCompare.Size = new Size(23, 22);
			tsbCompare.Text = "compare";
			tsbCompare.ToolTipText = "compare model against active database";
			tsbCompare.Click += new EventHandler(tsbCompare_Click);
			//
			// toolStripSeparator4
			//
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new Size(6, 25);
			//
			// tsbGenerateVisioDiagram
			//
			tsbGenerateVisioDiagram.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tsbGenerateVisioDiagram.Image = ((Image)(resources.GetObject("tsbGenerateVisioDiagram.Image")));
			tsbGenerateVisioDiagram.ImageTransparentColor = Color.Magenta;
			tsbGenerateVisioDiagram.Name = "tsbGenerateVisioDiagram";
			tsbGenerateVisioDiagram.Size = new Size(91, 22);
			tsbGenerateVisioDiagram.Text = "visio diagram";
			tsbGenerateVisioDiagram.ToolTipText = "create visio data model diagram";
			tsbGenerateVisioDiagram.Click += new EventHandler(tsbGenerateVisioDiagram_Click);
			//
			// toolStripSeparator1
			//
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 25);
			//
			// tsbShowRelationshipsAsText
			//
			tsbShowRelationshipsAsText.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tsbShowRelationshipsAsText.Image = ((Image)(resources.GetObject("tsbShowRelationshipsAsText.Image")));
			tsbShowRelationshipsAsText.ImageTransparentColor = Color.Magenta;
			tsbShowRelationshipsAsText.Name = "tsbShowRelationshipsAsText";
			tsbShowRelationshipsAsText.Size = new Size(105, 22);
			tsbShowRelationshipsAsText.Text = "relationship text";
			tsbShowRelationshipsAsText.ToolTipText = "show relationships as text and ddl";
			tsbShowRelationshipsAsText.Click += new EventHandler(tsbShowRelationshipsAsText_Click);
			//
			// toolStripSeparator2
			//
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(6, 25);
			//
			// tsbLabels
			//
			tsbLabels.Checked = true;
			tsbLabels.CheckState = CheckState.Checked;
			tsbLabels.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tsbLabels.Image = ((Image)(resources.GetObject("tsbLabels.Image")));
			tsbLabels.ImageTransparentColor = Color.Magenta;
			tsbLabels.Name = "tsbLabels";
			tsbLabels.Size = new Size(50, 22);
			tsbLabels.Text = "names";
			tsbLabels.ToolTipText = "show names on diagram";
			tsbLabels.Click += new EventHandler(tsbLabels_Click);
			//
			// tsbOrigin
			//
			tsbOrigin.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tsbOrigin.Image = ((Image)(resources.GetObject("tsbOrigin.Image")));
			tsbOrigin.ImageTransparentColor = Color.Magenta;
			tsbOrigin.Name = "tsbOrigin";
			tsbOrigin.Size = new Size(46, 22);
			tsbOrigin.Text = "origin";
			tsbOrigin.ToolTipText = "show table origin";
			tsbOrigin.Click += new EventHandler(tsbOrigin_Click);
			//
			// toolStripSeparator3
			//
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new Size(6, 25);
			//
			// tsbCollapseAllTables
			//
			tsbCollapseAllTables.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbCollapseAllTables.Image = Properties.Resources.app_query_builder_table_collapse_all;
			tsbCollapseAllTables.ImageTransparentColor = Color.Magenta;
			tsbCollapseAllTables.Name = "tsbCollapseAllTables";
			tsbCollapseAllTables.Size = new Size(23, 22);
			tsbCollapseAllTables.Text = "Collapse All";
			tsbCollapseAllTables.ToolTipText = "collapse all tables";
			tsbCollapseAllTables.Click += new EventHandler(tsbCollapseAllTables_Click);
			//
			// tsbExpandAllTables
			//
			tsbExpandAllTables.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbExpandAllTables.Image = Properties.Resources.app_query_builder_table_expand_all;
			tsbExpandAllTables.ImageTransparentColor = Color.Magenta;
			tsbExpandAllTables.Name = "tsbExpandAllTables";
			tsbExpandAllTables.Size = new Size(23, 22);
			tsbExpandAllTables.Text = "Collapse All";
			tsbExpandAllTables.ToolTipText = "expand all tables";
			tsbExpandAllTables.Click += new EventHandler(tsbExpandAllTables_Click);
			//
			// toolStripSeparator7
			//
			toolStripSeparator7.Name = "toolStripSeparator7";
			toolStripSeparator7.Size = new Size(6, 25);
			//
			// tsbClear
			//
			tsbClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbClear.Image = ((Image)(resources.GetObject("tsbClear.Image")));
			tsbClear.ImageTransparentColor = Color.Magenta;
			tsbClear.Name = "tsbClear";
			tsbClear.Size = new Size(23, 22);
			tsbClear.Text = "Clear";
			tsbClear.ToolTipText = "clear all  model content";
			tsbClear.Click += new EventHandler(tsbClear_Click);
			//
			// pnlTop
			//
			pnlTop.AllowDrop = true;
			pnlTop.AutoScroll = true;
			pnlTop.BackColor = SystemColors.Control;
			pnlTop.BorderStyle = BorderStyle.FixedSingle;
			pnlTop.Controls.Add(txtDiagramTitle);
			pnlTop.Controls.Add(lblDiagramTitle);
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Location = new Point(0, 25);
			pnlTop.Margin = new Padding(4);
			pnlTop.Name = "pnlTop";
			pnlTop.Size = new Size(709, 35);
			pnlTop.TabIndex = 1;
			//
			// txtDiagramTitle
			//
			txtDiagramTitle.Location = new Point(102, 6);
			txtDiagramTitle.Margin = new Padding(4);
			txtDiagramTitle.Name = "txtDiagramTitle";
			txtDiagramTitle.Size = new Size(420, 23);
			txtDiagramTitle.TabIndex = 1;
			toolTip1.SetToolTip(txtDiagramTitle, "text to display as title on diagram");
			//
			// lblDiagramTitle
			//
			lblDiagramTitle.AutoSize = true;
			lblDiagramTitle.Location = new Point(4, 9);
			lblDiagramTitle.Margin = new Padding(4, 0, 4, 0);
			lblDiagramTitle.Name = "lblDiagramTitle";
			lblDiagramTitle.Size = new Size(90, 16);
			lblDiagramTitle.TabIndex = 0;
			lblDiagramTitle.Text = "diagram title";
			//
			// frmModelBuilder
			//
			AutoScaleDimensions = new SizeF(8F, 16F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(709, 558);
			Controls.Add(pnlTables);
			Controls.Add(pnlTop);
			Controls.Add(tsModelBuilder);
			DoubleBuffered = true;
			Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Margin = new Padding(4);
			Name = "frmModelBuilder";
			ShowHint = DockState.Document;
			Text = "frmModelBuilder";
			FormClosing += new FormClosingEventHandler(frmModelBuilder_FormClosing);
			cmsRelationship.ResumeLayout(false);
			cmsEditorTab.ResumeLayout(false);
			tsModelBuilder.ResumeLayout(false);
			tsModelBuilder.PerformLayout();
			pnlTop.ResumeLayout(false);
			pnlTop.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
