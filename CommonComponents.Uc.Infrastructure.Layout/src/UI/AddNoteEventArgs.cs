/*
 * Event data carrying one note string, set at construction and exposed read-only through Note.
 */
using System;

namespace CommonComponents.Uc.Infrastructure.Layout.UI
{
    public class AddNoteEventArgs : System.EventArgs
    {
        private string _note;
        public AddNoteEventArgs(string note)
        {
            _note = note;
        }

        public string Note
        {
            get { return _note; }
        }
    }
}
