using System;
using System.Xml.Serialization;


namespace GARVANEX.Configuration.Library
{
    /// <summary>
    /// Defines a variable to used to perform dynamic substitution into profile
    /// body content. Specifies a name (replaced with value entered by user), 
    /// description, regular expression for validation, display format, default 
    /// value, and optional flag. Each profile contain zero or more variables.
    /// </summary>
    [XmlRoot(Namespace = "GARVANEX.Configuration")]
    public class Variable
    {
        /// <summary>
        /// Variable ID.
        /// </summary>
        [XmlAttribute]
        public Guid     Id { get; set; }

        /// <summary>
        /// Variable name.
        /// </summary>
        [XmlAttribute]
        public string   Name { get; set; }

        /// <summary>
        /// Variable description.
        /// </summary>
        [XmlAttribute]
        public string   Description { get; set; }

        /// <summary>
        /// A regular expression value to validation value entered by the user.
        /// </summary>
        [XmlAttribute]
        public string   RegExp { get; set; }

        /// <summary>
        /// Format used by the user interface to display the variable value.
        /// </summary>
        [XmlAttribute]
        public string   Format { get; set; }

        /// <summary>
        /// Variable default value.
        /// </summary>
        [XmlAttribute]
        public string   DefaultValue { get; set; }

        /// <summary>
        /// Optional flag.
        /// </summary>
        [XmlAttribute]
        public Boolean  Optional { get; set; }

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
        /// Internal method used by XmlSerializer to determine whether the Guid
        /// should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Id, false otherwise</returns>
        public Boolean  ShouldSerializeId() { return Id != Guid.Empty; }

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
        /// Internal method used by XmlSerializer to determine whether the
        /// RegExp property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize RegExp, false otherwise</returns>
        public Boolean  ShouldSerializeRegExp() { return RegExp != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Format property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Format, false otherwise</returns>
        public Boolean  ShouldSerializeFormat() { return Format != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// DefaultValue property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize DefaultValue, false otherwise</returns>
        public Boolean  ShouldSerializeDefaultValue() { return DefaultValue != null; }

        /// <summary>
        /// Internal method used by XmlSerializer to determine whether the
        /// Optional property should be serialized or not.
        /// </summary>
        /// <returns>True if serialize Optional, false otherwise</returns>
        public Boolean  ShouldSerializeOptional() { return Optional == true; }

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
    }
}
