/*
 * Carries one list row of a table form: the form, the row's index and its field name. frmTable
 * builds these for double-click adds and as List<clsLink> drag data when creating relationships.
 */
using System.Windows.Forms;
using dbView.Components.Documents.QueryBuilder;
namespace dbView.Components.Documents.ModelBuilder
{
    public class clsLink
    {
        private frmTable _frmTable;
        private int _fieldIndex = -1;
        private string _fieldName = string.Empty;
        public clsLink(frmTable frmTable, int fieldIndex, string fieldName)
        {
            _frmTable = frmTable;
            _fieldIndex = fieldIndex;
            _fieldName = fieldName;
        }
        public frmTable frmTable
        {
            get { return _frmTable; }
        }
        public int FieldIndex
        {
            get { return _fieldIndex; }
        }
        public string FieldName
        {
            get { return _fieldName; }
        }
    }
}
