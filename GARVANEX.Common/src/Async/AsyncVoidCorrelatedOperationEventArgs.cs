/*
 * Event-argument classes that pair a correlation value with the data of an operation. The
 * AsyncVoidCorrelatedOperationEventArgs classes differ only in how many type arguments they take,
 * and carry the correlation value plus zero to four parameters. AsyncCorrelatedOperationEventArgs
 * carries the correlation value, a result and optionally one parameter. Every value goes in
 * through the constructor and comes back out through a getter of the same order and type. Only
 * Result can be reassigned after construction; all other fields are readonly.
 */
using System;

namespace GARVANEX.Common.Async {
	/// <summary>
	/// Variant with one type argument: it holds only the correlation value, for an operation that
	/// gives the handler nothing else.
	/// </summary>
	public class AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;

		public AsyncVoidCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter) {
			this._correlationParameter = correlationParameter;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}
	}

	/// <summary>
	/// Variant with two type arguments; the constructor takes the correlation value first, then the
	/// single value exposed as Parameter.
	/// </summary>
	public class AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		private readonly TParameter _parameter;

		public AsyncVoidCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TParameter parameter) {
			this._correlationParameter = correlationParameter;
			this._parameter = parameter;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TParameter Parameter {
			get { return _parameter; }
		}
	}

	/// <summary>
	/// Parameters are numbered from 1 in both constructor order and property names, so Parameter1
	/// returns the first constructor argument after the correlation value.
	/// </summary>
	public class AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		private readonly TParameter1 _parameter1;
		private readonly TParameter2 _parameter2;

		public AsyncVoidCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2) {
			this._correlationParameter = correlationParameter;
			this._parameter1 = parameter1;
			this._parameter2 = parameter2;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TParameter1 Parameter1 {
			get { return _parameter1; }
		}

		public TParameter2 Parameter2 {
			get { return _parameter2; }
		}
	}

	public class AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		private readonly TParameter1 _parameter1;
		private readonly TParameter2 _parameter2;
		private readonly TParameter3 _parameter3;

		public AsyncVoidCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3) {
			this._correlationParameter = correlationParameter;
			this._parameter1 = parameter1;
			this._parameter2 = parameter2;
			this._parameter3 = parameter3;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TParameter1 Parameter1 {
			get { return _parameter1; }
		}

		public TParameter2 Parameter2 {
			get { return _parameter2; }
		}

		public TParameter3 Parameter3 {
			get { return _parameter3; }
		}
	}
	
	/// <summary>
	/// Five type arguments: the correlation value followed by four parameters, each stored once and
	/// never reassigned.
	/// </summary>
	public class AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		private readonly TParameter1 _parameter1;
		private readonly TParameter2 _parameter2;
		private readonly TParameter3 _parameter3;
		private readonly TParameter4 _parameter4;

		public AsyncVoidCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4) {
			this._correlationParameter = correlationParameter;
			this._parameter1 = parameter1;
			this._parameter2 = parameter2;
			this._parameter3 = parameter3;
			this._parameter4 = parameter4;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TParameter1 Parameter1 {
			get { return _parameter1; }
		}

		public TParameter2 Parameter2 {
			get { return _parameter2; }
		}

		public TParameter3 Parameter3 {
			get { return _parameter3; }
		}

		public TParameter4 Parameter4 {
			get { return _parameter4; }
		}
	}
	
	/// <summary>
	/// Result variant: unlike the void classes, the result can be reassigned, so code holding the
	/// same instance after raising the event sees any value a handler assigned.
	/// </summary>
	public class AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		/// <summary>
		/// Not readonly, unlike the other fields, because the Result setter writes it.
		/// </summary>
		private TResult _result;

		public AsyncCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TResult result) {
			this._correlationParameter = correlationParameter;
			this._result = result;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TResult Result {
			get { return _result; } 
			// Replaces the result passed to the constructor with no check or notification; the
			// last assignment wins.
			set { _result = value; }
		}
	}

	/// <summary>
	/// Type argument order matches constructor order: correlation value, result, then parameter;
	/// only Result is writable.
	/// </summary>
	public class AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter> : EventArgs {
		private readonly TCorrelationParameter _correlationParameter;
		private TResult _result;
		private readonly TParameter _parameter;

		public AsyncCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TResult result, TParameter parameter) {
			this._correlationParameter = correlationParameter;
			this._result = result;
			this._parameter = parameter;
		}

		public TCorrelationParameter CorrelationParameter {
			get { return _correlationParameter; }
		}

		public TResult Result {
			get { return _result; }
			set { _result = value; }
		}

		public TParameter Parameter {
			get { return _parameter; }
		}
	}
}
