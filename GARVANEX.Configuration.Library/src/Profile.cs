using System;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace GARVANEX.Configuration.Library
{
    /// <summary>
    /// Defines a configuration profile structure. Specifies the name,
    /// description, enabled flag, and configuration body. Each profile
    /// contain zero or more variables for dynamic substitution into the 
    /// profile body.
    /// </summary>
    [XmlRoot(Namespace = "GARVANEX.Configuration")]
    public class Profile
    {
        /// <summary>
        /// Profile ID.
        /// </summary>
        [XmlAttribute]
        public Guid     Id { get; set; }

        /// <summary>
        /// Global flag.
        /// </summary>
        [XmlAttribute]
        public Boolean  Global { get; set; }

        /// <summary>
        /// Profile name.
        /// </summary>
        [XmlAttribute]
        public string   Name { get; set; }

        /// <summary>
        /// Profile description.
        /// </summary>
        [XmlAttribute]
        public string   Description { get; set; }

        /// <summary>
        /// Profile body content.
        /// </summary>
        [XmlAttribute]
        public byte[]   Body { get; set; }

        /// <summary>
        /// Deleted flag.
        /// </summary>
        [XmlAttribute]
        public Boolean  Deleted { get; set; }

        /// <summary>
        /// Description of the deleted version.
        /// </summary>
        [XmlAttribute]
        public string   DeleteDescription { get; set; }

        /// <summary>
        /// List of 0 or more variables.
        /// </summary>
        [XmlElement(ElementName = "Variable")]
        public List<Variable>    Variables { get; set; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the Id
        /// property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Id, false otherwise</returns>
        public Boolean  ShouldSerializeId() { return Id != Guid.Empty; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Global property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Global, false otherwise</returns>
        public Boolean  ShouldSerializeGlobal() { return Global == true; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Name property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Name, false otherwise</returns>
        public Boolean  ShouldSerializeName() { return Name != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Description property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Description, false otherwise</returns>
        public Boolean  ShouldSerializeDescription() { return Description != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the Body
        /// property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Body, false otherwise</returns>
        public Boolean  ShouldSerializeBody() { return Body != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Deleted property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Deleted, false otherwise</returns>
        public Boolean  ShouldSerializeDeleted() { return Deleted == true; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// DeleteDescription property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize DeleteDescription, false otherwise</returns>
        public Boolean  ShouldSerializeDeleteDescription() { return DeleteDescription != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Variables property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Variables, false otherwise</returns>
        public Boolean  ShouldSerializeVariables() { return Variables != null; }
    }
}
