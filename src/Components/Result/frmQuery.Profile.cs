using System;

namespace dbView.Components.Result
{
    public partial class frmQuery
    {
        /// <summary>The quick profile of a complete result, in a result tab of its own.</summary>
        public void usrShowProfile()
        {
            // Does nothing until the query has completed and its result grid exists; a failed or
            // running query gets no profile.
            if (this.usrState == QueryStateEnum.Complete && _dgvData != null)
            {
                // Reuses the context menu handler, so the profile comes out the same as when it is
                // picked from the menu.
                this.tsmiResultProfile_Click(this, EventArgs.Empty);
            }
        }
    }
}
