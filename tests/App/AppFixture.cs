/*
 * Makes the program's main window once and shares it among the tests in the process. Before the
 * window exists, the same custom SQLite functions are registered, so any query the window runs can
 * call them. WaitFor pumps the Windows Forms message loop in 20 ms steps until a condition holds.
 * If the time runs out first, it fails with a list of the open top-level windows.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Windows.Forms;
using DaldaTra;
using Xunit;

namespace dbView.Tests
{
    /// <summary>The program as Program.Main sets it up: the SQLite functions registered and the main window made.</summary>
    public static class App
    {
        /// <summary>
        /// Shared by every test; a new window is made only when none exists yet or the last one was
        /// disposed.
        /// </summary>
        private static frmMain _main;

        public static frmMain Main
        {
            get
            {
                if (_main == null || _main.IsDisposed)
                {
                    // Registration comes before the window is constructed, so anything the window
                    // runs while it starts can already call these functions.
                    foreach (Type function in new[] { typeof(MySQLiteReplicate), typeof(MySQLiteRegExpLike), typeof(MySQLiteRegExpInStr), typeof(MySQLiteRegExpSubStr), typeof(MySQLiteRPad), typeof(MySQLiteLPad), typeof(MySQLitePatternA9), typeof(MySQLitePatternX), typeof(MySQLiteCDate), typeof(MySQLiteCDateFmt), typeof(MySQLiteMD5), typeof(CobolSNumToInt) })
                    {
                        SQLiteFunction.RegisterFunction(function);
                    }
                    _main = new frmMain();
                    // clsApp.AppForm is set before Show, so code reached during the first display
                    // finds the main window.
                    clsApp.AppForm = _main;
                    _main.Show();
                    // Processes the messages queued by Show before any test starts using the
                    // window.
                    Application.DoEvents();
                }
                return _main;
            }
        }

        /// <summary>Lets the UI and the result monitor run until done is true (or the time is up).</summary>
        public static void WaitFor(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the first pause, so a condition that already holds
            // returns at once; with the default 20 seconds the loop runs at most about 1000 rounds
            // of 20 ms.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // A last pump and check: the assert fails only if done is still false after the
            // deadline, and its message names each top-level form with its type, caption and
            // private string fields to show what was left open.
            Application.DoEvents();
            Assert.True(done(), "timed out; open windows: " + string.Join(" | ", Application.OpenForms.Cast<Form>().Where(f => f.TopLevel).Select(f => f.GetType().Name + " '" + f.Text + "' " + string.Join(";", f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))))));
        }
    }
}
