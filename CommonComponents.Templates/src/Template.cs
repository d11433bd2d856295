/*
 * Declares the contracts that turn a TemplateContainerType into runtime depots. A container
 * activator finds template activators by type name, builds an ITemplateContainerDepot for a
 * container, and validates that depot. Each template activator then builds an ITemplateDepot
 * inside a container depot. Tag containers look up parameters and types by name, and the container
 * depot is a list of template depots with List-style search helpers.
 */
namespace CommonComponents.Templates
{
    /// <summary>
    /// Carries the raw text in Value next to TypedValue and its ParameterType, so a caller can
    /// check the type before casting TypedValue.
    /// </summary>
    public interface IParameterContainer
    {
        System.String Value { get; }
        System.Type ParameterType { get; }
        System.Object TypedValue { get; }
    }

    public interface ITagContainer
    {
        /// <summary>
        /// Try pattern: the result says whether the name matched, and the out container should be
        /// read only when it is true.
        /// </summary>
        System.Boolean TryGetParameter(System.String name, out IParameterContainer container);
        System.Boolean TryGetType(System.String name, out ITypeContainer container);
    }

    public interface ITagItemContainer
    {
        System.String Name { get; }
    }

    public interface ITemplateActivator
    {
        System.String TemplateTypeName { get; }
        System.Type TemplateType { get; }

        TemplateUtilities Utilities { get; }

        /// <summary>
        /// The new template depot is handed the container depot that holds it, so a container
        /// depot, as made by CreateContainerDepot, has to exist first.
        /// </summary>
        ITemplateDepot CreateTemplateDepot(CommonComponents.Shared.PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, ITemplateContainerDepot templateContainerDepot, ITemplateDepotFactory templateDepotFactory, System.Guid templateDepotFactoryPrivateId);
    }

    public interface ITemplateContainerActivator
    {
        System.String TemplateContainerTypeName { get; }
        System.Type TemplateContainerType { get; }

        TemplateContainerUtilities Utilities { get; }

        /// <summary>
        /// Finds the activator for a template type name, the same kind of name that
        /// ITemplateActivator.TemplateTypeName exposes.
        /// </summary>
        ITemplateActivator GetTemplateActivator(System.String templateTypeName);

        ITemplateContainerDepot CreateContainerDepot(CommonComponents.Shared.PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, CommonComponents.Templates.Types.TemplateContainerType templateContainer);

        /// <summary>
        /// Takes the same policy container, transaction and engine as CreateContainerDepot, plus a
        /// depot that has already been built.
        /// </summary>
        void ValidateTemplate(CommonComponents.Shared.PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot);
    }

    /// <summary>
    /// Adds List-style Find, FindIndex and ForEach helpers on top of IList. As with List, the
    /// FindIndex overloads limit the search by startIndex and count.
    /// </summary>
    public interface ITemplateContainerDepot : System.Collections.Generic.IList<ITemplateDepot>, System.Collections.Generic.ICollection<ITemplateDepot>, System.Collections.Generic.IEnumerable<ITemplateDepot>, System.Collections.IEnumerable
    {
        TemplateAddress Address { get; }
        CommonComponents.Templates.Types.TemplateContainerType TemplateContainer { get; }
        TemplateContainerUtilities Utilities { get; }
        CommonComponents.Shared.IDataContext Context { get; }
        TemplateTypesResolver TypesResolver { get; }
        /// <summary>
        /// Dictionary keys are unique, so each reference name maps to exactly one TemplateAddress.
        /// </summary>
        System.Collections.Generic.Dictionary<System.String, TemplateAddress> References { get; }
        ITemplateDepot CurrentTemplateDepot { get; }

        System.Boolean Exists(System.Predicate<ITemplateDepot> match);

        ITemplateDepot Find(System.Predicate<ITemplateDepot> match);

        System.Collections.Generic.List<ITemplateDepot> FindAll(System.Predicate<ITemplateDepot> match);

        System.Int32 FindIndex(System.Predicate<ITemplateDepot> match);

        System.Int32 FindIndex(System.Int32 startIndex, System.Predicate<ITemplateDepot> match);

        System.Int32 FindIndex(System.Int32 startIndex, System.Int32 count, System.Predicate<ITemplateDepot> match);

        ITemplateDepot FindLast(System.Predicate<ITemplateDepot> match);

        System.Int32 FindLastIndex(System.Predicate<ITemplateDepot> match);

        System.Int32 FindLastIndex(System.Int32 startIndex, System.Predicate<ITemplateDepot> match);

        System.Int32 FindLastIndex(System.Int32 startIndex, System.Int32 count, System.Predicate<ITemplateDepot> match);

        void ForEach(System.Action<ITemplateDepot> action);

        System.Collections.Generic.List<ITemplateDepot> GetRange(System.Int32 index, System.Int32 count);

        ITemplateDepot[] ToArray();

        System.Boolean TrueForAll(System.Predicate<ITemplateDepot> match);
    }
}
