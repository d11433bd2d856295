/*
 * Read-only view over a TemplateParameterCollection. Each interface member forwards to the wrapped
 * collection, so callers can look up parameters but cannot add or remove any through this type.
 * The members are implemented explicitly, so they can be reached only through an
 * ITemplateParameterCollectionAccessor reference.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Templates
{
    internal class TemplateParameterCollectionAccessor : ITemplateParameterCollectionAccessor
    {
        private TemplateParameterCollection collection;

        internal TemplateParameterCollectionAccessor(TemplateParameterCollection collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            this.collection = collection;
        }

        #region ITemplateParameterCollectionAccessor Members
        bool ITemplateParameterCollectionAccessor.ContainsKey(string key)
        {
            return collection.ContainsKey(key);
        }

        int ITemplateParameterCollectionAccessor.Count
        {
            get { return collection.Count; }
        }

        ICollection<string> ITemplateParameterCollectionAccessor.Keys
        {
            get { return collection.Keys; }
        }

        TemplateParameterBase ITemplateParameterCollectionAccessor.this[string key]
        {
            // Forwards to the collection's indexer. TryGetParameter reports a missing key through
            // its return value instead.
            get { return collection[key]; }
        }

        bool ITemplateParameterCollectionAccessor.TryGetParameter(string key, out TemplateParameterBase value)
        {
            return collection.TryGetValue(key, out value);
        }

        ICollection<TemplateParameterBase> ITemplateParameterCollectionAccessor.Parameters
        {
            get { return collection.Values; }
        }
        #endregion
    }
}
