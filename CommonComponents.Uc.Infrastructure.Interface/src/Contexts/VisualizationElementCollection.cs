/*
 * Keeps an ordered list of visualization elements that can also be looked up by ItemName. It does
 * this by wrapping a private KeyedCollection and forwarding every IList and ICollection operation
 * to it. Both constructors fill that store through InternalCollection, so the key rules that
 * govern later Add, Insert and indexer writes also apply to the initial elements. Each mutating
 * method also calls AddToHistory with an add or delete action for the affected element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Collection for use in the navigation context as NodeCollection .
	/// </summary>
	/// <remarks>This implements a <see cref="KeyedCollection{TKey,TItem}"/> where the keys are string values. The key is based on the <see cref="VisualizationElementBase.ItemName"/> property.</remarks>
	public class VisualizationElementCollection : IList<VisualizationElementBase>
	{
		#region Private Fields

		private VisualizationControllerCollection owner;
		private InternalCollection collection = null;

		#endregion Private Fields

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:VisualizationElementCollection"/> instance.
		/// </summary>
		public VisualizationElementCollection(IEnumerable<VisualizationElementBase> nodes)

		{
			// Null is rejected here rather than letting the foreach in InternalCollection fail
			// with a NullReferenceException.
			if (nodes == null)
			{
				throw new ArgumentNullException("nodes");
			}

			// Elements are added in enumeration order; a second element with the same non-null
			// ItemName makes the KeyedCollection throw ArgumentException, and construction fails.
			this.collection = new InternalCollection(nodes);
		}

		/// <summary>
		/// Creates a <see cref="T:VisualizationElementCollection"/> instance.
		/// </summary>
		public VisualizationElementCollection()
			: this(new VisualizationElementBase[0])
		{
		}

		#endregion Ctors

		#region Internal properties

		internal VisualizationControllerCollection Owner { get => this.owner; set => this.owner = value; }

		#endregion Internal properties

		private void AddToHistory(CollectionItemAction action, VisualizationElementBase item)
		{
		}

		#region IList<VisualizationElementBase> interface

		public int IndexOf(VisualizationElementBase item) => this.collection.IndexOf(item);

		/// <summary>
		/// KeyedCollection registers the ItemName during insertion, so a duplicate non-null name
		/// throws before AddToHistory runs; an index outside 0..Count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void Insert(int index, VisualizationElementBase item)
		{
			this.collection.Insert(index, item);
			this.AddToHistory(CollectionItemAction.add, item);
		}

		public void RemoveAt(int index)
		{
			// The element is read before removal because it is gone afterwards; an out-of-range
			// index throws on this read, before anything is removed.
			this.AddToHistory(CollectionItemAction.delete, this.collection[index]);
			this.collection.RemoveAt(index);
		}

		public VisualizationElementBase this[int index]
		{
			get => this.collection[index];

			// Replacing also swaps the key lookup: with ItemName "A" at index 0 and a new element
			// named "B", key "A" is dropped and "B" registered. If "B" already belongs to another
			// element, ArgumentException is thrown and the slot keeps its old element.
			set
			{
				this.AddToHistory(CollectionItemAction.delete, this.collection[index]);
				this.collection[index] = value;
				this.AddToHistory(CollectionItemAction.add, value);
			}
		}

		#endregion IList<VisualizationElementBase> interface

		#region ICollection<VisualizationElementBase> interface

		public void Add(VisualizationElementBase item)
		{
			this.collection.Add(item);
			this.AddToHistory(CollectionItemAction.add, item);
		}

		/// <summary>
		/// Items go in one at a time, so a duplicate ItemName partway through throws
		/// ArgumentException and leaves the earlier items added; a null sequence throws
		/// NullReferenceException.
		/// </summary>
		public void AddRange(IEnumerable<VisualizationElementBase> items)
		{
			foreach (VisualizationElementBase item in items)
			{
				this.collection.Add(item);
				this.AddToHistory(CollectionItemAction.add, item);
			}
		}

		public void Clear()
		{
			// Delete actions are reported for each element while they can still be enumerated,
			// before the store is emptied.
			foreach (VisualizationElementBase item in this.collection)
			{
				this.AddToHistory(CollectionItemAction.delete, item);
			}

			this.collection.Clear();
		}

		public bool Contains(VisualizationElementBase item) => this.collection.Contains(item);

		public void CopyTo(VisualizationElementBase[] array, int arrayIndex) => this.collection.CopyTo(array, arrayIndex);

		public int Count => this.collection.Count;

		public bool IsReadOnly => false;

		/// <summary>
		/// Removal matches by element equality rather than by ItemName, and returns false when
		/// nothing matched.
		/// </summary>
		public bool Remove(VisualizationElementBase item)
		{
			this.AddToHistory(CollectionItemAction.delete, item);
			return this.collection.Remove(item);
		}

		#endregion ICollection<VisualizationElementBase> interface

		#region IEnumerable<VisualizationElementBase> interface

		public IEnumerator<VisualizationElementBase> GetEnumerator() => this.collection.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.collection.GetEnumerator();

		#endregion IEnumerable<VisualizationElementBase> interface

		/// <summary>
		/// Derives lookup keys from ItemName. KeyedCollection skips indexing elements whose key is
		/// null, so several unnamed elements can coexist, while a null element makes GetKeyForItem
		/// throw NullReferenceException.
		/// </summary>
		private class InternalCollection : KeyedCollection<string, VisualizationElementBase>
		{
			#region Ctors

			public InternalCollection(IEnumerable<VisualizationElementBase> nodes)
			{
				foreach (VisualizationElementBase node in nodes)
				{
					this.Add(node);
				}
			}

			#endregion Ctors

			/// <summary>
			/// When implemented in a derived class, extracts the key from the specified element.
			/// </summary>
			/// <returns>
			/// The key for the specified element.
			/// </returns>
			/// <param name="item">The element from which to extract the key.</param>
			protected override string GetKeyForItem(VisualizationElementBase item) => item.ItemName;
		}
	}
}
