namespace dbView.Components.Documents
{
    /// <summary>
    /// Defines a document and all standard document functionality.
    /// </summary>
    public interface IDocument
    {
        // File Actions and Status.
        bool usrSave();
        bool usrSave(string filePath); 
        bool usrSaveAs();

        /// <summary>
        /// This flag is settable, so code outside the document can mark it modified or clear it.
        /// </summary>
        bool usrIsModified { get; set; }
        string usrFilePath { get; set; }
        string usrName { get; }
        string usrSqlText { get; }
        bool usrIsFormClosingAlreadyHandled { get; set; }
        /// <summary>
        /// A form that implements this interface satisfies this member, and Close below, with its
        /// inherited Text property and Close method.
        /// </summary>
        string Text { get; set; }

        #region Form/UI Events

        /// <summary>
        /// Closes the window.
        /// </summary>
        void Close();

        /// <summary>
        /// Checks if the underlying file matches the (in-memory) date stamp
        /// of the document's last save.  If they don't we should assume there
        /// has been an update to the file either on disk or from another machine etc.
        /// </summary>
        void usrCheckFileCurrency();

        /// <summary>
        /// Unwire all (relevant) editor events so we can drop references to this dockable window.
        /// </summary>
        void usrUnwireEditorEvents();

        #endregion
    }
}
