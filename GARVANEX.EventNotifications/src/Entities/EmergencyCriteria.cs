/*
 * String constants naming the Any and Nobody emergency rule criteria.
 */
namespace GARVANEX.EventNotifications.Entities
{
    public class EmergencyCriteria
    {
        public const string Any = "Any";
        public const string Nobody = "Nobody";
    }
}
