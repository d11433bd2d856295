using System;
using System.Collections.Generic;

namespace CommonComponents.Templates
{
    /// <summary>
    /// This is a tag item that wraps a System.Type together with the parameter containers of its
    /// tag.
    /// </summary>
    public interface ITypeContainer: ITagItemContainer
    {
        /// <summary>
        /// Gets the type of the contained object, e.g., grammar, syntax, persistence, etc.
        /// </summary>
        System.Type Type { get; }

        /// <summary>
        /// Gets parameter containers in the tag
        /// </summary>
        ICollection<IParameterContainer> Parameters { get; }

        /// <summary>
        /// Creates an instance of the contained Type as T. This depends on Type being assignable to
        /// T.
        /// </summary>
        T Activate<T>();
    }
}
