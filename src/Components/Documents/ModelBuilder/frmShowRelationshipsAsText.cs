/*
 * Builds a text report of the given relationships and shows it in the dialog's syntax editor.
 * usrInitialize walks the relationship dictionary three times, writing a plain-language list of
 * joined columns, then SQL primary and foreign key statements, then a pipe-delimited row per
 * column pair, with dashed banners between the sections. The constructor must run first so
 * txeRelationships exists, and the OK button only sets the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace dbView.Components.Documents.ModelBuilder
{

  public partial class frmShowRelationshipsAsText : Form
  {

    public frmShowRelationshipsAsText()
    {
      // Creates txeRelationships and btnOK, which usrInitialize and btnOK_Click rely on.
      InitializeComponent();
    }


    public void usrInitialize( Dictionary<string, clsRelationship> relationships )
    {
      StringBuilder zStringBuffer;
      Dictionary<string, int> zKeys;
      List<string> zPrimaryKeys;
      string zTable1Columns;
      string zTable2Columns;


      zStringBuffer = new StringBuilder();


      zStringBuffer.AppendLine( new String( '-', 80 ) );

      zStringBuffer.AppendLine( "--" );
      
      zStringBuffer.AppendLine( new String( '-', 80 ) );
      zStringBuffer.AppendLine();


      foreach ( clsRelationship zRelationship in relationships.Values )
      {
        // Index {0} is the newline, placed last in the text so the names fill {1} and {2} in
        // argument order.
        zStringBuffer.AppendFormat( "{1} relates to {2}{0}", Environment.NewLine, zRelationship.frmTable1.usrTableFullName, zRelationship.frmTable2.usrTableFullName );
        foreach ( clsRelationshipColumn zRelationshipColumn in zRelationship.Columns.Values )
        {
          zStringBuffer.AppendFormat( "on {1} == {2}{0}", Environment.NewLine, zRelationshipColumn.Table1ColumnName, zRelationshipColumn.Table2ColumnName );
        }
        zStringBuffer.AppendLine();
      }

      zStringBuffer.AppendLine( new String( '-', 80 ) );

      zStringBuffer.AppendLine( "--" );

      zStringBuffer.AppendLine( new String( '-', 80 ) );
      zStringBuffer.AppendLine();


      zKeys = new Dictionary<string, int>();
      zPrimaryKeys = new List<string>();

      foreach ( clsRelationship zRelationship in relationships.Values )
      {
        // Each column name gets a leading comma, so "a" then "b" gives ",a,b", and Substring(1)
        // below trims it to "a,b".
        zTable1Columns = string.Empty;
        zTable2Columns = string.Empty;
        foreach ( clsRelationshipColumn zRelationshipColumn in zRelationship.Columns.Values )
        {
          zTable1Columns = zTable1Columns + "," + zRelationshipColumn.Table1ColumnName;
          zTable2Columns = zTable2Columns + "," + zRelationshipColumn.Table2ColumnName;
        }
        // A relationship with no columns leaves the string empty, and Substring(1) then throws
        // ArgumentOutOfRangeException.
        zTable1Columns = zTable1Columns.Substring( 1 );
        zTable2Columns = zTable2Columns.Substring( 1 );

        // Only the first relationship that points at a given second table emits its primary key,
        // using that relationship's columns; later ones to the same table are skipped.
        if ( !zPrimaryKeys.Contains( zRelationship.frmTable2.usrTableFullName ) )
        {
          zPrimaryKeys.Add( zRelationship.frmTable2.usrTableFullName );
          // Dots in the full name become underscores in the constraint name, so dbo.Customer gives
          // PK_dbo_Customer.
          zStringBuffer.AppendFormat( "alter table {1} add constraint PK_{2} primary key({3});{0}", Environment.NewLine, zRelationship.frmTable2.usrTableFullName, zRelationship.frmTable2.usrTableFullName.Replace( ".", "_" ), zTable2Columns );
        }

        // zKeys counts foreign keys per first table, starting at zero.
        if ( !zKeys.ContainsKey( zRelationship.frmTable1.usrTableFullName ) )
        {
          zKeys.Add( zRelationship.frmTable1.usrTableFullName, 0 );
        }
        // The count is incremented before formatting, so the first key on dbo.Orders is
        // FK_dbo_Orders_001 and the second FK_dbo_Orders_002.
        zStringBuffer.AppendFormat( "alter table {1} add constraint FK_{2}_{3} foreign key({4}) references {5}({6});{0}", Environment.NewLine, zRelationship.frmTable1.usrTableFullName, zRelationship.frmTable1.usrTableFullName.Replace( ".", "_" ), (zKeys[zRelationship.frmTable1.usrTableFullName] += 1).ToString( "000" ), zTable1Columns, zRelationship.frmTable2.usrTableFullName, zTable2Columns );
        zStringBuffer.AppendLine();

      }

      zStringBuffer.AppendLine( new String( '-', 80 ) );

      zStringBuffer.AppendLine( "--" );

      zStringBuffer.AppendLine( new String( '-', 80 ) );
      zStringBuffer.AppendLine();



      // Header row naming the six pipe-separated fields written below.
      zStringBuffer.AppendLine( "table_1_schema|table_1_table|table_1_column|table_2_schema|table_2_table|table_2_column" );

      foreach ( clsRelationship zRelationship in relationships.Values )
      {
        foreach ( clsRelationshipColumn zRelationshipColumn in zRelationship.Columns.Values )
        {
          zStringBuffer.AppendFormat( "{1}|{2}|{3}|{4}|{5}|{6}{0}", Environment.NewLine
            , zRelationship.frmTable1.usrSchemaName
            , zRelationship.frmTable1.usrTableName
            , zRelationshipColumn.Table1ColumnName
            , zRelationship.frmTable2.usrSchemaName
            , zRelationship.frmTable2.usrTableName
            , zRelationshipColumn.Table2ColumnName );
        }

        zStringBuffer.AppendLine();

      }



      zStringBuffer.AppendLine( new String( '-', 80 ) );

      zStringBuffer.AppendLine( "--" );

      zStringBuffer.AppendLine( new String( '-', 80 ) );

      txeRelationships.Text = zStringBuffer.ToString();

    }


    private void btnOK_Click( object sender, EventArgs e )
    {
      // Setting DialogResult closes a form shown with ShowDialog and returns OK to the caller.
      DialogResult = DialogResult.OK;
    }

  }

}
