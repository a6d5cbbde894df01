using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dbView.Components.Result;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Tests
{
    /// <summary>Drives the program's own handlers, as a click on the menu item or button would.</summary>
    public static class Ui
    {
        /// <summary>
        /// Includes non-public members, because the handlers and controls are private fields of the
        /// forms.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object owner, string method, params object[] args)
        {
            // Takes the first method with that name and parameter count, so two overloads with the
            // same count are not told apart. An unknown name throws from First.
            MethodInfo m = owner.GetType().GetMethods(ANY).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(owner, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception with its stack trace, so tests see its real
                // type rather than TargetInvocationException. The throw after it only satisfies
                // the compiler.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Runs a menu or button handler.</summary>
        public static void Click(object owner, string handler)
        {
            // The sender is null and the args are empty, so a handler that reads its sender would
            // fail here.
            Call(owner, handler, null, EventArgs.Empty);
            // Lets work posted by the handler run before the test checks it.
            Application.DoEvents();
        }

        public static T Get<T>(object owner, string field)
        {
            // Walks up the base types, because GetField does not return private fields declared on
            // a base class.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, ANY);
                if (f != null) { return (T)f.GetValue(owner); }
            }
            throw new MissingFieldException(field);
        }

        /// <summary>Answers the next modal dialog or message box that opens with the action given.</summary>
        public static void OnNextDialog(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread and keeps ticking inside the dialog's
            // own modal loop, so the answer runs while ShowDialog waits. If no new modal form ever
            // opens, the timer never stops.
            Timer timer = new Timer { Interval = 50 };
            // Forms open now are left out, so only a modal form opened later counts.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !before.Contains(f));
                if (dialog == null) { return; }
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the answer given, and hands on its text (a field of Mono's message box).</summary>
        public static void OnNextMessageBox(DialogResult answer, Action<string> text)
        {
            // Setting DialogResult on a modal form closes it.
            OnNextDialog(box => { text(Get<string>(box, "msgbox_text")); box.DialogResult = answer; });
        }

        /// <summary>Drops on a builder's table panel, at a point of the panel, what a drag from the explorer's tree or a field carries.</summary>
        public static void DropOnTables(Form builder, object dragged, System.Drawing.Point at)
        {
            // DragEventArgs carries screen coordinates, so the panel point is converted first.
            System.Drawing.Point screen = Get<Panel>(builder, "pnlTables").PointToScreen(at);
            // Data that is not already a DataObject is wrapped in one.
            Call(builder, "pnlTables_DragDrop", null, new DragEventArgs(dragged as DataObject ?? new DataObject(dragged), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            Application.DoEvents();
        }

        /// <summary>A table of the active database as the explorer's tree packs it for a drag.</summary>
        public static DataObject TreeTable(string name)
        {
            DataObject data = new DataObject();
            data.SetData(clsApp.ActiveDatabase.GetTable(string.Empty, name));
            return data;
        }

        /// <summary>The results pane's tabs.</summary>
        public static IDockContent[] Results
        {
            get { return Get<DockPanel>(App.Main.usrResults, "dockPanel").DocumentsToArray(); }
        }

        /// <summary>The newest result tab, once it has run.</summary>
        public static frmQuery LastQuery(int countBefore)
        {
            // Callers must read Results.Length before the click; this waits up to 10 s for a tab
            // beyond that count.
            try { App.WaitFor(() => Results.Length > countBefore, 10); }
            catch { throw new Exception("no new result tab; tabs: " + string.Join(" | ", Results.Select(r => ((DockContent)r).Text + ":" + (r is frmQuery ? ((frmQuery)r).usrState.ToString() : "")))); }
            frmQuery qry = (frmQuery)Results.Last();
            try
            {
                // Error and Canceled also end the wait, so a caller that needs a result must check
                // usrState.
                App.WaitFor(() => qry.usrState == QueryStateEnum.Complete || qry.usrState == QueryStateEnum.Error || qry.usrState == QueryStateEnum.Canceled);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + "; tabs: " + string.Join(" | ", Results.Select(r => ((DockContent)r).Text + ":" + (r is frmQuery ? ((frmQuery)r).usrState.ToString() : ""))));
            }
            App.WaitFor(() => Get<Delegate>(qry, "QueryPostExecute") == null); // the results pane has shown it
            return qry;
        }

        public static System.Data.DataTable Data(frmQuery qry)
        {
            return Get<System.Data.DataTable>(qry, "_dtData");
        }

        /// <summary>Runs the test with the external compare utility set to a script that writes both files it gets into one.</summary>
        public static void WithCompareUtility(Action<string> test)
        {
            // The script path is the output path plus ".sh", so each run gets its own pair. It
            // needs sh and chmod.
            string compared = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            string utility = compared + ".sh";
            System.IO.File.WriteAllText(utility, "#!/bin/sh\ncat \"$1\" \"$2\" > " + compared + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + utility).WaitForExit();
            string previous = DaldaTra.Common.clsAppSettings.Application_ExternalCompareUtility;
            DaldaTra.Common.clsAppSettings.Application_ExternalCompareUtility = utility;
            try
            {
                test(compared);
            }
            finally
            {
                // The setting is put back even when the test fails.
                DaldaTra.Common.clsAppSettings.Application_ExternalCompareUtility = previous;
            }
        }
    }
}
