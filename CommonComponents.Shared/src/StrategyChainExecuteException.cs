using System;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonComponents.Shared.Properties;
using System.Globalization;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 产生于执行一个<see cref="IStrategyChain"/>时的异常
    /// </summary>
    [Serializable]
    public class StrategyChainExecuteException : Exception
    {
        /// <summary>
        /// Both fields travel through serialization under the keys written in GetObjectData and
        /// read in the serialization constructor; the two sets of keys must match.
        /// </summary>
        private string strategyType;
        private int    strategyIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="StrategyChainExecuteException"/> class.
        /// </summary>
        /// <param name="strategyType">Type of the strategy.</param>
        /// <param name="strategyIndex">Index of the strategy.</param>
        /// <param name="innerException">The inner exception.</param>
        public StrategyChainExecuteException(string strategyType, int strategyIndex,
            Exception innerException)
            : base(CreateMessage(strategyType, strategyIndex, innerException), innerException)
        {
            this.strategyType = strategyType;
            this.strategyIndex = strategyIndex;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrategyChainExecuteException"/> class.
        /// </summary>
        public StrategyChainExecuteException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrategyChainExecuteException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public StrategyChainExecuteException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrategyChainExecuteException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="innerException"></param>
        public StrategyChainExecuteException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// 发生异常处执行的策略类型
        /// </summary>
        public string StrategyType
        {
            // Null when the exception was created without a strategy type; StrategyIndex is then
            // 0.
            get { return strategyType; }
        }

        /// <summary>
        /// 发生异常处执行的策略在链中的位置.
        /// </summary>
        public int StrategyIndex
        {
            get { return strategyIndex; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrategyChainExecuteException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected StrategyChainExecuteException
            (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match those written in GetObjectData.
            strategyType = info.GetString("strategyInstanceType");
            strategyIndex = info.GetInt32("strategyIndex");
        }

        /// <summary>
        /// <para>Sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> object with the parameter name and additional exception information.</para>
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///   <para>
        /// The <paramref name="info"/> parameter is a null reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (object.ReferenceEquals(info, null))
                throw new ArgumentNullException("info");

            // Base data is written first, so the message and inner exception round-trip as well.
            base.GetObjectData(info, context);

            info.AddValue("strategyInstanceType", strategyType, typeof(string));
            info.AddValue("strategyIndex", strategyIndex, typeof(int));
        }

        /// <summary>
        /// Static because the message must exist before the base constructor runs. A null inner
        /// exception passes null as the third format argument.
        /// </summary>
        private static string CreateMessage(string strategyType, int strategyIndex,
            Exception innerException)
        {
            return string.Format(CultureInfo.CurrentCulture,
                Resources.Message_StrategyChainExecuteException,
                strategyType, strategyIndex,
                innerException != null ? innerException.Message : null);
        }
    }
}
