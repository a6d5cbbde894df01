using System.Windows.Forms;

namespace dbView.Components.Documents.ModelBuilder
{
  partial class frmShowRelationshipsAsText
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      txeRelationships = new ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor();
      btnOK = new Button();
      SuspendLayout();
			// 
			// txeRelationships
			// 
			txeRelationships.AllowDrop = true;
			txeRelationships.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txeRelationships.Location = new System.Drawing.Point(7, 6);
			txeRelationships.Margin = new Padding(4);
			txeRelationships.Name = "txeRelationships";
			txeRelationships.Padding = new Padding(4, 2, 4, 2);
			txeRelationships.Size = new System.Drawing.Size(493, 300);
			txeRelationships.TabIndex = 0;
			// 
			// btnOK
			// 
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new System.Drawing.Point(400, 314);
			btnOK.Margin = new Padding(4);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(100, 28);
			btnOK.TabIndex = 1;
			btnOK.Text = "&OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += btnOK_Click;
			// 
			// frmShowRelationshipsAsText
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(509, 350);
			ControlBox = false;
			Controls.Add(btnOK);
			Controls.Add(txeRelationships);
			Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			Margin = new Padding(4);
			Name = "frmShowRelationshipsAsText";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Show Relationships As Text";
			ResumeLayout(false);
    }

    #endregion

    private ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor txeRelationships;
    private Button btnOK;
	}
}
