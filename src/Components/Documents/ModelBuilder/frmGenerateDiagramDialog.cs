/*
 * Lets the user turn a set of model-builder tables and relationships into a GraphViz diagram in
 * two steps. The constructor loads the last-used options from clsAppSettings, usrInitialize hands
 * over the title, tables and relationships, and btnGenerateFile_Click writes DOT text into the
 * txeFile editor from those lists and the checked options. btnGenerateDiagram_Click then saves
 * that text to a temp file and runs a bundled layout program to render a PDF or SVG. Any option
 * change clears txeFile, so step 2 refuses to run until step 1 is repeated. Closing the form
 * writes the options back to clsAppSettings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

using DaldaTra.Common;

namespace dbView.Components.Documents.ModelBuilder
{
    public partial class frmGenerateDiagramDialog : Form
    {
        /// <summary>
        /// Set only by usrInitialize; btnGenerateFile_Click loops over it without a null check, so
        /// usrInitialize must be called before step 1 is clicked.
        /// </summary>
        private List<frmTable> _tables;
        /// <summary>
        /// Also set by usrInitialize; each entry becomes one edge between two table nodes in the
        /// DOT text.
        /// </summary>
        private List<clsRelationship> _relationships;

        #region    prototypes

        /// <summary>
        /// Setting Checked on the radio buttons below fires their CheckedChanged handlers, because
        /// the designer leaves every radio button unchecked. So these assignments also enable or
        /// disable the direction group and may rewrite the output file extension.
        /// </summary>
        public frmGenerateDiagramDialog()
        {
            InitializeComponent();

            // initialize form

            this.txtOutputFile.Text = clsAppSettings.dbView_Application_DataModelDiagram_OutputFile;
            // This setting feeds the columns check box. Setting it to false fires
            // chkIncludeColumns_CheckedChanged, which disables the datatype and nullability boxes
            // before their own settings are applied.
            this.chkIncludeColumns.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeKeyIndicators;
            this.chkIncludeDatatype.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes;
            this.chkIncludeNullability.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnNullability;

            // The comparison is case-insensitive. Any unrecognised value falls back to circo,
            // which matches the fallback used when saving in FormClosing.
            switch (clsAppSettings.dbView_Application_DataModelDiagram_LayoutEngine.ToLower())
            {
                case "dot":
                    this.rdoLayoutEngineDot.Checked = true;
                    break;
                case "neato":
                    this.rdoLayoutEngineNeato.Checked = true;
                    break;
                case "circo":
                    this.rdoLayoutEngineCirco.Checked = true;
                    break;
                default:
                    this.rdoLayoutEngineCirco.Checked = true;
                    break;
            }

            // Direction codes are compared in upper case, and TB is the default. The chosen button
            // is still checked when circo disables the group, so its value is kept for the next
            // time dot is picked.
            switch (clsAppSettings.dbView_Application_DataModelDiagram_LayoutDirection.ToUpper())
            {
                case "LR":
                    this.rdoLayoutDirectionLR.Checked = true;
                    break;
                case "RL":
                    this.rdoLayoutDirectionRL.Checked = true;
                    break;
                case "BT":
                    this.rdoLayoutDirectionBT.Checked = true;
                    break;
                case "TB":
                    this.rdoLayoutDirectionTB.Checked = true;
                    break;
                default:
                    this.rdoLayoutDirectionTB.Checked = true;
                    break;
            }

            // Checking an output button fires its CheckedChanged handler, which renames the
            // already loaded output file. For example, a saved "C:\x\model.pdf" with output type
            // "svg" becomes "C:\x\model.svg" here.
            switch (clsAppSettings.dbView_Application_DataModelDiagram_OutputType.ToLower())
            {
                case "svg":
                    this.rdoOutputSVG.Checked = true;
                    break;
                case "pdf":
                    this.rdoOutputPDF.Checked = true;
                    break;
                default:
                    this.rdoOutputPDF.Checked = true;
                    break;
            }
        }

        #endregion

        #region    form event handlers

        /// <summary>
        /// Writes every option back to clsAppSettings so the next dialog instance starts with them.
        /// IsImmediateExecute is set false before the writes and true again after them.
        /// </summary>
        private void frmGenerateDiagramDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save form settings

            // save output attributes

            clsAppSettings.IsImmediateExecute = false;

            // The path is saved even if the file was never generated.
            clsAppSettings.dbView_Application_DataModelDiagram_OutputFile = this.txtOutputFile.Text;

            // The saved folder only changes when the file exists or the box is empty. A path to a
            // file that doesn't exist leaves the previous folder in place.
            if (System.IO.File.Exists(this.txtOutputFile.Text))
            {
                clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder
                    = new FileInfo(this.txtOutputFile.Text).DirectoryName;
            }
            else if (this.txtOutputFile.Text.Length == 0)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder = string.Empty;
            }

            // Disabled check boxes still report their Checked value, so all three flags are saved
            // as shown.
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeKeyIndicators = this.chkIncludeColumns.Checked;
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes = this.chkIncludeDatatype.Checked;
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnNullability = this.chkIncludeNullability.Checked;

            // These branches mirror the constructor's defaults. Anything other than svg is saved
            // as pdf, anything other than dot or neato as circo, and anything other than LR, RL or
            // BT as TB.
            if (this.rdoOutputSVG.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_OutputType = "svg";
            }
            else
            {
                clsAppSettings.dbView_Application_DataModelDiagram_OutputType = "pdf";
            }

            if (this.rdoLayoutEngineDot.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutEngine = "dot";
            }
            else if (this.rdoLayoutEngineNeato.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutEngine = "neato";
            }
            else
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutEngine = "circo";
            }

            if (this.rdoLayoutDirectionLR.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutDirection = "LR";
            }
            else if (this.rdoLayoutDirectionRL.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutDirection = "RL";
            }
            else if (this.rdoLayoutDirectionBT.Checked)
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutDirection = "BT";
            }
            else
            {
                clsAppSettings.dbView_Application_DataModelDiagram_LayoutDirection = "TB";
            }

            // Turned back on only after every setting above has been written.
            clsAppSettings.IsImmediateExecute = true;
        }

        #endregion

        #region    public methods

        /// <summary>
        /// Stores the list references rather than copies, so changes made to the lists before step
        /// 1 show up in the generated DOT text.
        /// </summary>
        public void usrInitialize(string title, List<frmTable> tables, List<clsRelationship> relationships)
        {
            this.txtTitle.Text = title;

            _tables = tables;
            _relationships = relationships;
        }

        #endregion

        #region    button event handlers

        /// <summary>
        /// Lets the user pick the output path with a save dialog that matches the current output
        /// type. The designer turns off the dialog's overwrite prompt, so overwriting is confirmed
        /// later in btnGenerateDiagram_Click.
        /// </summary>
        private void btnOutputFile_Click(object sender, EventArgs e)
        {
            // The filter and default extension are reset on each click, so switching between pdf
            // and svg between clicks is reflected.
            if (this.rdoOutputSVG.Checked)
            {
                saveFileDialog.DefaultExt = "svg";

                saveFileDialog.Filter = "SVG (scaled vector graphic) Files (*.svg)|*.svg"
                    + "|All Files (*.*)|*.*";
            }
            else
            {
                saveFileDialog.DefaultExt = "pdf";

                saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf"
                    + "|All Files (*.*)|*.*";
            }

            // With no current file, the dialog opens in the last saved folder; otherwise it opens
            // in the current file's folder with its name filled in.
            if (string.IsNullOrEmpty(this.txtOutputFile.Text))
            {
                saveFileDialog.InitialDirectory = clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder;
                saveFileDialog.FileName = string.Empty;
            }
            else
            {
                FileInfo fi = new FileInfo(this.txtOutputFile.Text);
                saveFileDialog.InitialDirectory = fi.DirectoryName;
                saveFileDialog.FileName = fi.Name;
            }

            // Only an OK result changes anything. The new path and folder go to clsAppSettings at
            // once, not just when the form closes.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtOutputFile.Text = saveFileDialog.FileName;

                clsAppSettings.dbView_Application_DataModelDiagram_OutputFile = saveFileDialog.FileName;
                clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder = new FileInfo(saveFileDialog.FileName).DirectoryName;
            }
        }

        /// <summary>
        /// The designer hides the control box, so this button and the Close shortcut it carries are
        /// the normal way out. Setting DialogResult closes the form when it was opened with
        /// ShowDialog, and FormClosing then saves the options.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Step 2 renders whatever text is in txeFile, including any edits the user made after step
        /// 1, by running the chosen GraphViz program from the GraphViz folder beside the
        /// application executable. Progress, the command line and any error are written to
        /// rtbOutput.
        /// </summary>
        private void btnGenerateDiagram_Click(object sender, EventArgs e)
        {
            // txeFile is cleared by every option handler, so this check also blocks rendering DOT
            // text that no longer matches the checked options.
            if (this.txeFile.Text == string.Empty)
            {
                clsApp.AppMessageBoxInfo("Please generate DOT text.");
                this.btnGenerateFile.Focus();
                return;
            }

            if (this.txtOutputFile.Text == string.Empty)
            {
                clsApp.AppMessageBoxInfo("Please set output file.");
                this.txtOutputFile.Focus();
                return;
            }

            // Button2 makes "No" the default answer, so pressing Enter keeps the existing file.
            if (File.Exists(this.txtOutputFile.Text))
            {
                if (clsApp.AppMessageBoxYesNo(
                        string.Format("Overwrite existing file:\n'{0}' ?", this.txtOutputFile.Text)
                        , MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Clearing first leaves only this run's log in the box.
            this.rtbOutput.Text = string.Empty;

            // Any exception thrown below, for example when the layout program file cannot be
            // started, is caught and shown in rtbOutput instead of a message box.
            try
            {
                // write .dot to a new file in the temp folder

                string dotFile = Path.GetTempFileName();

                // Passing false overwrites the empty temp file that GetTempFileName just created.
                // The using block closes the file before the external program reads it.
                using (StreamWriter sw = new StreamWriter(dotFile, false))
                {
                    sw.Write(this.txeFile.Text);
                    sw.Flush();
                }

                this.rtbOutput.AppendText("DOT language file     : " + dotFile + "\n");

                // output file and type

                string outputType = string.Empty;

                if (this.rdoOutputSVG.Checked)
                {
                    outputType = "svg";
                }
                else
                {
                    outputType = "pdf";
                }

                // The extension check is case-insensitive. "C:\x\model.PDF" is kept as it is,
                // while "C:\x\model" becomes "C:\x\model.pdf" when pdf is checked.
                string outputFile = this.txtOutputFile.Text;

                if (!outputFile.ToLower().EndsWith("." + outputType))
                {
                    outputFile = outputFile + "." + outputType;
                }

                // A second overwrite prompt is needed only when an extension was added, because
                // the earlier check looked at the path without it.
                if (outputFile != this.txtOutputFile.Text && File.Exists(outputFile) && clsApp.AppMessageBoxYesNo(string.Format("Overwrite existing file:\n'{0}' ?", outputFile), MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                this.rtbOutput.AppendText("Output file           : " + outputFile + "\n");

                // Maps the checked engine to an executable name. That name is joined to the
                // GraphViz folder next to the running program, so the program is not looked up on
                // PATH.
                string layoutEngineProgram = string.Empty;

                if (this.rdoLayoutEngineCirco.Checked)
                {
                    layoutEngineProgram = "Circo.exe";
                }
                else if (this.rdoLayoutEngineDot.Checked)
                {
                    layoutEngineProgram = "Dot.exe";
                }
                else if (this.rdoLayoutEngineNeato.Checked)
                {
                    layoutEngineProgram = "Neato.exe";
                }
                else
                {
                    layoutEngineProgram = "Circo";
                }

                FileInfo graphVizProgram = new FileInfo(Path.Combine(
                        new FileInfo(Application.ExecutablePath).DirectoryName
                        , "GraphViz", layoutEngineProgram));

                this.rtbOutput.AppendText("VisGraph layout engine: " + graphVizProgram.FullName + "\n");

                // output file type

                string outputParameter = string.Format("-T{0}", outputType);

                // output file name

                string outputFileParameter = string.Format("-o \"{0}\"", outputFile);

                // dot file name

                string dotFileParameter = string.Format("\"{0}\"", dotFile);

                // The paths are wrapped in quotes so spaces survive, giving something like -Tsvg
                // -o "C:\x\model.svg" "C:\Temp\tmp1A.tmp".
                string arguments = string.Format("{0} {1} {2}"
                        , outputParameter, outputFileParameter, dotFileParameter);

                this.rtbOutput.AppendText("Arguments             : " + arguments + "\n");

                // create process

                using Process p = new Process();

                // UseShellExecute must be false for standard output and error to be redirected.
                // CreateNoWindow keeps a console window from appearing.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;

                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = graphVizProgram.FullName;
                p.StartInfo.Arguments = arguments;
                p.Start();

                System.Threading.Tasks.Task<string> errorRead = p.StandardError.ReadToEndAsync(); // read alongside standard output, so neither pipe fills

                // Reading standard output in full here while standard error is read in the
                // background lets the process finish. WaitForExit then only waits for the exit
                // code.
                string output = p.StandardOutput.ReadToEnd();
                string error = errorRead.Result;

                p.WaitForExit();

                // Exit code 0 means success, and the result is opened with the file's associated
                // program. Any other code shows the captured standard error, and the output file
                // is left as the program left it.
                if (p.ExitCode == 0)
                {
                    this.rtbOutput.AppendText("\n");
                    this.rtbOutput.AppendText("Successfully generated data model diagram!\n");

                    this.rtbOutput.AppendText("\n");

                    clsAppUtility.ShellExecute(outputFile);
                }
                else
                {
                    this.rtbOutput.AppendText("\n");
                    this.rtbOutput.AppendText("ERROR: " + error + "\n");
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the dialog stays open so the user can
                // change options and try again.
                this.rtbOutput.AppendText("\n");
                this.rtbOutput.AppendText("ERROR: " + ex.Message + "\n");
            }
        }

        #endregion

        #region    other control event handlers

        /// <summary>
        /// Datatypes and nullability only matter inside column tables, so they are enabled only
        /// while columns are included. Clearing txeFile forces step 1 to run again.
        /// </summary>
        private void chkIncludeColumns_CheckedChanged(object sender, EventArgs e)
        {
            this.chkIncludeDatatype.Enabled = this.chkIncludeColumns.Checked;
            this.chkIncludeNullability.Enabled = this.chkIncludeColumns.Checked;

            this.txeFile.Text = string.Empty;
        }

        /// <summary>
        /// CheckedChanged fires on both the newly checked and the unchecked button, so only the one
        /// becoming checked acts. An empty path is left alone.
        /// </summary>
        private void rdoOutputPDF_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rdoOutputPDF.Checked)
            {
                return;
            }

            if (this.txtOutputFile.Text.Length == 0)
            {
                return;
            }

            FileInfo fi = new FileInfo(this.txtOutputFile.Text);

            // Swaps only the last extension. "report.v1.svg" becomes "report.v1.pdf", and a name
            // with no extension such as "model" becomes "model.pdf".
            string newName = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length) + ".pdf";

            this.txtOutputFile.Text = Path.Combine(fi.DirectoryName, newName);
        }

        /// <summary>
        /// Same extension swap as rdoOutputPDF_CheckedChanged, with ".svg" as the new extension.
        /// </summary>
        private void rdoOutputSVG_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rdoOutputSVG.Checked)
            {
                return;
            }

            if (this.txtOutputFile.Text.Length == 0)
            {
                return;
            }

            FileInfo fi = new FileInfo(this.txtOutputFile.Text);

            string newName = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length) + ".svg";

            this.txtOutputFile.Text = Path.Combine(fi.DirectoryName, newName);
        }

        /// <summary>
        /// Only dot gets a rankdir line in the DOT text, so the direction group is enabled only for
        /// dot.
        /// </summary>
        private void rdoLayoutEngineDot_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdoLayoutEngineDot.Checked)
            {
                return;
            }

            this.grpLayoutDirection.Enabled = true;

            this.txeFile.Text = string.Empty;
        }

        /// <summary>
        /// Circo gets no rankdir line, so the direction group is greyed out. Clearing txeFile
        /// forces step 1 to run again.
        /// </summary>
        private void rdoLayoutEngineCirco_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdoLayoutEngineCirco.Checked)
            {
                return;
            }

            this.grpLayoutDirection.Enabled = false;

            this.txeFile.Text = string.Empty;
        }

        /// <summary>
        /// Same as circo: the direction group is disabled and the DOT text cleared.
        /// </summary>
        private void rdoLayoutEngineNeato_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdoLayoutEngineNeato.Checked)
            {
                return;
            }

            this.grpLayoutDirection.Enabled = false;

            this.txeFile.Text = string.Empty;
        }

        /// <summary>
        /// Step 1 builds a GraphViz digraph as text. It writes graph defaults, an optional title,
        /// one node per table in _tables and one edge per relationship in _relationships, then
        /// places the result in txeFile.
        /// </summary>
        private void btnGenerateFile_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine(@"//------------------------------------------------------------");
            sb.AppendLine(@"// VizGraph DOT Language File");
            sb.AppendLine(@"// ( see https://graphviz.org/ for more information. )");
            sb.AppendLine(@"//------------------------------------------------------------");
            sb.AppendLine();

            sb.AppendLine(@"digraph {");

            sb.AppendLine();

            // Neato alone gets overlap=scale added to the graph attributes.
            if (this.rdoLayoutEngineNeato.Checked)
            {
                sb.AppendLine(@"graph[pad = ""0.5"", nodesep = ""2"", ranksep = ""2"" overlap=scale]");
            }
            else
            {
                sb.AppendLine(@"graph[pad = ""0.5"", nodesep = ""2"", ranksep = ""2""]");
            }

            // Shape plain removes the node's own border, so the HTML-like table labels below draw
            // the visible box.
            sb.AppendLine(@"node[shape=plain]");

            // NEATO doesn't do rankdir
            if (this.rdoLayoutEngineDot.Checked)
            {
                if (this.rdoLayoutDirectionRL.Checked)
                {
                    sb.AppendLine(@"rankdir = RL");
                }
                else if (this.rdoLayoutDirectionLR.Checked)
                {
                    sb.AppendLine(@"rankdir = LR");
                }
                else if (this.rdoLayoutDirectionBT.Checked)
                {
                    sb.AppendLine(@"rankdir = BT");
                }
                else
                {
                    sb.AppendLine(@"    rankdir = TB");
                }
            }
 
            sb.AppendLine();

            // title

            if (this.txtTitle.Text.Trim().Length > 0)
            {
                // The ampersand is replaced first so the entities added for < and > are not
                // escaped again. For example, "A & <B>" becomes "A &amp; &lt;B&gt;" inside the
                // bold HTML-like label.
                sb.AppendLine(string.Format(@"label = <<b>{0}</b><br/>&nbsp;>", 

                        this.txtTitle.Text.Trim().Replace(@"&", @"&amp;").Replace(@"<", @"&lt;").Replace(@">", @"&gt;")));
                sb.AppendLine(@"labelloc = t;");
                sb.AppendLine(@"fontname =""Arial""");
                sb.AppendLine(@"fontsize = 30");
                sb.AppendLine();
            }

            // The flags are read once, so every table uses the same column layout.
            bool isIncludeColumns, isIncludeDataTypes, isIncludeNulls;

            isIncludeColumns = this.chkIncludeColumns.Checked;
            isIncludeDataTypes = this.chkIncludeDatatype.Checked;
            isIncludeNulls = this.chkIncludeNullability.Checked;

            // Node IDs are the full table names with dots turned into underscores, such as
            // "dbo.Customer" becoming "dbo_Customer". Edges below must use the same mapping to
            // connect to these nodes.
            foreach (frmTable f in _tables)
            {
                // Without columns, each table is a plain rounded grey box labelled with its full
                // name, and the datatype and nullability flags have no effect.
                if (!isIncludeColumns)
                {
                    sb.AppendLine(string.Format(
                            @"""{0}""[fontname=""Arial"" shape=box fillcolor=gainsboro style=""rounded,filled"" label=""{1}""]"
                            , f.usrTableFullName.Replace('.', '_')
                            , f.usrTableFullName));
                }
                else
                {
                    sb.AppendLine(string.Format(@"""{0}""[fontname=""Arial"" label =<", f.usrTableFullName.Replace('.', '_')));

                    sb.AppendLine(@"<table border=""0"" cellborder=""1"" cellspacing=""0"">");

                    // The header cell spans one cell per shown column part: 1 for the name, plus 1
                    // for datatypes and 1 for nullability. Both parts give colspan 3, one gives 2
                    // and neither gives 1.
                    if (isIncludeDataTypes && isIncludeNulls)
                    {
                        sb.AppendLine(string.Format(
                                @"<tr>"
                                + @" <td align=""left"" bgcolor=""lemonchiffon"" colspan=""3""><b>{0}</b></td>"
                                + @"</tr>"
                                , f.usrTableFullName));
                    }
                    else if (isIncludeDataTypes && !isIncludeNulls)
                    {
                        sb.AppendLine(string.Format(
                                @"<tr>"
                                + @" <td align=""left"" bgcolor=""lemonchiffon"" colspan=""2""><b>{0}</b></td>"
                                + @"</tr>"
                                , f.usrTableFullName));
                    }
                    else if (!isIncludeDataTypes && isIncludeNulls)
                    {
                        sb.AppendLine(string.Format(
                                @"<tr>"
                                + @" <td align=""left"" bgcolor=""lemonchiffon"" colspan=""2""><b>{0}</b></td>"
                                + @"</tr>"
                                , f.usrTableFullName));
                    }
                    else
                    {
                        sb.AppendLine(string.Format(
                                @"<tr>"
                                + @" <td align=""left"" bgcolor=""lemonchiffon"" colspan=""1""><b>{0}</b></td>"
                                + @"</tr>"
                                , f.usrTableFullName));
                    }

                    // Counts the columns that are not selected, so they can be summed up in one
                    // row instead of being drawn.
                    int unselectedField = 0;

                    // Every row uses the field's ForeColor converted to hex, so the diagram keeps
                    // the colours shown in the model builder.
                    foreach (clsTableField tf in f.usrTableColumns)
                    {
                        if (!tf.IsSelected)
                        {
                            unselectedField++;
                            continue;
                        }

                        // Primary key cells are bold and underlined; other fields use the same
                        // cell layout without the styling.
                        if (tf.IsPrimaryKey)
                        {
                            if (isIncludeDataTypes && isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{1}</u></b></font></td>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{2}</u></b></font></td>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{3}</u></b></font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.DataType, tf.Nulls));                               
                            }
                            else if (isIncludeDataTypes && !isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{1}</u></b></font></td>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{2}</u></b></font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.DataType));                               
                            }
                            else if (!isIncludeDataTypes && isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{1}</u></b></font></td>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{2}</u></b></font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.Nulls));                               
                            }
                            else
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}""><b><u>{1}</u></b></font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name));                               
                            }
                        }
                        else
                        {
                            if (isIncludeDataTypes && isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}"">{1}</font></td>"
                                        + @" <td align=""left""><font color=""{0}"">{2}</font></td>"
                                        + @" <td align=""left""><font color=""{0}"">{3}</font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.DataType, tf.Nulls));
                            }
                            else if (isIncludeDataTypes && !isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}"">{1}</font></td>"
                                        + @" <td align=""left""><font color=""{0}"">{2}</font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.DataType));
                            }
                            else if (!isIncludeDataTypes && isIncludeNulls)
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}"">{1}</font></td>"
                                        + @" <td align=""left""><font color=""{0}"">{2}</font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name, tf.Nulls));
                            }
                            else
                            {
                                sb.AppendLine(string.Format(
                                        @"<tr>"
                                        + @" <td align=""left""><font color=""{0}"">{1}</font></td>"
                                        + @" </tr>"

                                        , clsAppUtility.ColorToHex(tf.ForeColor)
                                        , tf.Name));
                            }
                        }
                    }

                    // The summary row keeps the same number of cells as the field rows, filling
                    // the extra cells with "...". For example, 4 unselected fields with both parts
                    // shown gives "4 unselected field(s)", "...", "...".
                    if (unselectedField > 0)
                    {
                        if (isIncludeDataTypes && isIncludeNulls)
                        {
                            sb.AppendLine(string.Format(
                                    @"<tr>"
                                    + @" <td align=""left""><font color=""dimgray"">{0} unselected field(s)</font></td>"
                                    + @" <td><font color=""dimgray"">...</font></td>"
                                    + @" <td><font color=""dimgray"">...</font></td>"
                                    + @" </tr>"

                                    , unselectedField));
                        }
                        else if (isIncludeDataTypes && !isIncludeNulls)
                        {
                            sb.AppendLine(string.Format(
                                    @"<tr>"
                                    + @" <td align=""left""><font color=""dimgray"">{0} unselected field(s)</font></td>"
                                    + @" <td><font color=""dimgray"">...</font></td>"
                                    + @" </tr>"

                                    , unselectedField));
                        }
                        else if (!isIncludeDataTypes && isIncludeNulls)
                        {
                            sb.AppendLine(string.Format(
                                    @"<tr>"
                                    + @" <td align=""left""><font color=""dimgray"">{0} unselected field(s)</font></td>"
                                    + @" <td><font color=""dimgray"">...</font></td>"
                                    + @" </tr>"

                                    , unselectedField));
                        }
                        else
                        {
                            sb.AppendLine(string.Format(
                                    @"<tr>"
                                    + @" <td align=""left""><font color=""dimgray"">{0} unselected field(s)</font></td>"
                                    + @" </tr>"

                                    , unselectedField));
                        }
                    }

                    // Closes the HTML-like table and then the <...> label and the node statement
                    // opened above.
                    sb.AppendLine(@"</table>");
                    sb.AppendLine(@">];");
                }

                sb.AppendLine();
            }

            sb.AppendLine();

            // Each relationship's column names are joined with a leading "+" that Substring(1)
            // removes. Columns OrderId and LineNo give "+OrderId+LineNo", which becomes
            // "OrderId+LineNo". A relationship therefore needs at least one column, since
            // Substring(1) on an empty string throws.
            string columns1, columns2;

            foreach (clsRelationship r in _relationships)
            {
                columns1 = string.Empty;
                columns2 = string.Empty;

                // The label lists the columns in the order the Values collection returns them.
                foreach (clsRelationshipColumn rc in r.Columns.Values)
                {
                    columns1 += "+" + rc.Table1ColumnName;
                    columns2 += "+" + rc.Table2ColumnName;
                }

                // When both sides use the same column names, a single label line is written.
                // Otherwise table 1's columns and table 2's columns are split by the DOT line
                // break \n.
                if (columns1 == columns2)
                {
                    // Edges run from table 1 to table 2, but dir="back" draws the arrowhead at the
                    // table 1 end.
                    sb.AppendLine(string.Format(
                            @"""{0}"" -> ""{1}"" [dir=""back"" label=""{2}"" fontname=""Arial""];"
                            , r.frmTable1.usrTableFullName.Replace('.', '_')
                            , r.frmTable2.usrTableFullName.Replace('.', '_')
                            , columns1.Substring(1)));
                }
                else
                {
                    sb.AppendLine(string.Format(
                            @"""{0}"" -> ""{1}"" [dir=""back"" label=""{2}\n{3}"" fontname=""Arial""];"
                            , r.frmTable1.usrTableFullName.Replace('.', '_')
                            , r.frmTable2.usrTableFullName.Replace('.', '_')
                            , columns1.Substring(1)
                            , columns2.Substring(1)));
                }
            }

            sb.AppendLine();
            sb.AppendLine(@"}");

            // The editor holds the only copy of the DOT text, which is what step 2 writes to disk.
            this.txeFile.Text = sb.ToString();
        }

        #endregion

        /// <summary>
        /// The datatype and nullability handlers only clear txeFile, so the DOT text has to be
        /// built again.
        /// </summary>
        private void chkIncludeDatatype_CheckedChanged(object sender, EventArgs e)
        {
            this.txeFile.Text = string.Empty;
        }

        private void chkIncludeNullability_CheckedChanged(object sender, EventArgs e)
        {
            this.txeFile.Text = string.Empty;
        }

        /// <summary>
        /// Shared by all four direction buttons, so a single switch clears txeFile twice, once for
        /// the unchecked button and once for the checked one.
        /// </summary>
        private void rdoLayoutDirection_CheckedChanged(object sender, EventArgs e)
        {
            this.txeFile.Text = string.Empty;
        }
    }
}
