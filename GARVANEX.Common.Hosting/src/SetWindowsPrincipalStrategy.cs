using System;
using CommonComponents.Shared;
using System.Security.Principal;
using System.Threading;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Стратегия для <see cref="ApplicationHost"/> устанавливающая в качестве принципала Windows Principal.
    /// <para>В случае использования NTLM аутентификации, использование данной стратегии обязательно.</para>
    /// </summary>
    public class SetWindowsPrincipalStrategy
    {
        /// <summary>
        /// Устанавливает Windows Principal в качестве текущего.
        /// </summary>
        /// <param name="context">Контекст.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void SetPrincipal(IStrategyContext context)
        {
            // Sets the policy for threads that have no principal and the default principal for new
            // threads; SetThreadPrincipal throws if a default has already been set in this domain.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            AppDomain.CurrentDomain.SetThreadPrincipal(new WindowsPrincipal(WindowsIdentity.GetCurrent()));

            // The calling thread already exists, so it is given its own principal explicitly.
            Thread.CurrentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
        }
    }
}
