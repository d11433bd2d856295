/*
 * Supplies the base request check with field knowledge from a cached classifier's field
 * descriptions: a field exists when its name is a key there, and its type is the described
 * PropertyType.
 */
using System;
using System.Collections.Generic;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.ValidateRequests
{
    /// <summary>
    /// Checks a request against the field descriptions of a cached classifier.
    /// </summary>
    internal sealed class ValidateCacheItemRequest : ValidateRequest
    {
        private IDictionary<string, FieldDescription> _fieldDesc;

        public ValidateCacheItemRequest(IRequest request, IDictionary<string, FieldDescription> fieldDesc)
            : base(request)
        {
            _fieldDesc = fieldDesc;
        }

        protected override bool ExistsClassifierField(string propertyName)
        {
            // The null check comes first because Dictionary.ContainsKey throws on a null key.
            return propertyName != null && _fieldDesc.ContainsKey(propertyName);
        }

        protected override Type GetClassifierFieldType(string propertyName)
        {
            // An unknown name throws KeyNotFoundException here, whereas ExistsClassifierField
            // answers false for it.
            return _fieldDesc[propertyName].PropertyType;
        }
    }
}
