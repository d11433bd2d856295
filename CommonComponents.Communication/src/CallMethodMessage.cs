using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

namespace CommonComponents.Communication
{
    /// <summary>
    /// Represents a method invocation message.
    /// </summary>
    [Serializable]
    public sealed class CallMethodMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallMethodMessage"/> class.
        /// </summary>
        /// <param name="contractType">The type of the contract.</param>
        /// <param name="remotingCall">The <see cref="IMethodCallMessage"/> that contains remoting method call information.</param>
        public CallMethodMessage(Type contractType, IMethodCallMessage remotingCall)
        {
            if (object.ReferenceEquals(contractType, null))
            {
                throw new ArgumentNullException("contractType");
            }

            if (object.ReferenceEquals(remotingCall, null))
            {
                throw new ArgumentNullException("remotingCall");
            }

            this.ContractType = contractType;
            this.Method = remotingCall.MethodBase;
            // Args is copied, so later changes to the remoting call do not affect this message.
            this.argumentList = new List<object>(remotingCall.Args);
            ParameterInfo[] methodParameters = this.Method.GetParameters();
            for (int i = 0; i < methodParameters.Length; ++i)
            {
                if (methodParameters[i].IsOut)
                {
                    // Out parameters carry no input value, so they are nulled before sending. A
                    // ref parameter is still sent, because IsOut is false for it.
                    this.argumentList[i] = null;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="Type"/> of the contract on which the method is invoked.
        /// </summary>
        /// <value>The <see cref="Type"/> of the contract on which the method is invoked.</value>
        public Type ContractType { get; private set; }

        /// <summary>
        /// Gets the <see cref="MethodBase"/> object representing the invoked contract method.
        /// </summary>
        /// <value>The <see cref="MethodBase"/> object representing the invoked contract method.</value>
        public MethodBase Method { get; private set; }

        /// <summary>
        /// Gets the invocation arguments.
        /// </summary>
        /// <value>The invocation arguments.</value>
        public object[] ArgumentList
        {
            get
            {
                // Returns a copy each time, so callers cannot change the stored arguments.
                return this.argumentList.ToArray();
            }
        }

        private List<object> argumentList;
    }
}
