/*
 * Holds the three tag names a configuration collection uses for its add, remove and clear entries.
 * The parameterless constructor gives "add", "remove" and "clear". The setters are protected, so
 * only subclasses can choose other names.
 */
using System;

namespace GARVANEX.Common.Configuration
{
    public class ElementNames
    {
        public String AddElementName { get; protected set; }
        public String RemoveElementName { get; protected set; }
        public String ClearElementName { get; protected set; }

        public ElementNames() : this("add", "remove", "clear") { }

        public ElementNames(string addElementName, string removeElementName, string clearElementName)
        {
            AddElementName = addElementName;
            RemoveElementName = removeElementName;
            ClearElementName = clearElementName;
        }
    }
}
