/*
 * Dockable pane that hosts one explorer tab per open database and tells clsApp which database is
 * selected whenever the active tab changes or a database opens.
 */
using System;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Database
{
    /// <summary>The databases pane: each open database's explorer (frmDatabase) as a tab.</summary>
    public partial class frmDatabases : DockContent
    {
        public frmDatabases()
        {
            InitializeComponent();

            // Closing the pane hides it, so its tabs stay open.
            this.HideOnClose = true;
            this.ShowHint = DockState.DockLeft;
            this.dockPanel.ActiveDocumentChanged += new EventHandler(this.dockPanel_ActiveDocumentChanged);
        }

        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            clsApp.SetSelectedDatabase();
        }

        /// <summary>The explorer of the database whose tab is active, or null.</summary>
        public frmDatabase usrActiveDatabase
        {
            get { return this.dockPanel.ActiveDocument as frmDatabase; }
        }

        /// <summary>Opens the database in a new tab and loads its tree.</summary>
        public void usrDatabaseOpen(string connectionString)
        {
            frmDatabase database = new frmDatabase(connectionString);
            // The tab is shown before its tree loads.
            database.Show(this.dockPanel);
            database.usrLoad(true, false);
            clsApp.SetSelectedDatabase();
            clsApp.RevealDatabases();
        }

        public void usrDatabaseClose()
        {
            if (usrActiveDatabase != null)
            {
                usrActiveDatabase.Close();
            }
        }

        public void usrDatabaseCloseAll(bool isKeepActive)
        {
            frmDatabase active = usrActiveDatabase;
            // DocumentsToArray takes a snapshot, so closing tabs does not disturb the loop. Tabs
            // close from the last to the first, and the one active at the call is kept when
            // isKeepActive is true.
            foreach (frmDatabase database in this.dockPanel.DocumentsToArray().OfType<frmDatabase>().Reverse())
            {
                if (!isKeepActive || database != active)
                {
                    database.Close();
                }
            }
        }

        public void usrDatabaseReload()
        {
            // Does nothing when no database tab is active.
            if (usrActiveDatabase != null)
            {
                usrActiveDatabase.usrLoad(true, false);
            }
        }
    }
}
