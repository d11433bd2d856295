// Stand-in for Enterprise Library 3.x Exception Handling's WCF part (Microsoft.Practices.EnterpriseLibrary.
// ExceptionHandling.WCF): the exception a shielding handler returns to carry the fault contract detail to send.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.WCF
{
    public class FaultContractWrapperException : Exception
    {
        private readonly object faultContract;

        public FaultContractWrapperException(object faultContract, Guid handlingInstanceId, string message)
            : base(message)
        {
            this.faultContract = faultContract;
            HandlingInstanceId = handlingInstanceId;
        }

        public object FaultContract { get { return faultContract; } }
        public Guid HandlingInstanceId { get; private set; }
    }
}
