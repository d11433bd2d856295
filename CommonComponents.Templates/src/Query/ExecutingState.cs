using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query
{
	/// <summary>
	/// State of one query run: the parsed query template, the settings it runs with, the valid conditions, the
	/// results to fill and the compilation data of each select. A nested query's state hangs under the state of
	/// the query whose condition it serves.
	/// </summary>
	public sealed class ExecutingState : IDisposable
	{
		private readonly Dictionary<Guid, CompilationData> compilationData = new Dictionary<Guid, CompilationData>();
		private int lastStateId;

		public ExecutingState(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, QueryTemplateContainerPack queryTemplateContainerPack, RacSettings racSettings, ExecutingState parent, List<ResultSettings> resultWaitList)
		{
			if (policyContainer == null) throw new ArgumentNullException("policyContainer");
			if (validationTransaction == null) throw new ArgumentNullException("validationTransaction");
			if (queryTemplateContainerPack == null) throw new ArgumentNullException("queryTemplateContainerPack");
			if (racSettings == null) throw new ArgumentNullException("racSettings");
			if (resultWaitList == null) throw new ArgumentNullException("resultWaitList");

			PolicyContainer = policyContainer;
			RootValidationTransaction = validationTransaction;
			QueryTemplateContainerPack = queryTemplateContainerPack;
			ResultAndConditionSettings = racSettings;
			ResultWaitList = resultWaitList;
			Root = parent == null ? this : parent.Root;
			StateId = ++Root.lastStateId;
			ValidConditions = new List<QueryConditionDescriptionType>();
			QueryTemplateAddress = new TemplateAddress(racSettings.QueryAddress);
			// Parameters and the settings are written into a context of their own, so the caller's context stays as it was.
			InternalExecutionContext = new DataContextHelper(new DataContext(racSettings.ExecutionContext));

			// A pack without a query container has its errors recorded already.
			if (queryTemplateContainerPack.QueryContainerDepot != null && queryTemplateContainerPack.QueryContainerDepot.CurrentTemplateDepot != null)
			{
				QueryTemplateState = new QueryTemplateState(queryTemplateContainerPack.QueryContainerDepot.CurrentTemplateDepot);
				QueryTemplateState.ParseTemplate(policyContainer, validationTransaction);
			}
		}

		public PolicyContainer PolicyContainer { get; private set; }
		public TemplateValidationTransaction RootValidationTransaction { get; private set; }
		public QueryTemplateContainerPack QueryTemplateContainerPack { get; private set; }
		public RacSettings ResultAndConditionSettings { get; private set; }
		public List<ResultSettings> ResultWaitList { get; private set; }
		public List<QueryConditionDescriptionType> ValidConditions { get; private set; }
		public QueryTemplateState QueryTemplateState { get; private set; }
		public TemplateAddress QueryTemplateAddress { get; private set; }
		public DataContextHelper InternalExecutionContext { get; private set; }

		/// <summary>
		/// The outermost state; a nested state has its number from it, so parameter names stay unique in one command.
		/// </summary>
		public ExecutingState Root { get; private set; }
		public int StateId { get; private set; }

		public Guid CurrentDynamicSelectId { get; set; }

		public CompilationData CurrentData
		{
			get { return Acquire(CurrentDynamicSelectId); }
		}

		/// <summary>
		/// Returns the compilation data of a select, made on first use.
		/// </summary>
		public CompilationData Acquire(Guid dynamicSelectId)
		{
			CompilationData data;
			if (!compilationData.TryGetValue(dynamicSelectId, out data))
			{
				data = new CompilationData();
				compilationData.Add(dynamicSelectId, data);
			}
			return data;
		}

		public CompilationDataList GetCompilationDataList()
		{
			return new CompilationDataList { Data = new List<CompilationData>(compilationData.Values) };
		}

		public void Dispose()
		{
			compilationData.Clear();
		}
	}
}
