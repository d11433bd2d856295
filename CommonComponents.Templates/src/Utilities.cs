/*
 * Parses a value-type name, plus an optional converter name, into a TypeInfo for template
 * parameters, reporting every failure to the validation transaction. A resolver predicate is
 * passed to TypeInfo.TryParse. For each TypeInfoPack, it looks up the CLR type first through
 * Type.GetType and then through the "AnyTemplate"/"ParameterValueType" registry. It then picks a
 * converter: the registered default for that type name when no converter name is given, otherwise
 * a registered "ConverterType", falling back to loading the converter type by name. A pack counts
 * as resolved only if it ends up with a converter.
 */
using System;
using System.Reflection;

using CommonComponents.Shared;
using CommonComponents.Templates.Converters;

namespace CommonComponents.Templates
{
    internal static class Utilities
    {
        public static bool TryParseValueType(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, TemplateTypesResolver typesResolver,
            string valueTypeNameString, string converterTypeNameString, out TypeInfo valueTypeName)
        {
            if (policyContainer == null) throw new ArgumentNullException("policyContainer", "policyContainer is null.");
            if (validationTransaction == null) throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            if (typesResolver == null) throw new ArgumentNullException("typesResolver", "typesResolver is null.");

            valueTypeName = null;

            if (string.IsNullOrEmpty(valueTypeNameString))
            {
                // A null or empty type name is treated as "string", which is then resolved like
                // any other name.
                valueTypeNameString = "string";
            }

            Predicate<TypeInfo.TypeInfoPack> resolver = nameValuePair =>
            {
                // CLR names such as "System.Int32" resolve here directly. A C# alias such as
                // "string" is not a CLR type name, so it falls through to the template type
                // registry.
                Type type = Type.GetType(nameValuePair.Name, false);
                if (type != null)
                {
                    nameValuePair.Type = type;
                }
                else if (typesResolver.TryResolveType("AnyTemplate", "ParameterValueType", nameValuePair.Name, out type) && type != null)
                {
                    nameValuePair.Type = type;
                }
                else
                {
                    // The error quotes the whole input string rather than the pack's name.
                    validationTransaction.AddErrorMessage("Для описания значения использован тип: [{0}] который не продекларирован в шаблонах описания типов. ", valueTypeNameString);
                    return false;
                }

                ITypeContainer convertorTypeContainer = null;

                // Without an explicit converter name, the result of the default-converter lookup
                // is ignored. If it finds nothing, the container stays null and the final check
                // decides.
                if (string.IsNullOrEmpty(converterTypeNameString))
                {
                    if (!string.IsNullOrEmpty(nameValuePair.Name))
                        typesResolver.TryResolveTypeContainer("AnyTemplate", "DefaultParameterConvertor", nameValuePair.Name, out convertorTypeContainer);
                }
                else
                {
                    // An explicit converter name is tried first as a registered "ConverterType".
                    // Only if that is not Success is it loaded as a CLR type name.
                    if (typesResolver.TryResolveTypeContainer("AnyTemplate", "ConverterType", converterTypeNameString, out convertorTypeContainer) !=
                        TypeResolvingResult.Success)
                    {
                        Type converterType = Type.GetType(converterTypeNameString, false);

                        if (converterType == null)
                        {
                            validationTransaction.AddErrorMessage("Ошибка при определении типа [{0}] конвертора значения.", converterTypeNameString);
                            return false;
                        }

                        if (!typeof(AbstractConverter).IsAssignableFrom(converterType))
                        {
                            validationTransaction.AddErrorMessage(
                                "Ошибка при определении [{0}] типа конвертора." +
                                "Тип: [{1}] не может быть приведен к AbstractConverter.", converterTypeNameString, converterType.FullName);
                            return false;
                        }

                        try
                        {
                            // A converter loaded by CLR name is created directly and returns
                            // success here, skipping the container activation below. Exceptions
                            // thrown during creation become validation errors.
                            nameValuePair.Converter = (AbstractConverter)Activator.CreateInstance(converterType);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            validationTransaction.AddErrorMessage(ex, "Ошибка при создании [{0}] типа конвертора.", converterTypeNameString);
                            return false;
                        }
                    }
                    // A registered converter type must also derive from AbstractConverter before
                    // it is activated.
                    if (!typeof(AbstractConverter).IsAssignableFrom(convertorTypeContainer.Type))
                    {
                        validationTransaction.AddErrorMessage(
                            "Ошибка при определении [{0}] типа конвертора." +
                            "Тип определенный через LocalTypeResolver.TryResolveType: [{1}] не может быть приведен к AbstractConverter.", converterTypeNameString, convertorTypeContainer.Type.FullName);
                        return false;
                    }
                }

                if (convertorTypeContainer != null)
                    nameValuePair.Converter = convertorTypeContainer.Activate<AbstractConverter>();

                // The pack succeeds only when it holds a converter. For example, a type with no
                // default converter registered and no converter name given fails here without its
                // own error message.
                return (nameValuePair.Converter != null);
            };

            // If TryParse fails, the generic error below is added on top of any errors the
            // resolver already reported.
            if (TypeInfo.TryParse(valueTypeNameString, resolver, out valueTypeName))
            {
                return true;
            }

            validationTransaction.AddErrorMessage("Для описания типа использована последовательность: [{0}].Данную последовательность не удалось интерпритировать как тип.", valueTypeNameString);
            return false;
        }
    }
}
