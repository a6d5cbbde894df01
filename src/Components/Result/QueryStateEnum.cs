namespace dbView.Components.Result
{
    /// <summary>
    /// Specifies the possible states of the query's 
    /// life cycle from initialization through execution.
    /// 
    /// These are used to let the query system, the UI,
    /// and the common execution component determine 
    /// what to allow at a specific point in the query's lifetime.
    /// </summary>
    public enum QueryStateEnum 
    { 
        /// <summary>
        /// We've creating the query but haven't run it yet.
        /// Previous executions have succeeded, if they were run.
        /// </summary>
        New, 

        /// <summary>
        /// We've stopped processing the query temporarily until the caller
        /// restarts it.
        /// </summary>
        Paused, 

        /// <summary>
        /// We're executing the query.
        /// </summary>
        Running, 

        /// <summary>
        /// We've completed the execution of the query successfully.
        /// </summary>
        Complete, 

        /// <summary>
        /// We've stopped executing the query early.  The user probably initiated the action.
        /// </summary>
        Canceled, 

        /// <summary>
        /// We've failed to execute the query.
        /// </summary>
        Error 
    }
}
