/*
 * Settings for writing rows to a text file. By default, fields are separated by tabs, lines end in
 * the environment's newline, field names form the first row, every qualifier is empty, and
 * booleans are written as True and False.
 */
namespace DaldaTra.Controls.sbDataGridView
{
    /// <summary>How sbDataGridView.DataTableToFile writes a grid's rows to a text file.</summary>
    public class clsExportToFileDefinition
    {
        public string FileName { get; set; } = string.Empty;
        public string LineDelimiter { get; set; } = System.Environment.NewLine;
        public string FieldDelimiter { get; set; } = "\t";
        public bool IncludeFieldNamesOnFirstRow { get; set; } = true;
        public string TextQualifier { get; set; } = string.Empty;
        public string BooleanQualifier { get; set; } = string.Empty;
        public string DateTimeQualifier { get; set; } = string.Empty;
        public string BooleanTrueValueString { get; set; } = "True";
        public string BooleanFalseValueString { get; set; } = "False";
    }
}
