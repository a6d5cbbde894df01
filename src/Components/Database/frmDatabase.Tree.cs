/*
 * Drives the tree view of a docked database window: keyboard and mouse handling on the tree,
 * inline renaming of tables and views, and building the tree from the loaded database metadata.
 * Loading starts in one of the two usrLoad overloads, which choose a filter (quick text or a saved
 * filter picked in a dialog) and pass it to usrLoadDb. usrLoadDb can refetch the metadata, then
 * rebuilds the nodes grouped by schema and object kind, and reselects the table that was selected
 * before. Each object node's Tag holds its metadata object, and the key, mouse and menu handlers
 * act according to that Tag's type. Renaming depends on usrInitiateTableViewRename turning
 * LabelEdit on and tvwDatabase_AfterLabelEdit turning it off again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DaldaTra.Database;
using DaldaTra.Common;

namespace dbView.Components.Database
{
  public partial class frmDatabase : WeifenLuo.WinFormsUI.Docking.DockContent
  {
    /// <summary>
    /// Ctrl+C copies, passing Shift through to the copy routine. Ctrl+F opens column search where
    /// the database supports it, and Ctrl+Shift+F opens the filter. Delete drops the selected table
    /// or view, and F2 starts a rename. A handled branch sets SuppressKeyPress so the tree does not
    /// also process the key.
    /// </summary>
    private void tvwDatabase_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.C && e.Control && !e.Alt)
      {
        usrCopyToClipboard(e.Shift);
        e.SuppressKeyPress = true;
        return;
      }
      else if ( e.KeyCode == Keys.F && e.Control && !e.Shift && !e.Alt )
      {
        if ( _database != null && _database.CanPerformColumnSearch )
        {
          // Menu handlers are called directly with null sender and args, so they must not read
          // either.
          tsmiDatabaseColumnSearch_Click(null, null);
          e.SuppressKeyPress = true;
          return;
        }
      }
      else if (e.KeyCode == Keys.F && e.Control && e.Shift && !e.Alt)
      {
        if (_database != null)
        {
          tsmiDatabaseFilter_Click(null, null);
          e.SuppressKeyPress = true;
          return;
        }
      }
      else if ( e.KeyCode == Keys.Delete && !e.Control && !e.Shift && !e.Alt )
      {
        // Tables and views both carry a clsTable Tag and differ only by IsView, so this one branch
        // covers dropping either.
        if ( _database != null && _database.CanPerformDropTable && tvwDatabase.SelectedNode != null && tvwDatabase.SelectedNode.Tag is clsTable )
        {
          string dbSql;
          try
          {
            clsTable tbl = (clsTable)tvwDatabase.SelectedNode.Tag;

            // System tables are skipped without a message, but the key is still suppressed below.
            if (tbl.Type.ToLower() != "system table")
            {
              string phrase = "Table";
              if (tbl.IsView)
                phrase = "View ";
              // The same phrase is shown in the confirmation dialog and used as the object keyword
              // in the drop statement.
              using (frmConfirmDropDialog frm = new frmConfirmDropDialog(_database.Name, phrase, tbl.FullNameDelimitedIfNecessary))
              {
                DialogResult result = frm.ShowDialog();

                // A cancelled dialog returns before any SQL runs, so the tree and metadata stay
                // unchanged.
                if (result != DialogResult.OK)
                  return;
              }
              // The statement runs first. The node and both metadata collections are updated only
              // if it succeeds, because an exception jumps straight to the catch.
              dbSql = "drop " + phrase + " " + tbl.FullNameDelimitedIfNecessary;
              usrDatabase.ExecuteNonQuery(dbSql);
              tvwDatabase.SelectedNode.Remove();

              // A table lives in two collections: its schema's Tables, keyed by Name, and the
              // database-wide Tables, keyed by FullName. Both must be kept in step, as the rename
              // handler also does.
              _database.Schemas[tbl.Schema].Tables.Remove(tbl.Name);
              _database.Tables.Remove(tbl.FullName);
            }
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message);
          }

          e.SuppressKeyPress = true;
          return;
        }
      }
      else if (e.KeyCode == Keys.F2 && !e.Control && !e.Shift && !e.Alt)
      {
        usrInitiateTableViewRename();
        e.SuppressKeyPress = true;
      }
    }

    /// <summary>
    /// Selects the node under the pointer for any mouse button, so a right-click acts on the
    /// clicked node. MouseUp reads SelectedNode when it chooses a context menu.
    /// </summary>
    private void tvwDatabase_MouseDown(object sender, MouseEventArgs e)
    {
      TreeViewHitTestInfo hitTestInfo = tvwDatabase.HitTest(e.X, e.Y);
      if ( hitTestInfo.Node == null )
        return;

      // Clicking the node that is already selected skips the reselect and the message pump below.
      if (hitTestInfo.Node == tvwDatabase.SelectedNode)
        return;

			tvwDatabase.SelectedNode = hitTestInfo.Node;
      // Pending messages are processed here so the selection change is handled before MouseUp
      // runs.
      System.Windows.Forms.Application.DoEvents();
    }

    /// <summary>
    /// Chooses the context menu from the Tag type of the selected node. Folder nodes, argument
    /// nodes (no Tag) and schema nodes (clsSchema Tag) get no menu.
    /// </summary>
    private void tvwDatabase_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
        return;

      if (tvwDatabase.SelectedNode == null)
        return;

      if (tvwDatabase.SelectedNode.Tag == null)
        return;

      if (tvwDatabase.SelectedNode.Tag is clsDatabase)
        cmsDatabase.Show(tvwDatabase, e.X, e.Y);
      else if (tvwDatabase.SelectedNode.Tag is clsTable)
        cmsTable.Show(tvwDatabase, e.X, e.Y);
      else if (tvwDatabase.SelectedNode.Tag is clsColumn)
        cmsColumn.Show(tvwDatabase, e.X, e.Y);
      else if (tvwDatabase.SelectedNode.Tag is clsStoredProcedure)
        cmsStoredProcedure.Show(tvwDatabase, e.X, e.Y);
      else if (tvwDatabase.SelectedNode.Tag is clsFunction)
        cmsFunction.Show(tvwDatabase, e.X, e.Y);
    }

    /// <summary>
    /// An edit starts only for a selected clsTable node that is not already being edited and is not
    /// a system table, and only when the database supports renaming that kind of object. LabelEdit
    /// is otherwise false, so clicking a label cannot start an edit.
    /// </summary>
    private void usrInitiateTableViewRename()
    {
      if (tvwDatabase.SelectedNode == null)
        return;
      if (tvwDatabase.SelectedNode.IsEditing)
        return;
      if (!(tvwDatabase.SelectedNode.Tag is clsTable))
        return;
      if ( _database == null )
        return;
      if (!_database.CanPerformRenameTable && !_database.CanPerformRenameView)
        return;

      clsTable tbl = (clsTable)tvwDatabase.SelectedNode.Tag;
      if (tbl.Type.ToLower() == "system table")
        return;
      if (tbl.IsView && !_database.CanPerformRenameView)
        return;
      if (!tbl.IsView && !_database.CanPerformRenameTable)
        return;

      tvwDatabase.LabelEdit = true;
      tvwDatabase.SelectedNode.BeginEdit();
    }

    /// <summary>
    /// An empty or all-blank label cancels the edit. Otherwise the rename SQL for the database type
    /// runs, and the metadata is re-keyed under the new name. On any exception the error is shown
    /// and the edit is cancelled, so the label reverts.
    /// </summary>
    private void tvwDatabase_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      if ( e.Label == null || e.Label.Trim().Length == 0 )
        e.CancelEdit = true;
      else
      {
        try
        {
          // Assumes the edited node is the selected clsTable node, as usrInitiateTableViewRename
          // ensures.
          clsTable tbl = (clsTable)tvwDatabase.SelectedNode.Tag;
          string schemaName = tbl.SchemaDelimitedIfNecessary;
          string tableName = tbl.NameDelimitedIfNecessary;
          // Delimiting applies only to the SQL text. The name stored on the table below is the
          // trimmed label without delimiters.
          string newTableName = clsDb.DelimitStringSQL(e.Label.Trim(), _database.DatabaseType);

          // Outside Snowflake, a view is renamed by dropping it and recreating it from its
          // declaration under the new name.
          if (tbl.IsView && _database.DatabaseType != DatabaseTypeEnum.Snowflake)
          {
            List<string> list = new List<string>();
            list.Add("drop view " + tableName);
            string sql = tbl.ViewDeclarationNoDrop;
            // Finds the first whitespace-surrounded "as", ignoring case. For a declaration such as
            // "create view v1 as select 1", the match starts at the space before "as". Everything
            // before it is replaced, giving "create view newname as select 1".
            Regex re = new Regex(@"\sas\s", RegexOptions.IgnoreCase);
            Match m = re.Match(sql);
            if (!m.Success)
              throw new Exception("Unable to rename view (did not find the keyword 'as')");
            sql = string.Format("create view {0} {1}", newTableName, sql.Substring(m.Index).TrimStart());
            list.Add(sql);

            // The drop and the create are passed together as one list.
            usrDatabase.ExecuteNonQueries(list);
          }
          else if (tbl.IsView && _database.DatabaseType == DatabaseTypeEnum.Snowflake)
          {
            // The schema is written on both sides so the renamed object stays in its schema.
            string sql = string.Format("alter view {0}.{1} rename to {0}.{2};", schemaName, tableName, newTableName);
            usrDatabase.ExecuteNonQuery(sql);
          }
          else if ( _database.DatabaseType == DatabaseTypeEnum.Snowflake )
          {
            string sql = string.Format("alter table {0}.{1} rename to {0}.{2};", schemaName, tableName, newTableName);
            usrDatabase.ExecuteNonQuery(sql);
          }
          else if ( _database.DatabaseType != DatabaseTypeEnum.Snowflake )
          {
            string sql = string.Format("alter table {0} rename to {1};", tableName, newTableName);
            usrDatabase.ExecuteNonQuery(sql);
          }

          // Entries are removed under the old Name and FullName before Name changes. They are then
          // added back under the values read after the change.
          _database.Schemas[tbl.Schema].Tables.Remove(tbl.Name);
          _database.Tables.Remove(tbl.FullName);
          tbl.Name = e.Label.Trim();
          _database.Schemas[tbl.Schema].Tables[tbl.Name] = tbl;
          _database.Tables[tbl.FullName] = tbl;
          // EndEdit(false) keeps the typed text as the node's label.
          tvwDatabase.SelectedNode.EndEdit(false);
        }
        catch (Exception ex)
        {
          clsApp.AppMessageBoxError(ex.Message);
          e.CancelEdit = true;
        }
      }

      // Reset on every path, so the next edit can begin only through usrInitiateTableViewRename.
      tvwDatabase.LabelEdit = false;
    }

    public string usrConnection => _connectionString;
    /// <summary>
    /// Reflects the menu check that decides whether SQLite tables whose names end in "(log)" appear
    /// in the tree.
    /// </summary>
    public bool usrIsShowSQLiteLogTables => tsmiDatabaseShowSQLiteLogTables.Checked;
    public clsDatabase usrDatabase => _database;
    /// <summary>
    /// usrLoadDb stores the filter it applies here, so this holds the last applied filter. A reload
    /// without the picker reuses it.
    /// </summary>
    public clsDatabaseFilter Filter
    {
      set => _filter = value;
      get => _filter;
    }


    /// <summary>
    /// A non-empty trimmed text builds a temporary filter with ID -1, passing the text for both
    /// remaining arguments. Empty text loads unfiltered, which also clears any earlier filter.
    /// quickFilter must not be null, since Trim is called on it.
    /// </summary>
    public void usrLoad(bool isLoad, string quickFilter)
    {
      // Set before loading so the root node is labelled as a quick filter.
      _isQuickFilter = true;
      clsDatabaseFilter tmpFilter = null;
      quickFilter = quickFilter.Trim();
      if ( quickFilter.Length > 0 )
        tmpFilter = new clsDatabaseFilter(-1, quickFilter, quickFilter);

      usrLoadDb(isLoad, tmpFilter);
    }

    /// <summary>
    /// With isPickFilter, the filter dialog opens on the current filter's ID (-1 if none).
    /// Cancelling aborts the whole load, and OK applies the chosen filter. Without the picker, the
    /// current filter is reused.
    /// </summary>
    public void usrLoad(bool isLoad, bool isPickFilter)
    {
      _isQuickFilter = false;

      clsDatabaseFilter useFilter = this.Filter;

      if (isPickFilter)
      {
        int filterID = -1;
        if (this.Filter != null)
          filterID = this.Filter.FilterID;

        using (frmDatabaseFilter frm = new frmDatabaseFilter(filterID))
        {
          // The dialog's size is restored from settings and saved back even when it is cancelled.
          frm.Width = clsAppSettings.dbView_frmDatabaseFilter_Width;
          frm.Height = clsAppSettings.dbView_frmDatabaseFilter_Height;
          DialogResult result = frm.ShowDialog(clsApp.AppForm);
          clsAppSettings.dbView_frmDatabaseFilter_Width = frm.Width;
          clsAppSettings.dbView_frmDatabaseFilter_Height = frm.Height;

          if (result == DialogResult.OK)
            useFilter = frm.SelectedFilter;
          else
            return;
        }
      }

      usrLoadDb(isLoad, useFilter);
    }

    /// <summary>
    /// Rebuilds the whole tree and reselects the previously selected table. If a step throws, the
    /// tree is hidden and the error panel is shown instead.
    /// </summary>
    private void usrLoadDb(bool isLoad, clsDatabaseFilter filter)
    {
      try
      {
        Color clrDarkerColor = Color.DimGray;
        Color clrLighterColor = Color.DarkGray;

        txtError.Clear();
        this.Filter = filter;

        // Walks up from the selection, for example from a column node, to the nearest table node.
        // Its schema and name are remembered for reselection after the rebuild. Both strings stay
        // empty if there is none.
        string tableSchemaToFind = string.Empty;
        string tableNameToFind = string.Empty;
        TreeNode currentNode = tvwDatabase.SelectedNode;
        if ( currentNode != null )
        {
          do
          {
            if (currentNode.Tag is clsTable)
            {
              clsTable tbl = (clsTable)currentNode.Tag;
              tableSchemaToFind = tbl.Schema;
              tableNameToFind = tbl.Name;
              break;
            }
            else
            {
              currentNode = currentNode.Parent;
            }
          }
          while (currentNode != null);
        }

        txtError.Visible = false;
        tvwDatabase.Visible = true;

        tvwDatabase.Nodes.Clear();
        // A placeholder node is shown during loading and passed to _database.Load. DoEvents lets
        // it and the wait cursor paint before the load blocks the UI thread.
        tvwDatabase.Nodes.Add("Loading ...");

        clsApp.AppForm.Cursor = Cursors.WaitCursor;
        System.Windows.Forms.Application.DoEvents();

        // Settings are copied onto the database before Load so they apply to this load.
        _database.IsLoadAncillaryObjects = clsAppSettings.dbView_DatabaseIsLoadAncillaryObjects;
        _database.IsLoadSnowflakeConstraints = clsAppSettings.dbView_DatabaseIsLoadSnowflakeConstraints;
        _database.IsLoadInaccessibleObjects = clsAppSettings.dbView_DatabaseIsLoadInaccessibleObjects;

        // With isLoad false, the tree is rebuilt from metadata already in memory, for example when
        // only the filter changes.
        if (isLoad)
        {
          // load snowflake context
          if (_database.DatabaseType == DatabaseTypeEnum.Snowflake)
          {
            // Reads the session context as a single row. An empty current database aborts the load
            // through the catch, which shows the error panel.
            string sql = "select current_user() as _user, current_role() as _role, current_warehouse() as _warehouse, current_database() as _database, current_schema() as _schema";
            DataTable dataTable = _database.SnowflakeGetDataSet(sql).Tables[0];
            this._snowflakeUser = dataTable.Rows[0]["_user"].ToString().Trim();
            this._snowflakeRole = dataTable.Rows[0]["_role"].ToString().Trim();
            this._snowflakeWarehouse = dataTable.Rows[0]["_warehouse"].ToString().Trim();
            this._snowflakeDatabase = dataTable.Rows[0]["_database"].ToString().Trim();
            this._snowflakeSchema = dataTable.Rows[0]["_schema"].ToString().Trim();

            if ( _snowflakeDatabase.Length == 0 )
              throw new Exception("Snowflake database context is not set");
          }

          _database.Load(tvwDatabase.Nodes[0], "Loading");
        }

        if (_database.DatabaseType == DatabaseTypeEnum.BigQuery || _database.DatabaseType == DatabaseTypeEnum.Excel)
        {
          // Drops the name's last parenthesized suffix for the tab title, for example "sales
          // (project)" becomes "sales".
          this.Text = _database.Name.Substring(0, _database.Name.LastIndexOf('(')).TrimEnd();
          clsApp.AppForm.appSetSelectedDatabase();
        }

        // This second clear removes the placeholder. BeginUpdate suspends painting until EndUpdate
        // in the finally block, which runs on both success and error.
        tvwDatabase.Nodes.Clear();
        tvwDatabase.BeginUpdate();

        TreeNode tnDatabase = new TreeNode(_database.Name);

        // For Snowflake, the database takes the context database's name, which also becomes the
        // root text and the tab title.
        if (_database.DatabaseType == DatabaseTypeEnum.Snowflake)
        {
          _database.Name = _snowflakeDatabase;
          tnDatabase.Text = _snowflakeDatabase;
          this.Text = _snowflakeDatabase;
          clsApp.AppForm.appSetSelectedDatabase();
        }

        tnDatabase.Tag = _database;
        if ( this.Filter != null )
          tnDatabase.ImageIndex = _ICO_DATABASE_FILTERED;
        else
          tnDatabase.ImageIndex = _ICO_DATABASE;
        tnDatabase.SelectedImageIndex = tnDatabase.ImageIndex;
        if ( _filter != null )
        {
          if ( _isQuickFilter )
            tnDatabase.Text += string.Format(" (quick filter: {0})", _filter.FilterName);
          else
            tnDatabase.Text += string.Format(" (filter: {0})", _filter.FilterName);
        }

        if (_database.DatabaseType == DatabaseTypeEnum.Snowflake)
        {
          pnlSnowflakeContext.Visible = true;
          this.lblSnowflakeContextRole.Text = _snowflakeRole;
          this.lblSnowflakeContextWarehouse.Text = _snowflakeWarehouse;
          this.lblSnowflakeContextDatabase.Text = _snowflakeDatabase;
          // The tooltip shows the server from the connection string plus the session context read
          // above.
          this.ToolTipText = this.ToolTipText = string.Format("server: {1}{0}user: {2}{0}role: {3}{0}warehouse: {4}{0}database: {5}{0}schema: {6}", Environment.NewLine, 
                                                              clsAppUtility.GetKvpValue(_database.ConnectionString, "server"),
                                                              _snowflakeUser,
                                                              _snowflakeRole,
                                                              _snowflakeWarehouse,
                                                              _snowflakeDatabase,
                                                              _snowflakeSchema);
        }
        else if (_database.ExtendedInfo != String.Empty)
        {
          this.ToolTipText = _database.ExtendedInfo;
          if (_database.ExternalConstraintFile.Length > 0)
          {
            this.ToolTipText += Environment.NewLine + "(external constraints: " + _database.ExternalConstraintFile + ")";
          }
        }

        tnDatabase.ToolTipText = this.ToolTipText;
        tvwDatabase.Nodes.Add(tnDatabase);

        // external tables?
        if (_database.HasExternalTables)
        {
          TreeNode boxExtTables = new TreeNode("external tables");
          boxExtTables.ImageIndex = _ICO_FOLDER;
          boxExtTables.SelectedImageIndex = boxExtTables.ImageIndex;
          tnDatabase.Nodes.Add(boxExtTables);

          foreach (clsSchema sch in _database.Schemas.Values)
          {
            if (sch.HasExternalTables)
            {
              TreeNode boxExtTablesSchema = new TreeNode(sch.Name);
              boxExtTablesSchema.Tag = sch;
              boxExtTablesSchema.ImageIndex = _ICO_FOLDER;
              boxExtTablesSchema.SelectedImageIndex = boxExtTablesSchema.ImageIndex;
              boxExtTables.Nodes.Add(boxExtTablesSchema);

              foreach (clsTable tbl in sch.Tables.Values)
              {
                if (tbl.IsExternal)
                {
                  if (_filter == null || _filter.ObjectFilter.Match(tbl.FullName))
                  {
                    TreeNode childNode = new TreeNode(tbl.Name);
                    childNode.ImageIndex = _ICO_TABLE;
                    childNode.SelectedImageIndex = childNode.ImageIndex;
                    childNode.Tag = tbl;
                    boxExtTablesSchema.Nodes.Add(childNode);
                    // The empty child makes a table node show as expandable.
                    childNode.Nodes.Add(string.Empty);
                  }
                }
              }

              // Empty schema subfolders are dropped only when the database uses schemas. The whole
              // folder is removed if nothing remains in it.
              if (_database.IsSchemas && boxExtTablesSchema.Nodes.Count == 0)
                boxExtTables.Nodes.Remove(boxExtTablesSchema);
            }
          }
          if (boxExtTables.Nodes.Count == 0)
            tnDatabase.Nodes.Remove(boxExtTables);
        }

        // When the database has no schemas, the object folders attach directly to the root node
        // instead of a schema node.
        foreach ( clsSchema sch in _database.Schemas.Values )
        {
          TreeNode boxSchema;
          if (_database.IsSchemas)
          {
            boxSchema = new TreeNode(sch.Name);
            boxSchema.Tag = sch;
            boxSchema.ImageIndex = _ICO_FOLDER;
            boxSchema.SelectedImageIndex = boxSchema.ImageIndex;
            tnDatabase.Nodes.Add(boxSchema);

            // A schema with both accessible and inaccessible objects is drawn in DimGray. One with
            // only inaccessible objects uses DarkGray, the lighter of the two.
            if (_database.IsLoadInaccessibleObjects)
            {
              if (sch.HasAccessibleTables || sch.HasAccessibleViews || sch.HasAccessibleFunctions || sch.HasAccessibleStoredProcedures)
              {
                if (sch.HasInaccessibleTables || sch.HasInaccessibleViews || sch.HasInaccessibleFunctions || sch.HasInaccessibleStoredProcedures)
                  boxSchema.ForeColor = clrDarkerColor;
              }
              else if (!sch.HasAccessibleTables && !sch.HasAccessibleViews && !sch.HasAccessibleFunctions && !sch.HasAccessibleStoredProcedures && (sch.HasInaccessibleTables || sch.HasInaccessibleViews || sch.HasInaccessibleFunctions || sch.HasInaccessibleStoredProcedures))
                boxSchema.ForeColor = clrLighterColor;
            }
          }
          else
          {
            boxSchema = tnDatabase;
          }

          if (sch.HasTables)
          {
            // When the schema has table types, tables go into subfolders named after their
            // lowercased, pluralized type: "Base Table" becomes "base tables", while "system
            // tables" stays as is. The dictionary stops a type that reappears after another type
            // from getting a second folder.
            bool isDatabaseTypes = sch.HasTableTypes;

            TreeNode boxTables = new TreeNode("tables"); // 4 == table
            if (sch.HasAccessibleTables && sch.HasInaccessibleTables)
              boxTables.ForeColor = clrDarkerColor;
            else if (!sch.HasAccessibleTables && sch.HasInaccessibleTables)
              boxTables.ForeColor = clrLighterColor;
            TreeNode boxTableTypes = null;
            Dictionary<string, TreeNode> dicTableTypes = new Dictionary<string, TreeNode>();
            boxTables.ImageIndex = _ICO_FOLDER;
            boxTables.SelectedImageIndex = boxTables.ImageIndex;
            string lastTableType = string.Empty;

            foreach (clsTable tbl in sch.Tables.Values)
            {
              if (!tbl.IsExternal && !tbl.IsView)
              {
                // SQLite "(log)" tables are included only while the menu option is checked, and
                // they are then drawn in GrayText.
                if (_database.DatabaseType != DatabaseTypeEnum.SQLite || !tbl.Name.EndsWith("(log)") || usrIsShowSQLiteLogTables)
                {
                  if (_filter == null || _filter.ObjectFilter.Match(tbl.FullName))
                  {
                    TreeNode childNode = new TreeNode(tbl.Name);
                    childNode.ImageIndex = _ICO_TABLE;
                    childNode.SelectedImageIndex = childNode.ImageIndex;
                    if (_database.DatabaseType == DatabaseTypeEnum.SQLite && tbl.Name.EndsWith("(log)"))
                      childNode.ForeColor = SystemColors.GrayText;
                    else if (!tbl.IsAccessible)
                      childNode.ForeColor = clrLighterColor;
                    childNode.Tag = tbl;

                    if (!isDatabaseTypes)
                      boxTables.Nodes.Add(childNode);
                    else
                    {
                      string tableType = tbl.Type.ToLower();
                      if ( !tableType.EndsWith("s") )
                        tableType += "s";
                      // lastTableType skips the folder lookup while consecutive tables share a
                      // type. boxTableTypes keeps pointing at that type's folder.
                      if ( tableType != lastTableType )
                      {
                        if ( !dicTableTypes.ContainsKey(tableType) )
                        {
                          boxTableTypes = new TreeNode(tableType);
                          boxTableTypes.ImageIndex = _ICO_FOLDER;
                          boxTableTypes.SelectedImageIndex = boxTableTypes.ImageIndex;
                          boxTables.Nodes.Add(boxTableTypes);

                          dicTableTypes.Add(tableType, boxTableTypes);
                        }
                        boxTableTypes = dicTableTypes[tableType];
                        lastTableType = tableType;
                      }

                      boxTableTypes.Nodes.Add(childNode);
                    }

                    childNode.Nodes.Add(string.Empty);
                  }
                }
              }
            }

            // A folder is added only if at least one table passed the filters. Views, functions
            // and procedures follow the same rule.
            if (boxTables.Nodes.Count > 0)
              boxSchema.Nodes.Add(boxTables);
          }

          if (sch.HasViews)
          {
            TreeNode boxViews = new TreeNode("views");
            boxViews.ImageIndex = _ICO_FOLDER;
            boxViews.SelectedImageIndex = boxViews.ImageIndex;
            if (sch.HasAccessibleViews && sch.HasInaccessibleViews)
              boxViews.ForeColor = clrDarkerColor;
            else if (!sch.HasAccessibleViews && sch.HasInaccessibleViews)
              boxViews.ForeColor = clrLighterColor;
            foreach (clsTable tbl in sch.Tables.Values)
            {
              if (tbl.IsView)
              {
                if (_filter == null || _filter.ObjectFilter.Match(tbl.FullName))
                {
                  TreeNode childNode = new TreeNode(tbl.Name);
                  childNode.ImageIndex = _ICO_VIEW;
                  childNode.SelectedImageIndex = childNode.ImageIndex;
                  if (!tbl.IsAccessible)
                    childNode.ForeColor = clrLighterColor;
                  childNode.Tag = tbl;
                  boxViews.Nodes.Add(childNode);
                  childNode.Nodes.Add(string.Empty);
                }
              }
            }

            if (boxViews.Nodes.Count > 0)
              boxSchema.Nodes.Add(boxViews);
          }

          if ( sch.HasFunctions )
          {
            TreeNode boxFunctions = new TreeNode("functions");
            boxFunctions.ImageIndex = _ICO_FOLDER;
            boxFunctions.SelectedImageIndex = boxFunctions.ImageIndex;
            if (sch.HasAccessibleFunctions && sch.HasInaccessibleFunctions)
              boxFunctions.ForeColor = clrDarkerColor;
            else if (!sch.HasAccessibleFunctions && sch.HasInaccessibleFunctions)
              boxFunctions.ForeColor = clrLighterColor;
            foreach ( clsFunction fn in sch.Functions.Values )
            {
              if (_filter == null || _filter.ObjectFilter.Match(fn.FullName))
              {
                TreeNode fnNode = new TreeNode(fn.Name);
                fnNode.ImageIndex = _ICO_FUNCTION;
                fnNode.SelectedImageIndex = fnNode.ImageIndex;
                fnNode.Tag = fn;
                boxFunctions.Nodes.Add(fnNode);

                if (!fn.IsAccessible)
                  fnNode.ForeColor = clrLighterColor;

                // Argument nodes are leaves without a Tag, so right-clicking them opens no menu.
                for (int a = 0; a < fn.Arguments.Count; a++)
                {
                  TreeNode fnNodeArg = new TreeNode(fn.Arguments[a]);
                  if (!fn.IsAccessible)
                    fnNodeArg.ForeColor = clrLighterColor;
                  fnNode.Nodes.Add(fnNodeArg);
                }
              }
            }

            if (boxFunctions.Nodes.Count > 0)
              boxSchema.Nodes.Add(boxFunctions);
          }

          if (sch.HasStoredProcedures)
          {
            TreeNode boxSP = new TreeNode("stored procedures");
            boxSP.ImageIndex = _ICO_FOLDER;
            boxSP.SelectedImageIndex = boxSP.ImageIndex;
            if (sch.HasAccessibleStoredProcedures && sch.HasInaccessibleStoredProcedures)
              boxSP.ForeColor = clrDarkerColor;
            else if (!sch.HasAccessibleStoredProcedures && sch.HasInaccessibleStoredProcedures)
              boxSP.ForeColor = clrLighterColor;
            foreach (clsStoredProcedure sp in sch.StoredProcedures.Values)
            {
              if (_filter == null || _filter.ObjectFilter.Match(sp.Name))
              {
                TreeNode fnNode = new TreeNode(sp.Name);
                fnNode.ImageIndex = _ICO_STORED_PROCEDURE;
                fnNode.SelectedImageIndex = fnNode.ImageIndex;
                fnNode.Tag = sp;
                boxSP.Nodes.Add(fnNode);
                
                if (!sp.IsAccessible)
                  fnNode.ForeColor = clrLighterColor;

                for (int a = 0; a < sp.Arguments.Count; a++)
                {
                  TreeNode fnNodeArg = new TreeNode(sp.Arguments[a]);
                  if (!sp.IsAccessible)
                    fnNodeArg.ForeColor = clrLighterColor;
                  fnNode.Nodes.Add(fnNodeArg);
                }
              }
            }

            if (boxSP.Nodes.Count > 0)
              boxSchema.Nodes.Add(boxSP);
          }

          // Empty schema folders are removed only while a filter is active. Without one, they stay
          // visible even when empty.
          if (_database.IsSchemas && boxSchema.Nodes.Count == 0 && this.Filter != null)
            tnDatabase.Nodes.Remove(boxSchema);
        }

        this.tvwDatabase.Focus();
        // The root is selected first, so it stays selected when usrFindTable does not reselect the
        // remembered table.
        this.tvwDatabase.SelectedNode = tnDatabase;
        tnDatabase.Expand();

        usrFindTable(tableSchemaToFind, tableNameToFind, false);

        return;
      }
      catch (Exception ex)
      {
        // The error box shows the connection string and then the message. The tree stays hidden
        // until a later load succeeds and makes it visible again.
        txtError.AppendText(_connectionString);
        txtError.AppendText(Environment.NewLine);
        txtError.AppendText(Environment.NewLine);
        txtError.AppendText("Error Loading Database Metadata - " + ex.Message);
        txtError.Visible = true;

        this.tvwDatabase.Visible = false;
      }
      finally
      {
        tvwDatabase.EndUpdate();
        clsApp.AppForm.Cursor = Cursors.Default;
      }
    }

    private void cmsDatabaseTab_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Copying the path and opening the folder are available only for file-backed databases,
      // those with a non-empty FileName.
      tsmiDatabaseTabCopyFullPath.Enabled = _database.FileName.Length > 0;
      tsmiDatabaseTabOpenContainingFolder.Enabled = _database.FileName.Length > 0;
    }

    private void tsmiDatabaseTabReload_Click(object sender, EventArgs e)
    {
      // Refetches the metadata and keeps the current filter without opening the picker.
      usrLoad(true, false);
    }

    private void tsmiDatabaseTabClose_Click(object sender, EventArgs e)
    {
      clsApp.AppForm.usrDatabases.usrDatabaseClose();
    }

    private void tsmiDatabaseTabCloseAll_Click(object sender, EventArgs e)
    {
      clsApp.AppForm.usrDatabases.usrDatabaseCloseAll(false);
    }

    private void tsmiDatabaseTabCloseAllButThis_Click(object sender, EventArgs e)
    {
      // Same call as Close All, except with the true flag.
      clsApp.AppForm.usrDatabases.usrDatabaseCloseAll(true);
    }

    private void tsmiDatabaseTabCopyFullPath_Click(object sender, EventArgs e)
    {
      if (_database.FileName.Length == 0)
        return;
      Clipboard.SetText(_database.FileName);
    }

    private void tsmiDatabaseTabOpenContainingFolder_Click(object sender, EventArgs e)
    {
      if (_database.FileName.Length == 0)
        return;
      // Opens the folder that contains the database file through the shell.
      clsAppUtility.ShellExecute(new FileInfo(_database.FileName).DirectoryName);
    }
  }
}
