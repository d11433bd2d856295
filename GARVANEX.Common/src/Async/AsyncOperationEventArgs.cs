using System;

namespace GARVANEX.Common.Async
{
	/// <summary>
	/// Описывает параметры асинхронной операции без параметров
	/// </summary>
	public class AsyncOperationEventArgs<TResult> : EventArgs
	{
		/// <summary>
		/// Result is writable so a handler can replace it after construction.
		/// </summary>
		TResult _result;

		public AsyncOperationEventArgs(TResult result)
		{
			_result = result;
		}

		/// <summary>
		/// Результат операции
		/// </summary>
		public TResult Result
		{
			get { return _result; }
			set { _result = value; }
		}
	}

	/// <summary>
	/// Описывает параметры асинхронной операции с одним параметром
	/// </summary>
	public class AsyncOperationEventArgs<TResult, TParameter> : EventArgs
	{
		/// <summary>
		/// Only the result is mutable; the parameter is fixed once constructed.
		/// </summary>
		TResult _result;
		readonly TParameter _parameter;

		/// <summary>
		/// Both arguments are stored as passed, with no null checks.
		/// </summary>
		public AsyncOperationEventArgs(TResult result, TParameter parameter)
		{
			_result = result;
			_parameter = parameter;
		}

		/// <summary>
		/// Результат операции
		/// </summary>
		public TResult Result
		{
			get { return _result; }
			// A value set here is what every later handler and the raiser read.
			set { _result = value; }
		}

		/// <summary>
		/// Параметр
		/// </summary>
		public TParameter Parameter
		{
			get { return _parameter; }
		}
	}

	/// <summary>
	/// Описывает параметры асинхронной операции с двумя параметрами
	/// </summary>
	public class AsyncOperationEventArgs<TResult, TParameter1, TParameter2> : EventArgs
	{
		/// <summary>
		/// Two read-only parameters travel with a writable result.
		/// </summary>
		TResult _result;
		readonly TParameter1 _parameter1;
		readonly TParameter2 _parameter2;

		/// <summary>
		/// Values are stored without validation; null or default is kept as is.
		/// </summary>
		public AsyncOperationEventArgs(TResult result, TParameter1 parameter1, TParameter2 parameter2)
		{
			_result = result;
			_parameter1 = parameter1;
			_parameter2 = parameter2;
		}

		/// <summary>
		/// Результат операции
		/// </summary>
		public TResult Result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Первый класса "параметр"
		/// </summary>
		public TParameter1 Parameter1
		{
			get { return _parameter1; }
		}

		/// <summary>
		/// Второй класса "параметр"
		/// </summary>
		public TParameter2 Parameter2
		{
			get { return _parameter2; }
		}
	}

	/// <summary>
	/// Описывает параметры асинхронной операции с тремя параметрами
	/// </summary>
	public class AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3> : EventArgs
	{
		/// <summary>
		/// Three read-only parameters travel with a writable result.
		/// </summary>
		TResult _result;
		readonly TParameter1 _parameter1;
		readonly TParameter2 _parameter2;
		readonly TParameter3 _parameter3;

		/// <summary>
		/// No argument is checked before storing.
		/// </summary>
		public AsyncOperationEventArgs(TResult result, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
		{
			_result = result;
			_parameter1 = parameter1;
			_parameter2 = parameter2;
			_parameter3 = parameter3;
		}

		/// <summary>
		/// Результат операции
		/// </summary>
		public TResult Result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Первый класса "параметр"
		/// </summary>
		public TParameter1 Parameter1
		{
			get { return _parameter1; }
		}

		/// <summary>
		/// Второй класса "параметр"
		/// </summary>
		public TParameter2 Parameter2
		{
			get { return _parameter2; }
		}

		/// <summary>
		/// Третий класса "параметр"
		/// </summary>
		public TParameter3 Parameter3
		{
			get { return _parameter3; }
		}
	}

	/// <summary>
	/// Описывает параметры асинхронной операции с четырьмя параметрами
	/// </summary>
	public class AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3, TParameter4> : EventArgs
	{
		/// <summary>
		/// Four read-only parameters travel with a writable result.
		/// </summary>
		TResult _result;
		readonly TParameter1 _parameter1;
		readonly TParameter2 _parameter2;
		readonly TParameter3 _parameter3;
		readonly TParameter4 _parameter4;

		/// <summary>
		/// All five values are stored exactly as given.
		/// </summary>
		public AsyncOperationEventArgs(TResult result, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
		{
			_result = result;
			_parameter1 = parameter1;
			_parameter2 = parameter2;
			_parameter3 = parameter3;
			_parameter4 = parameter4;
		}

		/// <summary>
		/// Результат операции
		/// </summary>
		public TResult Result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Первый класса "параметр"
		/// </summary>
		public TParameter1 Parameter1
		{
			get { return _parameter1; }
		}

		/// <summary>
		/// Второй класса "параметр"
		/// </summary>
		public TParameter2 Parameter2
		{
			get { return _parameter2; }
		}

		/// <summary>
		/// Третий класса "параметр"
		/// </summary>
		public TParameter3 Parameter3
		{
			get { return _parameter3; }
		}

		/// <summary>
		/// Четвертый класса "параметр"
		/// </summary>
		public TParameter4 Parameter4
		{
			get { return _parameter4; }
		}
	}
}
