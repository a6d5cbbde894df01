/*
 * Reads the session's current role, warehouse, database and schema over the given ODBC connection
 * when the dialog loads. On Change it runs a use command for each filled box. The connection is
 * only used here, never disposed, and the use commands change that caller's session.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace dbView.Components.Database
{
    /// <summary>Shows and changes the role, warehouse, database and schema of a Snowflake session.</summary>
    public class frmContextSnowflake : Form
    {
        private OdbcConnection _connection;

        public frmContextSnowflake(OdbcConnection connection)
        {
            InitializeComponent();
            _connection = connection;
        }

        /// <summary>
        /// Each call fills a new table through an adapter that is disposed right after.
        /// </summary>
        private DataTable usrQuery(string sql)
        {
            DataTable dt = new DataTable();
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(sql, _connection))
            {
                adapter.Fill(dt);
            }
            return dt;
        }

        private void frmContextSnowflake_Load(object sender, EventArgs e)
        {
            try
            {
                // Columns are read by position. A setting the session lacks comes back as DBNull
                // and shows as an empty box, which OK then skips.
                DataRow row = usrQuery("select current_role() as _role, current_warehouse() as _warehouse, current_database() as _database, current_schema() as _schema").Rows[0];
                this.txtRole.Text = row[0].ToString();
                this.txtWarehouse.Text = row[1].ToString();
                this.txtDatabase.Text = row[2].ToString();
                this.txtSchema.Text = row[3].ToString();
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                using (OdbcCommand cmd = _connection.CreateCommand())
                {
                    // The commands run in the order role, warehouse, database, schema.
                    foreach (string[] use in new string[][] { new[] { "role", this.txtRole.Text }, new[] { "warehouse", this.txtWarehouse.Text }, new[] { "database", this.txtDatabase.Text }, new[] { "schema", this.txtSchema.Text } })
                    {
                        // A blank box leaves that setting unchanged.
                        if (use[1].Trim().Length == 0) { continue; }
                        cmd.CommandText = string.Format("use {0} {1}", use[0], use[1].Trim());
                        cmd.ExecuteNonQuery();
                    }
                }
                // Reached only when every command succeeded. If one fails, the earlier ones stay
                // applied and the dialog stays open showing the error.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblRole = new System.Windows.Forms.Label();
            this.txtRole = new System.Windows.Forms.TextBox();
            this.lblWarehouse = new System.Windows.Forms.Label();
            this.txtWarehouse = new System.Windows.Forms.TextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.lblSchema = new System.Windows.Forms.Label();
            this.txtSchema = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblRole
            //
            this.lblRole.Location = new System.Drawing.Point(12, 15);
            this.lblRole.Name = "lblRole";
            this.lblRole.Size = new System.Drawing.Size(80, 20);
            this.lblRole.Text = "Role";
            //
            // txtRole
            //
            this.txtRole.Location = new System.Drawing.Point(100, 12);
            this.txtRole.Name = "txtRole";
            this.txtRole.Size = new System.Drawing.Size(220, 20);
            //
            // lblWarehouse
            //
            this.lblWarehouse.Location = new System.Drawing.Point(12, 43);
            this.lblWarehouse.Name = "lblWarehouse";
            this.lblWarehouse.Size = new System.Drawing.Size(80, 20);
            this.lblWarehouse.Text = "Warehouse";
            //
            // txtWarehouse
            //
            this.txtWarehouse.Location = new System.Drawing.Point(100, 40);
            this.txtWarehouse.Name = "txtWarehouse";
            this.txtWarehouse.Size = new System.Drawing.Size(220, 20);
            //
            // lblDatabase
            //
            this.lblDatabase.Location = new System.Drawing.Point(12, 71);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(80, 20);
            this.lblDatabase.Text = "Database";
            //
            // txtDatabase
            //
            this.txtDatabase.Location = new System.Drawing.Point(100, 68);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(220, 20);
            //
            // lblSchema
            //
            this.lblSchema.Location = new System.Drawing.Point(12, 99);
            this.lblSchema.Name = "lblSchema";
            this.lblSchema.Size = new System.Drawing.Size(80, 20);
            this.lblSchema.Text = "Schema";
            //
            // txtSchema
            //
            this.txtSchema.Location = new System.Drawing.Point(100, 96);
            this.txtSchema.Name = "txtSchema";
            this.txtSchema.Size = new System.Drawing.Size(220, 20);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(164, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "Change";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(245, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmContextSnowflake
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(332, 169);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblRole, this.txtRole, this.lblWarehouse, this.txtWarehouse, this.lblDatabase, this.txtDatabase, this.lblSchema, this.txtSchema, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContextSnowflake";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Snowflake Context";
            this.Load += new System.EventHandler(this.frmContextSnowflake_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.TextBox txtRole;
        private System.Windows.Forms.Label lblWarehouse;
        private System.Windows.Forms.TextBox txtWarehouse;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.Label lblSchema;
        private System.Windows.Forms.TextBox txtSchema;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
