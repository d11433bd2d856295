/*
 * Stores the user's favorite task-tree nodes of one subsystem in an XML file in the assembly's
 * per-user isolated storage. Every operation loads the whole file, changes the element of the
 * given node and writes the whole file back; there is no cache, so the file is the only shared
 * state. Add, Remove and Save hold a lock across the load and the store, so two writers using this
 * instance do not overwrite each other's changes. FavoriteInfoContext exposes the context's
 * properties with public setters, so the storage and the tree provider can fill and edit it.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Linq;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Избранные узлы дерева задач подсистемы.
	/// </summary>
	public interface IFavoriteStorage
	{
		/// <summary>
		/// null, если узел не в избранном.
		/// </summary>
		NavigationNodeFavoriteInfoContext GetFavoriteContext(Guid nodeId);

		NavigationNodeFavoriteInfoContext Add(Guid nodeId);

		void Remove(Guid nodeId);

		void Save(Guid nodeId, NavigationNodeFavoriteInfoContext favoriteContext);
	}

	[Serializable]
	public class FavoriteInfoContext : NavigationNodeFavoriteInfoContext
	{
		public new Guid FavoriteId { get { return base.FavoriteId; } set { base.FavoriteId = value; } }
		public new string UserNotes { get { return base.UserNotes; } set { base.UserNotes = value; } }
		public new int OrderId { get { return base.OrderId; } set { base.OrderId = value; } }
		public new bool IsExpanded { get { return base.IsExpanded; } set { base.IsExpanded = value; } }
	}

	/// <summary>
	/// Избранное пользователя в изолированном хранилище, файл "&lt;подсистема&gt;-Favorites.xml":
	/// по элементу Favorite (NodeId, FavoriteId, OrderId, IsExpanded, текст - заметка) на узел.
	/// </summary>
	public class FavoriteStorage : IFavoriteStorage
	{
		private readonly string _fileName;
		private readonly object _lock = new object();

		public FavoriteStorage(string subsystemName)
		{
			// One file per subsystem, with the subsystem name used as given in the file name.
			_fileName = subsystemName + "-Favorites.xml";
		}

		public NavigationNodeFavoriteInfoContext GetFavoriteContext(Guid nodeId)
		{
			// Reads without taking the lock; a node with no element yields null.
			XElement element = Find(Load(), nodeId);
			if (element == null)
				return null;
			return new FavoriteInfoContext
			{
				FavoriteId = (Guid)element.Attribute("FavoriteId"),
				OrderId = (int)element.Attribute("OrderId"),
				IsExpanded = (bool)element.Attribute("IsExpanded"),
				UserNotes = element.Value
			};
		}

		public NavigationNodeFavoriteInfoContext Add(Guid nodeId)
		{
			lock (_lock)
			{
				XElement root = Load();
				// Adding a node that is already present keeps its existing element and values, and
				// the file is written either way.
				if (Find(root, nodeId) == null)
					root.Add(new XElement("Favorite", new XAttribute("NodeId", nodeId), new XAttribute("FavoriteId", Guid.NewGuid()),
						new XAttribute("OrderId", root.Elements().Count()), new XAttribute("IsExpanded", false)));
				Store(root);
			}
			// The returned context is read back from the stored file, so it reflects the saved
			// values.
			return GetFavoriteContext(nodeId);
		}

		public void Remove(Guid nodeId)
		{
			lock (_lock)
			{
				XElement root = Load();
				XElement element = Find(root, nodeId);
				if (element != null)
					element.Remove();
				Store(root);
			}
		}

		public void Save(Guid nodeId, NavigationNodeFavoriteInfoContext favoriteContext)
		{
			lock (_lock)
			{
				XElement root = Load();
				XElement element = Find(root, nodeId);
				// A node with no entry is left alone and no file is written; FavoriteId and NodeId
				// are never rewritten here.
				if (element == null)
					return;
				element.SetAttributeValue("OrderId", favoriteContext.OrderId);
				element.SetAttributeValue("IsExpanded", favoriteContext.IsExpanded);
				// Null notes are stored as empty text, so they read back as an empty string, not
				// as null.
				element.Value = favoriteContext.UserNotes ?? "";
				Store(root);
			}
		}

		private static XElement Find(XElement root, Guid nodeId)
		{
			// Every Favorite element needs a NodeId attribute, because the cast throws on a
			// missing one.
			return root.Elements("Favorite").FirstOrDefault(e => (Guid)e.Attribute("NodeId") == nodeId);
		}

		private XElement Load()
		{
			IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForAssembly();
			// No file yet means an empty root, so reads made before the first write see no
			// favorites.
			if (!storage.FileExists(_fileName))
				return new XElement("Favorites");
			using (var stream = new IsolatedStorageFileStream(_fileName, FileMode.Open, FileAccess.Read, storage))
				return XElement.Load(stream);
		}

		private void Store(XElement root)
		{
			// FileMode.Create truncates an existing file, so the stored file holds exactly the
			// given root.
			using (var stream = new IsolatedStorageFileStream(_fileName, FileMode.Create, IsolatedStorageFile.GetUserStoreForAssembly()))
				root.Save(stream);
		}
	}
}
