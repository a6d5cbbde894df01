/*
 * Entry point that registers the custom SQLite functions, reads a debug switch from the command
 * line, installs a UI-thread exception handler and runs the main form. The main form is stored in
 * clsApp.AppForm before the message loop starts, which lets the exception handler parent its error
 * box to it.
 */
using System;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using DaldaTra;
using DaldaTra.Database;

namespace dbView
{
    static class Program {

        [STAThread]
        static void Main(string[] args) {

            // First register the functions
            SQLiteFunction.RegisterFunction(typeof(MySQLiteReplicate));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpLike));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpInStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpSubStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteLPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternA9));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternX));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDate));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDateFmt));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteMD5));
            SQLiteFunction.RegisterFunction(typeof(CobolSNumToInt));

            // now check for what happens on command line
            for (int i = 0; i < args.Length; i++) {
                // Matched case-insensitively, so /DEBUG also works; any other argument is ignored.
                if (args[i].ToLower() == "/debug") clsApp.IsDebug = true;
            }

            // now run the application
            Application.ThreadException += new ThreadExceptionEventHandler(HandleAppThreadException);
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes before frmMain is constructed.
            Application.SetCompatibleTextRenderingDefault(false);
            clsApp.AppForm = new frmMain();
            Application.Run(clsApp.AppForm);
        }

        private static void HandleAppThreadException(object sender, ThreadExceptionEventArgs eargs) {
            // Falls back to an ownerless message box if an exception arrives before AppForm is
            // set.
            if (clsApp.AppForm != null) {
                MessageBox.Show(clsApp.AppForm, eargs.Exception.ToString(), "dbView Error");
            } else {
                MessageBox.Show(eargs.Exception.ToString(), "dbView Error");
            }
        }

    }
}
