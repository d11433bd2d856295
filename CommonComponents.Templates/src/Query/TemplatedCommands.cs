/*
 * Defines the query template parameter type and the service bundles that query execution carries.
 * QueryParameterBase reads its settings from a QueryParameterType: select format, incoming name
 * and inline select. ExternalServicesBase holds a logger and a template engine, and
 * ExternalServices adds the DAL engine and the validation log.
 */
using CommonComponents.Shared;
using CommonComponents.Dal;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Query.Compilers;
using CommonComponents.Templates.Types;
using CommonComponents.Instrumentation;

namespace CommonComponents.Templates.Query
{
	public class QueryParameterBase : TemplateParameterBase
	{
		private string inName;
		private bool isIn;

		#region public constructor

		/// <summary>
		/// A missing selectFormat is written back into the template object as single, so later
		/// reads of the template see the default too.
		/// </summary>
		public QueryParameterBase(QueryParameterType templateParameter)
			: base(templateParameter)
		{
			// resolve default values
			this.QueryParameter.selectFormat = this.QueryParameter.selectFormat ?? "single";
		}

		#endregion (public constructor)

		#region validation and verification

		private QueryParameterType QueryParameter
		{
			get { return (QueryParameterType)this.TemplateParameter; }
		}

		/// <summary>
		/// Requires the base rule to hold. In addition, a parameter with an inline select is
		/// connectable only when it is also an incoming parameter.
		/// </summary>
		protected override bool Connectable
		{
			get { return base.Connectable && (IsIn || this.QueryParameter.InlineSelect == null); }
		}

		/// <summary>
		/// Base validation runs first. Only the four exact, case-sensitive values pass; any other,
		/// such as Single, adds an error but does not throw.
		/// </summary>
		public override void ValidateAndParse(PolicyContainer policyContainer, TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			base.ValidateAndParse(policyContainer, transaction, templateState);

			// check SelectFormat
			if (this.QueryParameter.selectFormat == "single")
				return;
			else if (this.QueryParameter.selectFormat == "row")
				return;
			else if (this.QueryParameter.selectFormat == "column")
				return;
			else if (this.QueryParameter.selectFormat == "table")
				return;
			else
				transaction.AddErrorMessage("Параметр [selectFormat] должен содержать одно из значений [single | row | column | table]");
		}

		/// <summary>
		/// isIn is true only for a non-empty inName. An empty inName still becomes InName, giving
		/// isIn false and InName "", while null falls back to the parameter's Name. This method
		/// always returns true.
		/// </summary>
		protected override bool ValidateAndDetectFrom(TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			this.isIn = !string.IsNullOrEmpty(this.QueryParameter.inName);
			this.inName = this.QueryParameter.inName ?? Name;

			return true;
		}

		#endregion (validation and verification)

		public override string InName
		{
			get { return this.inName; }
		}

		public override bool IsIn
		{
			get { return this.isIn; }
		}

		internal QueryInlineSelectType InlineSelect
		{
			get { return this.QueryParameter.InlineSelect; }
		}

		internal string SelectFormat
		{
			get { return this.QueryParameter.selectFormat; }
		}
	}

	public class ExternalServicesBase
	{
		public ExternalServicesBase(ILoggerService loggerService, ITemplateEngine templateEngine)
		{
			LoggerService = loggerService;
			TemplateEngine = templateEngine;
		}

		#region properties

		public ILoggerService LoggerService { get; private set; }
		public ITemplateEngine TemplateEngine { get; private set; }

		#endregion (properties)
	}

	internal sealed class ExternalServices : ExternalServicesBase
	{
		public ExternalServices(IDalEngineQueryTmptService dalEngine, ILoggerService loggerService, ITemplateEngine templateEngine, ITemplateValidationLog validationLog)
			: base(loggerService, templateEngine)
		{
			DalEngine = dalEngine;
			ValidationLog = validationLog;
		}

		#region properties

		public IDalEngineQueryTmptService DalEngine { get; private set; }

		public ITemplateValidationLog ValidationLog { get; private set; }

		#endregion (properties)
	}
}
