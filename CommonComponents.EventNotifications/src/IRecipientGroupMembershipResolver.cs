/*
 * Defines a contract that expands a group name into a read-only member list and reports its
 * supported addressing mode.
 */
using System.Collections.ObjectModel;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Recipient group membership resolver.
    /// </summary>
    public interface IRecipientGroupMembershipResolver
    {
        ReadOnlyCollection<string> ResolveGroup(string groupName);
        RecipientAddressingMode SupportedRecipientAddressingMode { get; }
        string Name { get; }
    }
}
