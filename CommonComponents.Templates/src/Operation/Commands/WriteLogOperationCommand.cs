/*
 * Turns an operation's message into one log line and writes it to Trace. Integer-named input
 * parameters are gathered by position and passed to string.Format only when the message is a
 * string. The nested execution context carries both the raw message and the formatted result as
 * operation parameters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CommonComponents.Templates.Operation.Engine;

namespace CommonComponents.Templates.Operation.Commands
{
	public class WriteLogOperationCommand : OperationCommandBase<WriteLogOperationCommand.WriteLogOperationCommandExecutionContext>
	{
		/// <summary>
		/// Formats the message with parameters whose names are integers, used as argument
		/// positions, and writes it to Trace.
		/// </summary>
		public override void Execute(WriteLogOperationCommand.WriteLogOperationCommandExecutionContext context)
		{
			// This unformatted text stays the result when Message is not a string or no parameter
			// name parses as an integer.
			context.ResultMessage = context.Message.ToString();
			if (context.Message is string)
			{
				// генерируем список аргументов, индекс которых соответствует параметру
				var resultParameters = new List<object>(10);
				foreach (var parameter in context.InParametersCollection.Parameters)
				{
					int indexAsInt = 0;
					if (int.TryParse(parameter.Name, out indexAsInt))
					{
						// Pads with nulls so the index exists, so names "0" and "2" give [v0,
						// null, v2], and the gap formats as empty text.
						while (resultParameters.Count <= indexAsInt)
							resultParameters.Add(null);
						// A later parameter with the same name overwrites the earlier value.
						resultParameters[indexAsInt] = parameter.ParameterValue;
					}
				}

				// при наличии аргументов - вызываем format
				if (resultParameters.Count > 0)
					context.ResultMessage = string.Format(context.ResultMessage, resultParameters.ToArray());
			}
			Trace.WriteLine(context.ResultMessage);
		}

		#region nested classes

		public class WriteLogOperationCommandExecutionContext : BatchStatementExecutionContext
		{
			private object message;
			private string resultMessage;

			[OperationParameter("message")]
			public object Message
			{
				get { return this.message; }
				set { this.message = value; }
			}

			[OperationParameter("resultMessage")]
			public string ResultMessage
			{
				get { return this.resultMessage; }
				set { this.resultMessage = value; }
			}
		}

		#endregion (nested classes)
	}
}
