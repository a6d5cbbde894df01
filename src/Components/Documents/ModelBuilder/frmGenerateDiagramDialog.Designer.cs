namespace dbView.Components.Documents.ModelBuilder
{
    partial class frmGenerateDiagramDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnGenerateDiagram = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtOutputFile = new System.Windows.Forms.TextBox();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnOutputFile = new System.Windows.Forms.Button();
            this.grpLayoutEngine = new System.Windows.Forms.GroupBox();
            this.rdoLayoutEngineNeato = new System.Windows.Forms.RadioButton();
            this.rdoLayoutEngineDot = new System.Windows.Forms.RadioButton();
            this.rdoLayoutEngineCirco = new System.Windows.Forms.RadioButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.chkIncludeColumns = new System.Windows.Forms.CheckBox();
            this.chkIncludeDatatype = new System.Windows.Forms.CheckBox();
            this.chkIncludeNullability = new System.Windows.Forms.CheckBox();
            this.grpIncludeColumns = new System.Windows.Forms.GroupBox();
            this.grpOutputType = new System.Windows.Forms.GroupBox();
            this.rdoOutputSVG = new System.Windows.Forms.RadioButton();
            this.rdoOutputPDF = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.rdoLayoutDirectionLR = new System.Windows.Forms.RadioButton();
            this.rdoLayoutDirectionRL = new System.Windows.Forms.RadioButton();
            this.rdoLayoutDirectionTB = new System.Windows.Forms.RadioButton();
            this.rdoLayoutDirectionBT = new System.Windows.Forms.RadioButton();
            this.grpLayoutDirection = new System.Windows.Forms.GroupBox();
            this.btnGenerateFile = new System.Windows.Forms.Button();
            this.txeFile = new ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor();
            this.rtbOutput = new System.Windows.Forms.RichTextBox();
            this.grpLayoutEngine.SuspendLayout();
            this.grpIncludeColumns.SuspendLayout();
            this.grpOutputType.SuspendLayout();
            this.grpLayoutDirection.SuspendLayout();
            this.SuspendLayout();
            //
            // btnGenerateDiagram
            //
            this.btnGenerateDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGenerateDiagram.Location = new System.Drawing.Point(516, 135);
            this.btnGenerateDiagram.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnGenerateDiagram.Name = "btnGenerateDiagram";
            this.btnGenerateDiagram.Size = new System.Drawing.Size(165, 25);
            this.btnGenerateDiagram.TabIndex = 10;
            this.btnGenerateDiagram.Text = "(2) Generate Diagram";
            this.btnGenerateDiagram.UseVisualStyleBackColor = true;
            this.btnGenerateDiagram.Click += new System.EventHandler(this.btnGenerateDiagram_Click);
            //
            // btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(580, 550);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(101, 25);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // txtOutputFile
            //
            this.txtOutputFile.Location = new System.Drawing.Point(82, 12);
            this.txtOutputFile.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.ReadOnly = true;
            this.txtOutputFile.Size = new System.Drawing.Size(422, 22);
            this.txtOutputFile.TabIndex = 1;
            this.txtOutputFile.TabStop = false;
            //
            // lblOutputFile
            //
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Location = new System.Drawing.Point(9, 15);
            this.lblOutputFile.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Size = new System.Drawing.Size(71, 14);
            this.lblOutputFile.TabIndex = 0;
            this.lblOutputFile.Text = "output file";
            //
            // saveFileDialog
            //
            this.saveFileDialog.DefaultExt = "pdf";
            this.saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            this.saveFileDialog.OverwritePrompt = false;
            this.saveFileDialog.Title = "Save Data Model Diagram";
            //
            // btnOutputFile
            //
            this.btnOutputFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutputFile.Location = new System.Drawing.Point(506, 11);
            this.btnOutputFile.Name = "btnOutputFile";
            this.btnOutputFile.Size = new System.Drawing.Size(28, 24);
            this.btnOutputFile.TabIndex = 2;
            this.btnOutputFile.Text = "...";
            this.btnOutputFile.UseVisualStyleBackColor = true;
            this.btnOutputFile.Click += new System.EventHandler(this.btnOutputFile_Click);
            //
            // grpLayoutEngine
            //
            this.grpLayoutEngine.Controls.Add(this.rdoLayoutEngineNeato);
            this.grpLayoutEngine.Controls.Add(this.rdoLayoutEngineDot);
            this.grpLayoutEngine.Controls.Add(this.rdoLayoutEngineCirco);
            this.grpLayoutEngine.Location = new System.Drawing.Point(133, 86);
            this.grpLayoutEngine.Name = "grpLayoutEngine";
            this.grpLayoutEngine.Size = new System.Drawing.Size(108, 123);
            this.grpLayoutEngine.TabIndex = 6;
            this.grpLayoutEngine.TabStop = false;
            this.grpLayoutEngine.Text = "layout engine";
            //
            // rdoLayoutEngineNeato
            //
            this.rdoLayoutEngineNeato.AutoSize = true;
            this.rdoLayoutEngineNeato.BackColor = System.Drawing.Color.Yellow;
            this.rdoLayoutEngineNeato.Location = new System.Drawing.Point(14, 69);
            this.rdoLayoutEngineNeato.Name = "rdoLayoutEngineNeato";
            this.rdoLayoutEngineNeato.Size = new System.Drawing.Size(62, 18);
            this.rdoLayoutEngineNeato.TabIndex = 2;
            this.rdoLayoutEngineNeato.Text = "neato";
            this.toolTip1.SetToolTip(this.rdoLayoutEngineNeato, "use graphviz neato layout engine");
            this.rdoLayoutEngineNeato.UseVisualStyleBackColor = false;
            this.rdoLayoutEngineNeato.Visible = false;
            this.rdoLayoutEngineNeato.CheckedChanged += new System.EventHandler(this.rdoLayoutEngineNeato_CheckedChanged);
            //
            // rdoLayoutEngineDot
            //
            this.rdoLayoutEngineDot.AutoSize = true;
            this.rdoLayoutEngineDot.Location = new System.Drawing.Point(14, 21);
            this.rdoLayoutEngineDot.Name = "rdoLayoutEngineDot";
            this.rdoLayoutEngineDot.Size = new System.Drawing.Size(46, 18);
            this.rdoLayoutEngineDot.TabIndex = 0;
            this.rdoLayoutEngineDot.Text = "dot";
            this.toolTip1.SetToolTip(this.rdoLayoutEngineDot, "use graphviz dot layout engine");
            this.rdoLayoutEngineDot.UseVisualStyleBackColor = true;
            this.rdoLayoutEngineDot.CheckedChanged += new System.EventHandler(this.rdoLayoutEngineDot_CheckedChanged);
            //
            // rdoLayoutEngineCirco
            //
            this.rdoLayoutEngineCirco.AutoSize = true;
            this.rdoLayoutEngineCirco.Location = new System.Drawing.Point(14, 45);
            this.rdoLayoutEngineCirco.Name = "rdoLayoutEngineCirco";
            this.rdoLayoutEngineCirco.Size = new System.Drawing.Size(53, 18);
            this.rdoLayoutEngineCirco.TabIndex = 1;
            this.rdoLayoutEngineCirco.Text = "circo";
            this.toolTip1.SetToolTip(this.rdoLayoutEngineCirco, "use graphviz circo layout engine");
            this.rdoLayoutEngineCirco.UseVisualStyleBackColor = true;
            this.rdoLayoutEngineCirco.CheckedChanged += new System.EventHandler(this.rdoLayoutEngineCirco_CheckedChanged);
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(9, 49);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(31, 14);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "title";
            //
            // txtTitle
            //
            this.txtTitle.Location = new System.Drawing.Point(82, 46);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(422, 22);
            this.txtTitle.TabIndex = 4;
            //
            // chkIncludeColumns
            //
            this.chkIncludeColumns.AutoSize = true;
            this.chkIncludeColumns.Checked = true;
            this.chkIncludeColumns.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeColumns.Location = new System.Drawing.Point(18, 24);
            this.chkIncludeColumns.Name = "chkIncludeColumns";
            this.chkIncludeColumns.Size = new System.Drawing.Size(77, 18);
            this.chkIncludeColumns.TabIndex = 0;
            this.chkIncludeColumns.Text = "columns";
            this.toolTip1.SetToolTip(this.chkIncludeColumns, "include columns on diagram");
            this.chkIncludeColumns.UseVisualStyleBackColor = true;
            this.chkIncludeColumns.CheckedChanged += new System.EventHandler(this.chkIncludeColumns_CheckedChanged);
            //
            // chkIncludeDatatype
            //
            this.chkIncludeDatatype.AutoSize = true;
            this.chkIncludeDatatype.Checked = true;
            this.chkIncludeDatatype.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeDatatype.Location = new System.Drawing.Point(18, 48);
            this.chkIncludeDatatype.Name = "chkIncludeDatatype";
            this.chkIncludeDatatype.Size = new System.Drawing.Size(90, 18);
            this.chkIncludeDatatype.TabIndex = 1;
            this.chkIncludeDatatype.Text = "datatypes";
            this.toolTip1.SetToolTip(this.chkIncludeDatatype, "include column datatypes on diagram");
            this.chkIncludeDatatype.UseVisualStyleBackColor = true;
            this.chkIncludeDatatype.CheckedChanged += new System.EventHandler(this.chkIncludeDatatype_CheckedChanged);
            //
            // chkIncludeNullability
            //
            this.chkIncludeNullability.AutoSize = true;
            this.chkIncludeNullability.Checked = true;
            this.chkIncludeNullability.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeNullability.Location = new System.Drawing.Point(18, 72);
            this.chkIncludeNullability.Name = "chkIncludeNullability";
            this.chkIncludeNullability.Size = new System.Drawing.Size(85, 18);
            this.chkIncludeNullability.TabIndex = 2;
            this.chkIncludeNullability.Text = "nullability";
            this.toolTip1.SetToolTip(this.chkIncludeNullability, "include column nullability on diagram");
            this.chkIncludeNullability.UseVisualStyleBackColor = true;
            this.chkIncludeNullability.CheckedChanged += new System.EventHandler(this.chkIncludeNullability_CheckedChanged);
            //
            // grpIncludeColumns
            //
            this.grpIncludeColumns.Controls.Add(this.chkIncludeDatatype);
            this.grpIncludeColumns.Controls.Add(this.chkIncludeNullability);
            this.grpIncludeColumns.Controls.Add(this.chkIncludeColumns);
            this.grpIncludeColumns.Location = new System.Drawing.Point(12, 84);
            this.grpIncludeColumns.Name = "grpIncludeColumns";
            this.grpIncludeColumns.Size = new System.Drawing.Size(115, 125);
            this.grpIncludeColumns.TabIndex = 5;
            this.grpIncludeColumns.TabStop = false;
            this.grpIncludeColumns.Text = "include";
            //
            // grpOutputType
            //
            this.grpOutputType.Controls.Add(this.rdoOutputSVG);
            this.grpOutputType.Controls.Add(this.rdoOutputPDF);
            this.grpOutputType.Location = new System.Drawing.Point(405, 86);
            this.grpOutputType.Name = "grpOutputType";
            this.grpOutputType.Size = new System.Drawing.Size(99, 123);
            this.grpOutputType.TabIndex = 8;
            this.grpOutputType.TabStop = false;
            this.grpOutputType.Text = "output type";
            //
            // rdoOutputSVG
            //
            this.rdoOutputSVG.AutoSize = true;
            this.rdoOutputSVG.Location = new System.Drawing.Point(20, 45);
            this.rdoOutputSVG.Name = "rdoOutputSVG";
            this.rdoOutputSVG.Size = new System.Drawing.Size(47, 18);
            this.rdoOutputSVG.TabIndex = 1;
            this.rdoOutputSVG.Text = "svg";
            this.toolTip1.SetToolTip(this.rdoOutputSVG, "save diagram as svg (scaled vector graphic) file");
            this.rdoOutputSVG.UseVisualStyleBackColor = true;
            this.rdoOutputSVG.CheckedChanged += new System.EventHandler(this.rdoOutputSVG_CheckedChanged);
            //
            // rdoOutputPDF
            //
            this.rdoOutputPDF.AutoSize = true;
            this.rdoOutputPDF.Location = new System.Drawing.Point(20, 21);
            this.rdoOutputPDF.Name = "rdoOutputPDF";
            this.rdoOutputPDF.Size = new System.Drawing.Size(45, 18);
            this.rdoOutputPDF.TabIndex = 0;
            this.rdoOutputPDF.Text = "pdf";
            this.toolTip1.SetToolTip(this.rdoOutputPDF, "save diagram as pdf file");
            this.rdoOutputPDF.UseVisualStyleBackColor = true;
            this.rdoOutputPDF.CheckedChanged += new System.EventHandler(this.rdoOutputPDF_CheckedChanged);
            //
            // rdoLayoutDirectionLR
            //
            this.rdoLayoutDirectionLR.AutoSize = true;
            this.rdoLayoutDirectionLR.Location = new System.Drawing.Point(16, 45);
            this.rdoLayoutDirectionLR.Name = "rdoLayoutDirectionLR";
            this.rdoLayoutDirectionLR.Size = new System.Drawing.Size(95, 18);
            this.rdoLayoutDirectionLR.TabIndex = 1;
            this.rdoLayoutDirectionLR.Text = "left to right";
            this.toolTip1.SetToolTip(this.rdoLayoutDirectionLR, "layout diagram from left to right");
            this.rdoLayoutDirectionLR.UseVisualStyleBackColor = true;
            this.rdoLayoutDirectionLR.CheckedChanged += new System.EventHandler(this.rdoLayoutDirection_CheckedChanged);
            //
            // rdoLayoutDirectionRL
            //
            this.rdoLayoutDirectionRL.AutoSize = true;
            this.rdoLayoutDirectionRL.Location = new System.Drawing.Point(16, 21);
            this.rdoLayoutDirectionRL.Name = "rdoLayoutDirectionRL";
            this.rdoLayoutDirectionRL.Size = new System.Drawing.Size(95, 18);
            this.rdoLayoutDirectionRL.TabIndex = 0;
            this.rdoLayoutDirectionRL.Text = "right to left";
            this.toolTip1.SetToolTip(this.rdoLayoutDirectionRL, "layout diagram from right to left");
            this.rdoLayoutDirectionRL.UseVisualStyleBackColor = true;
            this.rdoLayoutDirectionRL.CheckedChanged += new System.EventHandler(this.rdoLayoutDirection_CheckedChanged);
            //
            // rdoLayoutDirectionTB
            //
            this.rdoLayoutDirectionTB.AutoSize = true;
            this.rdoLayoutDirectionTB.Location = new System.Drawing.Point(16, 69);
            this.rdoLayoutDirectionTB.Name = "rdoLayoutDirectionTB";
            this.rdoLayoutDirectionTB.Size = new System.Drawing.Size(112, 18);
            this.rdoLayoutDirectionTB.TabIndex = 2;
            this.rdoLayoutDirectionTB.Text = "top to bottom";
            this.toolTip1.SetToolTip(this.rdoLayoutDirectionTB, "layout diagram from top to bottom");
            this.rdoLayoutDirectionTB.UseVisualStyleBackColor = true;
            this.rdoLayoutDirectionTB.CheckedChanged += new System.EventHandler(this.rdoLayoutDirection_CheckedChanged);
            //
            // rdoLayoutDirectionBT
            //
            this.rdoLayoutDirectionBT.AutoSize = true;
            this.rdoLayoutDirectionBT.Location = new System.Drawing.Point(16, 93);
            this.rdoLayoutDirectionBT.Name = "rdoLayoutDirectionBT";
            this.rdoLayoutDirectionBT.Size = new System.Drawing.Size(112, 18);
            this.rdoLayoutDirectionBT.TabIndex = 3;
            this.rdoLayoutDirectionBT.Text = "bottom to top";
            this.toolTip1.SetToolTip(this.rdoLayoutDirectionBT, "layout diagram from bottom to top");
            this.rdoLayoutDirectionBT.UseVisualStyleBackColor = true;
            this.rdoLayoutDirectionBT.CheckedChanged += new System.EventHandler(this.rdoLayoutDirection_CheckedChanged);
            //
            // grpLayoutDirection
            //
            this.grpLayoutDirection.Controls.Add(this.rdoLayoutDirectionBT);
            this.grpLayoutDirection.Controls.Add(this.rdoLayoutDirectionTB);
            this.grpLayoutDirection.Controls.Add(this.rdoLayoutDirectionRL);
            this.grpLayoutDirection.Controls.Add(this.rdoLayoutDirectionLR);
            this.grpLayoutDirection.Location = new System.Drawing.Point(247, 86);
            this.grpLayoutDirection.Name = "grpLayoutDirection";
            this.grpLayoutDirection.Size = new System.Drawing.Size(152, 123);
            this.grpLayoutDirection.TabIndex = 7;
            this.grpLayoutDirection.TabStop = false;
            this.grpLayoutDirection.Text = "dot layout direction";
            //
            // btnGenerateFile
            //
            this.btnGenerateFile.Location = new System.Drawing.Point(516, 104);
            this.btnGenerateFile.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnGenerateFile.Name = "btnGenerateFile";
            this.btnGenerateFile.Size = new System.Drawing.Size(164, 25);
            this.btnGenerateFile.TabIndex = 9;
            this.btnGenerateFile.Text = "(1) Generate DOT Text";
            this.btnGenerateFile.UseVisualStyleBackColor = true;
            this.btnGenerateFile.Click += new System.EventHandler(this.btnGenerateFile_Click);
            //
            // txeFile
            //
            this.txeFile.AllowDrop = true;
            this.txeFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txeFile.CanSplitHorizontally = false;
            this.txeFile.Location = new System.Drawing.Point(12, 215);
            this.txeFile.Name = "txeFile";
            this.txeFile.Size = new System.Drawing.Size(668, 223);
            this.txeFile.TabIndex = 11;
            //
            // rtbOutput
            //
            this.rtbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbOutput.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbOutput.Location = new System.Drawing.Point(12, 444);
            this.rtbOutput.Name = "rtbOutput";
            this.rtbOutput.ReadOnly = true;
            this.rtbOutput.Size = new System.Drawing.Size(668, 100);
            this.rtbOutput.TabIndex = 12;
            this.rtbOutput.Text = "";
            this.rtbOutput.WordWrap = false;
            //
            // frmGenerateDiagramDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 585);
            this.ControlBox = false;
            this.Controls.Add(this.rtbOutput);
            this.Controls.Add(this.txeFile);
            this.Controls.Add(this.btnGenerateFile);
            this.Controls.Add(this.grpLayoutDirection);
            this.Controls.Add(this.grpOutputType);
            this.Controls.Add(this.grpIncludeColumns);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.grpLayoutEngine);
            this.Controls.Add(this.btnOutputFile);
            this.Controls.Add(this.lblOutputFile);
            this.Controls.Add(this.txtOutputFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnGenerateDiagram);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "frmGenerateDiagramDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate GraphViz Diagram";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGenerateDiagramDialog_FormClosing);
            this.grpLayoutEngine.ResumeLayout(false);
            this.grpLayoutEngine.PerformLayout();
            this.grpIncludeColumns.ResumeLayout(false);
            this.grpIncludeColumns.PerformLayout();
            this.grpOutputType.ResumeLayout(false);
            this.grpOutputType.PerformLayout();
            this.grpLayoutDirection.ResumeLayout(false);
            this.grpLayoutDirection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnGenerateDiagram;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtOutputFile;
        private System.Windows.Forms.Label lblOutputFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button btnOutputFile;
        private System.Windows.Forms.GroupBox grpLayoutEngine;
        private System.Windows.Forms.RadioButton rdoLayoutEngineDot;
        private System.Windows.Forms.RadioButton rdoLayoutEngineCirco;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.CheckBox chkIncludeColumns;
        private System.Windows.Forms.CheckBox chkIncludeDatatype;
        private System.Windows.Forms.CheckBox chkIncludeNullability;
        private System.Windows.Forms.GroupBox grpIncludeColumns;
        private System.Windows.Forms.GroupBox grpOutputType;
        private System.Windows.Forms.RadioButton rdoOutputSVG;
        private System.Windows.Forms.RadioButton rdoOutputPDF;
        private System.Windows.Forms.GroupBox grpLayoutDirection;
        private System.Windows.Forms.RadioButton rdoLayoutDirectionBT;
        private System.Windows.Forms.RadioButton rdoLayoutDirectionTB;
        private System.Windows.Forms.RadioButton rdoLayoutDirectionRL;
        private System.Windows.Forms.RadioButton rdoLayoutDirectionLR;
        private System.Windows.Forms.RadioButton rdoLayoutEngineNeato;
        private System.Windows.Forms.Button btnGenerateFile;
        private ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor txeFile;
        private System.Windows.Forms.RichTextBox rtbOutput;
    }
}
