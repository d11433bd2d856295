using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Узел дерева задач подсистемы с его дочерними узлами. Папки (canExpand) раскрываются,
	/// листья запускают сценарий.
	/// </summary>
	[Serializable]
	public class SubsystemNavigationNodeContext : NavigationNodeContext
	{
		private readonly List<SubsystemNavigationNodeContext> _subsystemNodes = new List<SubsystemNavigationNodeContext>();

		public SubsystemNavigationNodeContext(Guid nodeId, int orderId, string source, string name, string ufName, string description, bool canExpand, bool isVisible)
		{
			NodeId = nodeId;
			OrderId = orderId;
			Source = source;
			Name = name;
			UfName = ufName;
			Description = description;
			CanExpand = canExpand;
			IsVisible = isVisible;
			CanAddToFavorite = true;
			HandleNavigate = !canExpand;
			VisualisationProviderName = "";
		}

		public new NavigationNodeFavoriteInfoContext FavoriteInfo
		{
			get { return base.FavoriteInfo; }
			set { base.FavoriteInfo = value; }
		}

		public new bool IsExpanded
		{
			get { return base.IsExpanded; }
			set { base.IsExpanded = value; }
		}

		public IList<SubsystemNavigationNodeContext> SubsystemNodes
		{
			get { return _subsystemNodes; }
		}
	}
}
