using System.Collections.Generic;

namespace CommonComponents.Templates.Query
{
	/// <summary>
	/// The containers one query runs with: the query, its result template and its condition templates keyed by
	/// container address, plus the containers that failed validation.
	/// </summary>
	public sealed class QueryTemplateContainerPack
	{
		public ITemplateContainerDepot QueryContainerDepot { get; set; }
		public ITemplateContainerDepot ResultContainerDepot { get; set; }
		public Dictionary<string, ITemplateContainerDepot> ConditionTemplateContainerDepots { get; set; }
		public List<ITemplateContainerDepot> TemplateContainerDepotsWithErrors { get; set; }
	}
}
