using System;

namespace GARVANEX.Common.Async
{
	/// <summary>
	/// Описывает параметры коррелированной асинхронной операции без результата
	/// </summary>
	public class AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter> : EventArgs
	{
		/// <summary>
		/// Carries only the correlation value, for operations that finish without a result; it
		/// cannot change after construction.
		/// </summary>
		readonly TCorrelationParameter _correlationParameter;

		/// <summary>
		/// The value is stored without checks, so null or default is allowed for reference or value
		/// types.
		/// </summary>
		public AsyncVoidCorrelatedOperationCompletedEventArgs(TCorrelationParameter correlationParameter)
		{
			_correlationParameter = correlationParameter;
		}

		/// <summary>
		/// Параметр коррелированной асинхронной операции
		/// </summary>
		public TCorrelationParameter CorrelationParameter
		{
			get { return _correlationParameter; }
		}
	}
}
