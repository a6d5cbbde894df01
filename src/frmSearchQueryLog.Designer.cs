namespace dbView
{
    partial class frmSearchQueryLog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchQueryLog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.nudRowLimit = new System.Windows.Forms.NumericUpDown();
            this.txtRegexSQL = new System.Windows.Forms.TextBox();
            this.lblFindWhat = new System.Windows.Forms.Label();
            this.dtpSearchToDate = new System.Windows.Forms.DateTimePicker();
            this.dtpSearchFromDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkTimestampTo = new System.Windows.Forms.CheckBox();
            this.chkTimestampFrom = new System.Windows.Forms.CheckBox();
            this.txtRegexConnection = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grpDatePresets = new System.Windows.Forms.GroupBox();
            this.btnTimestampIgnore = new System.Windows.Forms.Button();
            this.btnTimestampLastMonth = new System.Windows.Forms.Button();
            this.btnTimestampLastWeek = new System.Windows.Forms.Button();
            this.btnTimestampYesterday = new System.Windows.Forms.Button();
            this.btnTimestampToday = new System.Windows.Forms.Button();
            this.tipForm = new System.Windows.Forms.ToolTip(this.components);
            this.linkRegularExpression = new System.Windows.Forms.LinkLabel();
            this.chkOptionIgnoreCase = new System.Windows.Forms.CheckBox();
            this.chkOptionSingleLine = new System.Windows.Forms.CheckBox();
            this.chkOptionMultiLine = new System.Windows.Forms.CheckBox();
            this.chkOptionIgnorePatternWhitespace = new System.Windows.Forms.CheckBox();
            this.chkIsSearchDbView = new System.Windows.Forms.CheckBox();
            this.chkIsSearchDbCompare = new System.Windows.Forms.CheckBox();
            this.chkIsSearchDbProfile = new System.Windows.Forms.CheckBox();
            this.grpSearchIn = new System.Windows.Forms.GroupBox();
            this.txtFindConnectionOptions = new System.Windows.Forms.TextBox();
            this.txtFindSQLOptions = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudRowLimit)).BeginInit();
            this.grpDatePresets.SuspendLayout();
            this.grpSearchIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(575, 295);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(492, 295);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // nudRowLimit
            // 
            this.nudRowLimit.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudRowLimit.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudRowLimit.Location = new System.Drawing.Point(106, 295);
            this.nudRowLimit.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.nudRowLimit.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudRowLimit.Name = "nudRowLimit";
            this.nudRowLimit.Size = new System.Drawing.Size(78, 23);
            this.nudRowLimit.TabIndex = 19;
            this.nudRowLimit.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // txtRegexSQL
            // 
            this.txtRegexSQL.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRegexSQL.Location = new System.Drawing.Point(165, 72);
            this.txtRegexSQL.Name = "txtRegexSQL";
            this.txtRegexSQL.Size = new System.Drawing.Size(485, 23);
            this.txtRegexSQL.TabIndex = 6;
            // 
            // lblFindWhat
            // 
            this.lblFindWhat.AutoSize = true;
            this.lblFindWhat.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFindWhat.Location = new System.Drawing.Point(54, 75);
            this.lblFindWhat.Name = "lblFindWhat";
            this.lblFindWhat.Size = new System.Drawing.Size(45, 16);
            this.lblFindWhat.TabIndex = 4;
            this.lblFindWhat.Text = "&query";
            // 
            // dtpSearchToDate
            // 
            this.dtpSearchToDate.CustomFormat = "MM/dd/yyyy";
            this.dtpSearchToDate.Enabled = false;
            this.dtpSearchToDate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpSearchToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSearchToDate.Location = new System.Drawing.Point(106, 243);
            this.dtpSearchToDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtpSearchToDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpSearchToDate.Name = "dtpSearchToDate";
            this.dtpSearchToDate.Size = new System.Drawing.Size(124, 23);
            this.dtpSearchToDate.TabIndex = 16;
            // 
            // dtpSearchFromDate
            // 
            this.dtpSearchFromDate.CustomFormat = "MM/dd/yyyy";
            this.dtpSearchFromDate.Enabled = false;
            this.dtpSearchFromDate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpSearchFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSearchFromDate.Location = new System.Drawing.Point(106, 213);
            this.dtpSearchFromDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtpSearchFromDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpSearchFromDate.Name = "dtpSearchFromDate";
            this.dtpSearchFromDate.Size = new System.Drawing.Size(124, 23);
            this.dtpSearchFromDate.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(18, 297);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 16);
            this.label2.TabIndex = 18;
            this.label2.Text = "return first";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(190, 297);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "matches";
            // 
            // chkTimestampTo
            // 
            this.chkTimestampTo.AutoSize = true;
            this.chkTimestampTo.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTimestampTo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTimestampTo.Location = new System.Drawing.Point(56, 246);
            this.chkTimestampTo.Name = "chkTimestampTo";
            this.chkTimestampTo.Size = new System.Drawing.Size(41, 20);
            this.chkTimestampTo.TabIndex = 15;
            this.chkTimestampTo.Text = "&to";
            this.chkTimestampTo.UseVisualStyleBackColor = true;
            this.chkTimestampTo.CheckedChanged += new System.EventHandler(this.chkTimestampTo_CheckedChanged);
            // 
            // chkTimestampFrom
            // 
            this.chkTimestampFrom.AutoSize = true;
            this.chkTimestampFrom.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTimestampFrom.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTimestampFrom.Location = new System.Drawing.Point(41, 217);
            this.chkTimestampFrom.Name = "chkTimestampFrom";
            this.chkTimestampFrom.Size = new System.Drawing.Size(56, 20);
            this.chkTimestampFrom.TabIndex = 13;
            this.chkTimestampFrom.Text = "&from";
            this.chkTimestampFrom.UseVisualStyleBackColor = true;
            this.chkTimestampFrom.CheckedChanged += new System.EventHandler(this.chkTimestampFrom_CheckedChanged);
            // 
            // txtRegexConnection
            // 
            this.txtRegexConnection.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRegexConnection.Location = new System.Drawing.Point(165, 43);
            this.txtRegexConnection.Name = "txtRegexConnection";
            this.txtRegexConnection.Size = new System.Drawing.Size(486, 23);
            this.txtRegexConnection.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "&connection";
            // 
            // grpDatePresets
            // 
            this.grpDatePresets.Controls.Add(this.btnTimestampIgnore);
            this.grpDatePresets.Controls.Add(this.btnTimestampLastMonth);
            this.grpDatePresets.Controls.Add(this.btnTimestampLastWeek);
            this.grpDatePresets.Controls.Add(this.btnTimestampYesterday);
            this.grpDatePresets.Controls.Add(this.btnTimestampToday);
            this.grpDatePresets.Location = new System.Drawing.Point(236, 186);
            this.grpDatePresets.Name = "grpDatePresets";
            this.grpDatePresets.Size = new System.Drawing.Size(313, 95);
            this.grpDatePresets.TabIndex = 17;
            this.grpDatePresets.TabStop = false;
            this.grpDatePresets.Text = "presets";
            // 
            // btnTimestampIgnore
            // 
            this.btnTimestampIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimestampIgnore.Location = new System.Drawing.Point(207, 21);
            this.btnTimestampIgnore.Name = "btnTimestampIgnore";
            this.btnTimestampIgnore.Size = new System.Drawing.Size(95, 28);
            this.btnTimestampIgnore.TabIndex = 4;
            this.btnTimestampIgnore.Text = "ignore date";
            this.btnTimestampIgnore.UseVisualStyleBackColor = true;
            this.btnTimestampIgnore.Click += new System.EventHandler(this.btnTimestamp_Click);
            // 
            // btnTimestampLastMonth
            // 
            this.btnTimestampLastMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimestampLastMonth.Location = new System.Drawing.Point(111, 56);
            this.btnTimestampLastMonth.Name = "btnTimestampLastMonth";
            this.btnTimestampLastMonth.Size = new System.Drawing.Size(90, 28);
            this.btnTimestampLastMonth.TabIndex = 3;
            this.btnTimestampLastMonth.Text = "last month";
            this.btnTimestampLastMonth.UseVisualStyleBackColor = true;
            this.btnTimestampLastMonth.Click += new System.EventHandler(this.btnTimestamp_Click);
            // 
            // btnTimestampLastWeek
            // 
            this.btnTimestampLastWeek.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimestampLastWeek.Location = new System.Drawing.Point(111, 21);
            this.btnTimestampLastWeek.Name = "btnTimestampLastWeek";
            this.btnTimestampLastWeek.Size = new System.Drawing.Size(90, 28);
            this.btnTimestampLastWeek.TabIndex = 2;
            this.btnTimestampLastWeek.Text = "last week";
            this.btnTimestampLastWeek.UseVisualStyleBackColor = true;
            this.btnTimestampLastWeek.Click += new System.EventHandler(this.btnTimestamp_Click);
            // 
            // btnTimestampYesterday
            // 
            this.btnTimestampYesterday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimestampYesterday.Location = new System.Drawing.Point(15, 56);
            this.btnTimestampYesterday.Name = "btnTimestampYesterday";
            this.btnTimestampYesterday.Size = new System.Drawing.Size(90, 28);
            this.btnTimestampYesterday.TabIndex = 1;
            this.btnTimestampYesterday.Text = "yesterday";
            this.btnTimestampYesterday.UseVisualStyleBackColor = true;
            this.btnTimestampYesterday.Click += new System.EventHandler(this.btnTimestamp_Click);
            // 
            // btnTimestampToday
            // 
            this.btnTimestampToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimestampToday.Location = new System.Drawing.Point(15, 22);
            this.btnTimestampToday.Name = "btnTimestampToday";
            this.btnTimestampToday.Size = new System.Drawing.Size(90, 28);
            this.btnTimestampToday.TabIndex = 0;
            this.btnTimestampToday.Text = "today";
            this.btnTimestampToday.UseVisualStyleBackColor = true;
            this.btnTimestampToday.Click += new System.EventHandler(this.btnTimestamp_Click);
            // 
            // linkRegularExpression
            // 
            this.linkRegularExpression.AutoSize = true;
            this.linkRegularExpression.Location = new System.Drawing.Point(103, 160);
            this.linkRegularExpression.Name = "linkRegularExpression";
            this.linkRegularExpression.Size = new System.Drawing.Size(195, 16);
            this.linkRegularExpression.TabIndex = 12;
            this.linkRegularExpression.TabStop = true;
            this.linkRegularExpression.Text = "regular expression reference";
            this.tipForm.SetToolTip(this.linkRegularExpression, "https://docs.microsoft.com/en-us/dotnet/standard/base-types/regular-expression-language-quick-reference");
            this.linkRegularExpression.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRegularExpression_LinkClicked);
            // 
            // chkOptionIgnoreCase
            // 
            this.chkOptionIgnoreCase.AutoSize = true;
            this.chkOptionIgnoreCase.Checked = true;
            this.chkOptionIgnoreCase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOptionIgnoreCase.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOptionIgnoreCase.Location = new System.Drawing.Point(107, 104);
            this.chkOptionIgnoreCase.Name = "chkOptionIgnoreCase";
            this.chkOptionIgnoreCase.Size = new System.Drawing.Size(123, 20);
            this.chkOptionIgnoreCase.TabIndex = 8;
            this.chkOptionIgnoreCase.Text = "ignore case (i)";
            this.tipForm.SetToolTip(this.chkOptionIgnoreCase, "Use case-insensitive matching");
            this.chkOptionIgnoreCase.UseVisualStyleBackColor = true;
            this.chkOptionIgnoreCase.CheckedChanged += new System.EventHandler(this.chkOption_CheckedChanged);
            // 
            // chkOptionSingleLine
            // 
            this.chkOptionSingleLine.AutoSize = true;
            this.chkOptionSingleLine.Checked = true;
            this.chkOptionSingleLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOptionSingleLine.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOptionSingleLine.Location = new System.Drawing.Point(106, 130);
            this.chkOptionSingleLine.Name = "chkOptionSingleLine";
            this.chkOptionSingleLine.Size = new System.Drawing.Size(117, 20);
            this.chkOptionSingleLine.TabIndex = 9;
            this.chkOptionSingleLine.Text = "single-line (s)";
            this.tipForm.SetToolTip(this.chkOptionSingleLine, "Use single-line mode, where the period (.) matches \r\nevery character (instead of every character except \\n).");
            this.chkOptionSingleLine.UseVisualStyleBackColor = true;
            this.chkOptionSingleLine.CheckedChanged += new System.EventHandler(this.chkOption_CheckedChanged);
            // 
            // chkOptionMultiLine
            // 
            this.chkOptionMultiLine.AutoSize = true;
            this.chkOptionMultiLine.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOptionMultiLine.Location = new System.Drawing.Point(236, 130);
            this.chkOptionMultiLine.Name = "chkOptionMultiLine";
            this.chkOptionMultiLine.Size = new System.Drawing.Size(115, 20);
            this.chkOptionMultiLine.TabIndex = 11;
            this.chkOptionMultiLine.Text = "multi-line (m)";
            this.tipForm.SetToolTip(this.chkOptionMultiLine, "Use multiline mode, where ^ and $ match \r\nthe beginning and end of each line (instead \r\nof the beginning and end of the input string)");
            this.chkOptionMultiLine.UseVisualStyleBackColor = true;
            this.chkOptionMultiLine.CheckedChanged += new System.EventHandler(this.chkOption_CheckedChanged);
            // 
            // chkOptionIgnorePatternWhitespace
            // 
            this.chkOptionIgnorePatternWhitespace.AutoSize = true;
            this.chkOptionIgnorePatternWhitespace.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOptionIgnorePatternWhitespace.Location = new System.Drawing.Point(236, 104);
            this.chkOptionIgnorePatternWhitespace.Name = "chkOptionIgnorePatternWhitespace";
            this.chkOptionIgnorePatternWhitespace.Size = new System.Drawing.Size(225, 20);
            this.chkOptionIgnorePatternWhitespace.TabIndex = 10;
            this.chkOptionIgnorePatternWhitespace.Text = "ignore pattern whitespace (x)";
            this.tipForm.SetToolTip(this.chkOptionIgnorePatternWhitespace, "Exclude unescaped white space from the \r\npattern, and enable comments after \r\na number sign (#).");
            this.chkOptionIgnorePatternWhitespace.UseVisualStyleBackColor = true;
            this.chkOptionIgnorePatternWhitespace.CheckedChanged += new System.EventHandler(this.chkOption_CheckedChanged);
            // 
            // chkIsSearchDbView
            // 
            this.chkIsSearchDbView.AutoSize = true;
            this.chkIsSearchDbView.Checked = true;
            this.chkIsSearchDbView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsSearchDbView.Location = new System.Drawing.Point(13, 26);
            this.chkIsSearchDbView.Name = "chkIsSearchDbView";
            this.chkIsSearchDbView.Size = new System.Drawing.Size(98, 20);
            this.chkIsSearchDbView.TabIndex = 0;
            this.chkIsSearchDbView.Text = "db&View log";
            this.chkIsSearchDbView.UseVisualStyleBackColor = true;
            // 
            // chkIsSearchDbCompare
            // 
            this.chkIsSearchDbCompare.AutoSize = true;
            this.chkIsSearchDbCompare.Checked = true;
            this.chkIsSearchDbCompare.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsSearchDbCompare.Location = new System.Drawing.Point(13, 52);
            this.chkIsSearchDbCompare.Name = "chkIsSearchDbCompare";
            this.chkIsSearchDbCompare.Size = new System.Drawing.Size(124, 20);
            this.chkIsSearchDbCompare.TabIndex = 1;
            this.chkIsSearchDbCompare.Text = "dbCo&mpare log";
            this.chkIsSearchDbCompare.UseVisualStyleBackColor = true;
            // 
            // chkIsSearchDbProfile
            // 
            this.chkIsSearchDbProfile.AutoSize = true;
            this.chkIsSearchDbProfile.Checked = true;
            this.chkIsSearchDbProfile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsSearchDbProfile.Location = new System.Drawing.Point(13, 78);
            this.chkIsSearchDbProfile.Name = "chkIsSearchDbProfile";
            this.chkIsSearchDbProfile.Size = new System.Drawing.Size(107, 20);
            this.chkIsSearchDbProfile.TabIndex = 2;
            this.chkIsSearchDbProfile.Text = "db&Profile log";
            this.chkIsSearchDbProfile.UseVisualStyleBackColor = true;
            // 
            // grpSearchIn
            // 
            this.grpSearchIn.BackColor = System.Drawing.Color.Yellow;
            this.grpSearchIn.Controls.Add(this.chkIsSearchDbProfile);
            this.grpSearchIn.Controls.Add(this.chkIsSearchDbView);
            this.grpSearchIn.Controls.Add(this.chkIsSearchDbCompare);
            this.grpSearchIn.Location = new System.Drawing.Point(511, 101);
            this.grpSearchIn.Name = "grpSearchIn";
            this.grpSearchIn.Size = new System.Drawing.Size(141, 27);
            this.grpSearchIn.TabIndex = 21;
            this.grpSearchIn.TabStop = false;
            this.grpSearchIn.Text = " Logs to Search";
            this.grpSearchIn.Visible = false;
            // 
            // txtFindConnectionOptions
            // 
            this.txtFindConnectionOptions.BackColor = System.Drawing.SystemColors.Window;
            this.txtFindConnectionOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFindConnectionOptions.Enabled = false;
            this.txtFindConnectionOptions.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFindConnectionOptions.Location = new System.Drawing.Point(106, 43);
            this.txtFindConnectionOptions.Name = "txtFindConnectionOptions";
            this.txtFindConnectionOptions.ReadOnly = true;
            this.txtFindConnectionOptions.Size = new System.Drawing.Size(59, 23);
            this.txtFindConnectionOptions.TabIndex = 2;
            this.txtFindConnectionOptions.TabStop = false;
            this.txtFindConnectionOptions.Text = "(?imsx)";
            this.txtFindConnectionOptions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtFindSQLOptions
            // 
            this.txtFindSQLOptions.BackColor = System.Drawing.SystemColors.Window;
            this.txtFindSQLOptions.Enabled = false;
            this.txtFindSQLOptions.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFindSQLOptions.Location = new System.Drawing.Point(107, 72);
            this.txtFindSQLOptions.Name = "txtFindSQLOptions";
            this.txtFindSQLOptions.ReadOnly = true;
            this.txtFindSQLOptions.Size = new System.Drawing.Size(58, 23);
            this.txtFindSQLOptions.TabIndex = 5;
            this.txtFindSQLOptions.TabStop = false;
            this.txtFindSQLOptions.Text = "(?imsx)";
            this.txtFindSQLOptions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(43, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "options";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(19, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(288, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "search query log using regular expressions";
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(386, 295);
            this.btnReset.Margin = new System.Windows.Forms.Padding(4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 28);
            this.btnReset.TabIndex = 21;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frmSearchQueryLog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(664, 330);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.linkRegularExpression);
            this.Controls.Add(this.txtRegexSQL);
            this.Controls.Add(this.txtRegexConnection);
            this.Controls.Add(this.chkOptionIgnorePatternWhitespace);
            this.Controls.Add(this.chkOptionMultiLine);
            this.Controls.Add(this.chkOptionSingleLine);
            this.Controls.Add(this.txtFindSQLOptions);
            this.Controls.Add(this.txtFindConnectionOptions);
            this.Controls.Add(this.chkOptionIgnoreCase);
            this.Controls.Add(this.grpSearchIn);
            this.Controls.Add(this.grpDatePresets);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudRowLimit);
            this.Controls.Add(this.chkTimestampTo);
            this.Controls.Add(this.chkTimestampFrom);
            this.Controls.Add(this.lblFindWhat);
            this.Controls.Add(this.dtpSearchToDate);
            this.Controls.Add(this.dtpSearchFromDate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchQueryLog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search Query Log";
            this.Load += new System.EventHandler(this.frmSearchQueryLog_Load);
            this.Shown += new System.EventHandler(this.frmSearchQueryLog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.nudRowLimit)).EndInit();
            this.grpDatePresets.ResumeLayout(false);
            this.grpSearchIn.ResumeLayout(false);
            this.grpSearchIn.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.NumericUpDown nudRowLimit;
        private System.Windows.Forms.TextBox txtRegexSQL;
        private System.Windows.Forms.Label lblFindWhat;
        private System.Windows.Forms.DateTimePicker dtpSearchToDate;
        private System.Windows.Forms.DateTimePicker dtpSearchFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkTimestampTo;
        private System.Windows.Forms.CheckBox chkTimestampFrom;
        private System.Windows.Forms.TextBox txtRegexConnection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpDatePresets;
        private System.Windows.Forms.ToolTip tipForm;
        private System.Windows.Forms.CheckBox chkIsSearchDbView;
        private System.Windows.Forms.CheckBox chkIsSearchDbCompare;
        private System.Windows.Forms.CheckBox chkIsSearchDbProfile;
        private System.Windows.Forms.GroupBox grpSearchIn;
        private System.Windows.Forms.CheckBox chkOptionIgnoreCase;
        private System.Windows.Forms.TextBox txtFindConnectionOptions;
        private System.Windows.Forms.TextBox txtFindSQLOptions;
        private System.Windows.Forms.CheckBox chkOptionSingleLine;
        private System.Windows.Forms.CheckBox chkOptionMultiLine;
        private System.Windows.Forms.CheckBox chkOptionIgnorePatternWhitespace;
        private System.Windows.Forms.LinkLabel linkRegularExpression;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnTimestampIgnore;
        private System.Windows.Forms.Button btnTimestampLastMonth;
        private System.Windows.Forms.Button btnTimestampLastWeek;
        private System.Windows.Forms.Button btnTimestampYesterday;
        private System.Windows.Forms.Button btnTimestampToday;
        private System.Windows.Forms.Button btnReset;
    }
}
