using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Provides some basic information about parameters handled by clients as <see cref="PublicNodeInfo"/>.
    /// </summary>
    [Serializable]
    public struct PublicNodeParameterInfo
    {
        /// <summary>
        /// The struct's default value leaves name null, so a default(PublicNodeParameterInfo) is
        /// the only way Name can be null or empty.
        /// </summary>
        string name;
        bool required;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="PublicNodeParameterInfo"/>.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="required">Determines whether this parameter is required or if it is optional.</param>
        public PublicNodeParameterInfo(string name, bool required)
            : this (name, /* type */ null, required)
        { }

        /// <summary>
        /// The type argument is only checked by the compiler and is never stored; the public
        /// constructor always passes null for it.
        /// </summary>
        private PublicNodeParameterInfo(string name, Type type, bool required)
        {
            // Empty names are rejected as well as null ones, with ArgumentNullException in both
            // cases.
            if(string.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }

            this.name = name;
            this.required = required;
        }

        #endregion

        #region Propeties

        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets whether this parameter is required or if it is optional.
        /// </summary>
        public bool Required
        {
            get { return required; }
        }
        #endregion
    }
}
