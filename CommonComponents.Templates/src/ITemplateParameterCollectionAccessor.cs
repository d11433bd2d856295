using System;
using System.Collections.Generic;

namespace CommonComponents.Templates
{
    /// <summary>
    /// This is a read-only view over template parameters keyed by string. It exposes no members for
    /// adding or removing.
    /// </summary>
    public interface ITemplateParameterCollectionAccessor
    {
        /// <summary>
        /// Determines whether the specified key belongs to this container.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>true iff the specified key belongs to this container</returns>
        bool ContainsKey(string key);

        /// <summary>
        /// Gets the size of this container.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets all parameter keys in this container.
        /// </summary>
        ICollection<String> Keys { get; }

        /// <summary>
        /// Gets the parameter with the specified key.
        /// </summary>
        /// <param name="key">parameter key</param>
        /// <returns>parameter</returns>
        TemplateParameterBase this[String key] { get; }

        /// <summary>
        /// Gets the parameter with the specified key.
        /// </summary>
        /// <param name="key">parameter key</param>
        /// <param name="value">parameter</param>
        /// <returns>true iff parameter found</returns>
        bool TryGetParameter(string key, out TemplateParameterBase value);

        /// <summary>
        /// Gets all parameters in the container
        /// </summary>
        ICollection<TemplateParameterBase> Parameters { get; }
    }
}
