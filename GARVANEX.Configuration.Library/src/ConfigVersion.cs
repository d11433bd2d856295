using System;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace GARVANEX.Configuration.Library
{
    /// <summary>
    /// Required top level configuration structure containing the ID, date, and
    /// description of the version plus zero or more profile definitions.
    /// </summary>
    [XmlRoot(Namespace = "GARVANEX.Configuration")]
    public class ConfigVersion
    {
        /// <summary>
        /// Version ID.
        /// </summary>
        [XmlAttribute]
        public Guid         Id { get; set; }

        /// <summary>
        /// Version date.
        /// </summary>
        [XmlAttribute]
        public DateTime     VersionDate { get; set; }

        /// <summary>
        /// Description of the version.
        /// </summary>
        [XmlAttribute]
        public string       Description { get; set; }

        /// <summary>
        /// List of 0 or more profile structures.
        /// </summary>
        [XmlElement(ElementName = "Profile")]
        public List<Profile>   Profiles { get; set; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the Guid
        /// should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Id, false otherwise</returns>
        public Boolean  ShouldSerializeId() { return Id != Guid.Empty; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// VersionDate property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize VersionDate, false otherwise</returns>
        public Boolean  ShouldSerializeVersionDate() { return VersionDate != DateTime.MinValue; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Description property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Description, false otherwise</returns>
        public Boolean  ShouldSerializeDescription() { return Description != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Profiles property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Profiles, false otherwise</returns>
        public Boolean  ShouldSerializeProfiles() { return Profiles != null; }
    }
}
