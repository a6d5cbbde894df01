namespace dbView.Components.Result
{
    partial class frmText
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.cmsResultTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiResultTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResultTabCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResultTabCloseAllButActive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiResultTabLock = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsResultTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbText
            // 
            this.rtbText.BackColor = System.Drawing.SystemColors.Window;
            this.rtbText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbText.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbText.Location = new System.Drawing.Point(0, 0);
            this.rtbText.Name = "rtbText";
            this.rtbText.ReadOnly = true;
            this.rtbText.ShowSelectionMargin = true;
            this.rtbText.Size = new System.Drawing.Size(292, 273);
            this.rtbText.TabIndex = 0;
            this.rtbText.Text = "";
            this.rtbText.WordWrap = false;
            // 
            // cmsResultTab
            // 
            this.cmsResultTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResultTabLock,
            this.toolStripMenuItem10,
            this.tsmiResultTabClose,
            this.tsmiResultTabCloseAll,
            this.tsmiResultTabCloseAllButActive});
            this.cmsResultTab.Name = "cmsResultTab";
            this.cmsResultTab.Size = new System.Drawing.Size(181, 120);
            this.cmsResultTab.Opening += new System.ComponentModel.CancelEventHandler(this.cmsResultTab_Opening);
            // 
            // tsmiResultTabClose
            // 
            this.tsmiResultTabClose.Name = "tsmiResultTabClose";
            this.tsmiResultTabClose.Size = new System.Drawing.Size(180, 22);
            this.tsmiResultTabClose.Text = "Close";
            this.tsmiResultTabClose.Click += new System.EventHandler(this.tsmiResultTabClose_Click);
            // 
            // tsmiResultTabCloseAll
            // 
            this.tsmiResultTabCloseAll.Name = "tsmiResultTabCloseAll";
            this.tsmiResultTabCloseAll.Size = new System.Drawing.Size(180, 22);
            this.tsmiResultTabCloseAll.Text = "Close All";
            this.tsmiResultTabCloseAll.Click += new System.EventHandler(this.tsmiResultTabCloseAll_Click);
            // 
            // tsmiResultTabCloseAllButActive
            // 
            this.tsmiResultTabCloseAllButActive.Name = "tsmiResultTabCloseAllButActive";
            this.tsmiResultTabCloseAllButActive.Size = new System.Drawing.Size(180, 22);
            this.tsmiResultTabCloseAllButActive.Text = "Close All But Active";
            this.tsmiResultTabCloseAllButActive.Click += new System.EventHandler(this.tsmiResultTabCloseAllButActive_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiResultTabLock
            // 
            this.tsmiResultTabLock.Name = "tsmiResultTabLock";
            this.tsmiResultTabLock.Size = new System.Drawing.Size(180, 22);
            this.tsmiResultTabLock.Text = "Lock";
            this.tsmiResultTabLock.Click += new System.EventHandler(this.tsmiResultTabLock_Click);
            // 
            // frmText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.rtbText);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmText";
            this.Text = "frmText";
            this.cmsResultTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
