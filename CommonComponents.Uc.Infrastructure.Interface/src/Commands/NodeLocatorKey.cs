using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
	/// <summary>
	/// Serves as a potential key value for the location of a <see cref="IExtendableModuleController"/> interface node.
	/// </summary>
	public sealed class NodeLocatorKey
	{
		private Guid id;
		private string name;

		/// <summary>
		/// Creates a <see cref="T:NodeLocatorKey"/> instance.
		/// </summary>
		public NodeLocatorKey(Guid id, string name)
		{
			this.id = id;
			this.name = name;
		}

		/// <summary>
		/// Gets the node name.
		/// </summary>
		public string Name => this.name;

		/// <summary>
		/// Gets the smartpart info id.
		/// </summary>
		/// <value>The smartpartinfo id.</value>
		public Guid Id => this.id;

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/>, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is NodeLocatorKey target))
			{
				return false;
			}

			// Both the id and the name must match; names compare ordinally with case, and two null
			// names count as equal.
			return Equals(this.id, target.id) && Equals(this.name, target.name);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			int thisHashCode = this.id.GetHashCode();
			// A null name hashes to 0, so equal keys give equal hashes and the hash stays
			// consistent with Equals.
			int stringHashCode = this.name == null ? 0 : this.name.GetHashCode();
			// XOR combines the two hashes, so different id and name pairs can collide; equality is
			// still decided by Equals.
			return thisHashCode ^ stringHashCode;
		}
	}
}
