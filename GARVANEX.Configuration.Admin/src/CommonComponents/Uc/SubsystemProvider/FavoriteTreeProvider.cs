/*
 * Passes the shell's favorite commands to an IFavoriteStorage and keeps each node context's
 * FavoriteInfo in step with the stored entry. The casts require subsystem node contexts and
 * favorite contexts created by FavoriteStorage; any other type throws InvalidCastException.
 */
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Избранное дерева задач подсистемы; успех оболочка видит по FavoriteInfo узла.
	/// </summary>
	public class FavoriteTreeProvider : ISubsystemFavoriteTreeProvider
	{
		private readonly IFavoriteStorage _storage;

		public FavoriteTreeProvider(IFavoriteStorage storage)
		{
			_storage = storage;
		}

		/// <summary>
		/// FavoriteInfo receives the stored entry, whether it was newly created or already present.
		/// </summary>
		public void Add(NavigationNodeContext nodeContext)
		{
			((SubsystemNavigationNodeContext)nodeContext).FavoriteInfo = _storage.Add(nodeContext.NodeId);
		}

		public void Remove(NavigationNodeContext nodeContext)
		{
			_storage.Remove(nodeContext.NodeId);
			((SubsystemNavigationNodeContext)nodeContext).FavoriteInfo = null;
		}

		/// <summary>
		/// Nodes without FavoriteInfo are not written, and the storage ignores nodes it holds no
		/// entry for.
		/// </summary>
		public void Update(NavigationNodeContext nodeContext)
		{
			if (nodeContext.FavoriteInfo != null)
				_storage.Save(nodeContext.NodeId, nodeContext.FavoriteInfo);
		}

		/// <summary>
		/// Changes only the context in memory; the note reaches the file on a later Update.
		/// </summary>
		public void SetNote(NavigationNodeFavoriteInfoContext favoriteContext, string note)
		{
			((FavoriteInfoContext)favoriteContext).UserNotes = note;
		}
	}
}
