/*
 * Collects the RecipientInProcess entries of one RecipientGroup in a private list. Items keep the
 * order they were added in, and duplicates are allowed.
 */
using System.Collections.Generic;

namespace GARVANEX.EventNotifications.RecipientGroups
{
    internal class Recipients
    {
        internal Recipients(RecipientGroup group)
        {
            Group = group;
        }

        internal RecipientGroup Group { get; private set; }

        internal void Add(RecipientInProcess recipient)
        {
            _recipients.Add(recipient);
        }

        internal void SetState(int id, RecipientStates state)
        {
            
        }

        private List<RecipientInProcess> _recipients = new List<RecipientInProcess>();
    }

    enum RecipientStates
    {
        NotModified,
        Added,
        Deleted
    }
}
