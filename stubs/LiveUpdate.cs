// Stand-in for the maker's update service client (LiveUpdate): there is no update service here, so
// every check reports that no update is available.
using System;

namespace LiveUpdate
{
    public class RyUpdate
    {
        public RyUpdate(string updateUrl)
        {
        }

        public object ParentForm { get; set; }

        public event EventHandler OnNoUpdate;

        public event EventHandler OnUpdateCancel;

        public void CheckUpdate()
        {
            OnNoUpdate?.Invoke(this, EventArgs.Empty);
        }
    }
}
