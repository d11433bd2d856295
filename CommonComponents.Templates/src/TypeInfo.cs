namespace CommonComponents.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using CommonComponents.Templates.Converters;

    /// <summary>
    /// The type info both parses and carriers the type definition
    /// used within GenericVirtualNode subtypes for deserialized
    /// node templates.  If allows trailing parameters and
    /// formatting definition that an item type may use.  Not
    /// all formatting is used on all types.
    /// </summary>
    [Serializable]
    public class TypeInfo
    {
        /// <summary>
        /// The type is matched lazily up to an optional parenthesised parameter list and an
        /// optional colon-prefixed format. For example, "Date(a,b):yyyy" gives type "Date", dParams
        /// "a,b" and format "yyyy". Because '.' does not match a newline, only a string containing
        /// one fails to match. Any other string matches, even if its type part is empty.
        /// </summary>
        private static readonly Regex TypeNameParser =
            new Regex("^(?<type>.*?)(\\((?<dParams>.*?)\\))?(:(?<format>.*))?$");

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeInfo"/> class.
        /// </summary>
        /// <param name="fullName">The full type name string.</param>
        /// <param name="name">The type name.</param>
        /// <param name="format">The format.</param>
        /// <param name="hasParameters">If set to <c>true</c> has parameters.</param>
        /// <param name="parameters">The parameters.</param>
        public TypeInfo(string fullName, string name, string format, bool hasParameters, ICollection<string> parameters)
        {
            // This is a virtual call from the constructor, so a derived override runs before the
            // derived constructor body and cannot rely on its own fields being set.
            this.pack = this.ConstructPack(fullName, name, format, hasParameters, parameters);
        }

        private TypeInfoPack pack;

        /// <summary>
        /// Gets the full type name string.
        /// </summary>
        /// <value>The full type name string.</value>
        public string FullName
        {
            get { return this.pack.FullName; }
        }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        /// <value>The type name.</value>
        public string Name
        {
            get { return this.pack.Name; }
        }

        /// <summary>
        /// Gets the format.
        /// </summary>
        /// <value>The format.</value>
        public string Format
        {
            get { return this.pack.Format; }
        }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        /// <value>The type of the node.</value>
        public Type Type
        {
            get { return this.pack.Type; }
        }

        /// <summary>
        /// Gets the converter.
        /// </summary>
        /// <value>The converter.</value>
        public AbstractConverter Converter
        {
            get { return pack.Converter; }
        }

        /// <summary>
        /// Gets the trailing parameters.
        /// </summary>
        /// <value>The trailing parameters.</value>
        public ICollection<string> Parameters
        {
            get { return this.pack.Parameters; }
        }

        public bool HasType
        {
            get { return this.pack.HasType; }
        }

        public bool HasConverter
        {
            get { return this.pack.HasConverter; }
        }

        public bool HasParameters
        {
            get { return this.pack.HasParameters; }
        }

        protected virtual TypeInfoPack ConstructPack(string fullName, string name, string format, bool hasParameters, ICollection<string> parameters)
        {
            return new TypeInfoPack(fullName, name, format, hasParameters, parameters);
        }

        /// <summary>
        /// Attempts to parse the typed named string, which may have
        /// the form of '{type}({parameters*}):{format}' and generate
        /// the type info.
        /// </summary>
        /// <param name="typeNameString">The type name string.</param>
        /// <param name="typeName">The type of the node.</param>
        /// <returns>Flag indicating whether the parsing was successful.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown when the type name string is
        /// null or empty string.
        /// </exception>
        public static bool TryParse(string typeNameString, out TypeInfo typeName)
        {
            return TryParse(typeNameString, null, out typeName);
        }

        /// <summary>
        /// Attempts to parse the typed named string, which may have
        /// the form of '{type}({parameters*}):{format}' and generate
        /// the type info.
        /// </summary>
        /// <param name="typeNameString">The type name string.</param>
        /// <param name="typeInfoPackLoader">Loads the type info pack using type resources if and as need.</param>
        /// <param name="typeName">The type of the node.</param>
        /// <returns>Flag indicating whether the parsing was successful.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown when the type name string is
        /// null or empty string.
        /// </exception>
        public static bool TryParse(string typeNameString, Predicate<TypeInfoPack> typeInfoPackLoader, out TypeInfo typeName)
        {
            // A null or empty string throws rather than returning false, so callers must check
            // before calling.
            if (string.IsNullOrEmpty(typeNameString))
            {
                throw new ArgumentException("typeName is null or empty.", "typeName");
            }

            // The out value has to be assigned before the early returns below.
            typeName = null;

            Match match = TypeNameParser.Match(typeNameString);

            if (!match.Success)
            {
                return false;
            }

            Group typeGroup = match.Groups["type"];
            Group paramGroup = match.Groups["dParams"];
            Group formatGroup = match.Groups["format"];

            // The type group always takes part in a successful match, but it can be empty. With
            // ":fmt" the name is empty, and this method returns false.
            if (!typeGroup.Success || typeGroup.Value.Length == 0)
            {
                return false;
            }

            // Parameters are split on commas with no trimming, so "T(a, b)" gives "a" and " b".
            // Empty parentheses count as present: "T()" gives one empty parameter and
            // HasParameters true.
            var values = !paramGroup.Success ? new List<string>() : new List<string>(paramGroup.Value.Split(','));

            // When there is no format, the format group's Value is an empty string, not null.
            typeName = new TypeInfo(typeNameString, typeGroup.Value, formatGroup.Value, paramGroup.Success, new ReadOnlyCollection<string>(values));

            // This was introduced to break dependency on the
            // typing engine associated with the serializer.
            if (typeInfoPackLoader == null)
            {
                return true;
            }

            // The loader may set Type and Converter on the pack. Its result becomes the return
            // value, but typeName stays assigned even when it returns false.
            return typeInfoPackLoader(typeName.pack);
        }

        [Serializable]
        public class TypeInfoPack
        {
            /// <summary>
            /// The converter and type are not serialized. After deserialization HasType and
            /// HasConverter are false until they are loaded again.
            /// </summary>
            [NonSerialized]
            private AbstractConverter converter;

            [NonSerialized]
            private Type type;

            public TypeInfoPack(string fullName, string name, string format, bool hasParameters, ICollection<string> parameters)
            {
                if (string.IsNullOrEmpty(fullName))
                {
                    throw new ArgumentException("fullName is null or empty.", "fullName");
                }

                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentException("name is null or empty.", "name");
                }

                if (parameters == null)
                {
                    throw new ArgumentNullException("parameters", "parameters is null.");
                }

                this.FullName = fullName;
                this.Name = name;
                // Format is not validated and may be null when the pack is built directly.
                this.Format = format;
                // The collection is kept as given, not copied. TryParse passes a read-only
                // wrapper, but direct callers may pass a mutable one.
                this.Parameters = parameters;
                this.HasParameters = hasParameters;
            }

            public string FullName { get; private set; }

            public string Name { get; private set; }

            public string Format { get; private set; }

            public Type Type
            {
                get { return this.type; }
                set { this.type = value; }
            }

            public AbstractConverter Converter
            {
                get { return this.converter; }
                set { this.converter = value; }
            }

            public ICollection<string> Parameters { get; private set; }

            public bool HasType
            {
                get { return this.Type != null; }
            }

            public bool HasConverter
            {
                get { return this.Converter != null; }
            }

            public bool HasParameters { get; private set; }
        }
    }
}
