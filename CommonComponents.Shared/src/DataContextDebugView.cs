using System.Collections.Generic;
using System.Diagnostics;

namespace CommonComponents.Shared
{
    /// <summary>
    /// What the debugger shows for a <see cref="DataContext"/>: its own items.
    /// </summary>
    internal sealed class DataContextDebugView
    {
        private readonly IDataContext context;

        public DataContextDebugView(IDataContext context)
        {
            this.context = context;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public IDataContextItem[] Items
        {
            get { return new List<IDataContextItem>(context).ToArray(); }
        }
    }
}
