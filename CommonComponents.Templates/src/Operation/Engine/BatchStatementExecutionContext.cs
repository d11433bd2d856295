using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation.Engine
{
	/// <summary>
	/// What one run of a batch statement sees: the policies, the options' context and the statement's input
	/// parameters. Options set SkipStatement and RepeateStatement around the run. A new one is made for each run.
	/// </summary>
	public class BatchStatementExecutionContext : IDisposable
	{
		public PolicyContainer PolicyContainer { get; set; }
		public IDataContext OptionsContext { get; set; }
		public ITemplateParameterCollectionAccessor InParametersCollection { get; set; }
		public bool SkipStatement { get; set; }
		public bool RepeateStatement { get; set; }

		public virtual void Dispose()
		{
		}
	}
}
