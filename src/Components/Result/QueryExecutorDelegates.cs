namespace dbView.Components.Result
{
    /// <summary>
    /// A method that is called after a query completes 
    /// successfully (at least from the perspective of
    /// the QueryExecutor which runs the query in a thread).
    /// 
    /// There could have been errors during EXECUTION of the query.
    /// You should check the query's result set for errors after
    /// you have determined the underlying data component (System.Data.Common
    /// implementation) has completed execution on a result set that
    /// it has allocated.
    /// </summary>
    /// <param name="qry">The query window whose execution has completed.</param>
    public delegate void QueryPostExecuteDelegate(frmQuery qry);

    /// <summary>
    /// A method that handles updating the status box in the full
    /// query editor window.
    /// </summary>
    /// <param name="qry">The query window to handle notifications for.</param>
    /// <param name="msg1">The first status message.</param>
    /// <param name="msg2">The second status message.</param>
    public delegate void QueryUpdateStatusDelegate(frmQuery qry, string msg1, string msg2);

    /// <summary>
    /// Ask the user if it's ok to commit the current, in-flight transaction.
    /// 
    /// Callers should ensure a transaction is actually open prior to invoking
    /// this call.
    /// </summary>
    /// <param name="qry">The query window to use for the dialog's owner window.</param>
    /// <param name="message">The message to display sent to us through the data provider.</param>
    public delegate bool QueryConfirmTransactionDelegate(frmQuery qry, string message);

    /// <summary>
    /// The method to call when a query cannot complete because 
    /// the wrong kind of DDL or DML has been issued (i.e. DROP when 
    /// READ ONLY has been specified for this query).
    /// </summary>
    /// <param name="qry">The query window to display for our dialog owner window.</param>
    public delegate bool QueryConfirmActionQueryDelegate(frmQuery qry);
}
