/*
 * Declares a service registry that adds existing instances, creates and adds new ones, or
 * registers types to build on demand, then looks them up. Resolve, Get and TryGet each come in
 * Type and generic forms, and child collections can be created from it.
 */
using System;
namespace CommonComponents.GenericHost
{
    public interface IServiceCollection
    {
        void Add(Type serviceType, object serviceInstance);
        void Add<TService>(TService serviceInstance);
        object AddNew(Type serviceType, Type registerAs);
        /// <summary>
        /// The constraint requires TService to be assignable to TRegisterAs, the type returned.
        /// </summary>
        TRegisterAs AddNew<TService, TRegisterAs>()
            where TService : TRegisterAs;
        object AddNew(Type serviceType);
        TService AddNew<TService>();
        void AddOnDemand(Type serviceType, Type registerAs);
        void AddOnDemand<TService, TRegisterAs>()
            where TService : TRegisterAs;
        void AddOnDemand(Type serviceType);
        void AddOnDemand<TService>();
        object Resolve(Type serviceType);
        TService Resolve<TService>();
        object Get(Type serviceType);
        TService Get<TService>();
        bool TryGet(Type serviceType, out object serviceInstance);
        bool TryGet<TService>(out TService serviceInstance);
        IServiceCollection CreateChildServiceCollection();
    }
}
