/*
 * Immutable description of a category: an integer id, a caption, and optionally a resource manager
 * name and the names of a small and a large image. Three constructors take progressively fewer
 * values. Each one rejects null or empty strings for exactly the values it takes and leaves the
 * others null. Setters are private, so the values are fixed once the object is built, and the
 * class is marked serializable.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates
{
	[Serializable]
	public class CategoryInfo
	{
		/// <summary>
		/// Full form: all four strings are required. Checks run in parameter order, so when several
		/// are empty the exception names the first of caption, resourceManagerName, smallImageName,
		/// largeImageName.
		/// </summary>
		public CategoryInfo(int id, string caption, string resourceManagerName, string smallImageName, string largeImageName)
		{
			if (string.IsNullOrEmpty(caption))
				throw new ArgumentException("caption is null or empty.", "caption");

			if (string.IsNullOrEmpty(resourceManagerName))
				throw new ArgumentException("resourceManagerName is null or empty.", "resourceManagerName");

			if (string.IsNullOrEmpty(smallImageName))
				throw new ArgumentException("smallImageName is null or empty.", "smallImageName");

			if (string.IsNullOrEmpty(largeImageName))
				throw new ArgumentException("largeImageName is null or empty.", "largeImageName");

			this.LargeImageName = largeImageName;
			this.SmallImageName = smallImageName;
			this.ResourceManagerName = resourceManagerName;
			this.Caption = caption;
			// Id is not range-checked; zero and negative values are accepted as given.
			this.Id = id;
		}

		/// <summary>
		/// Form without a large image: LargeImageName stays null, so code reading it must handle
		/// null.
		/// </summary>
		public CategoryInfo(int id, string caption, string resourceManagerName, string smallImageName)
		{
			if (string.IsNullOrEmpty(caption))
				throw new ArgumentException("caption is null or empty.", "caption");

			if (string.IsNullOrEmpty(resourceManagerName))
				throw new ArgumentException("resourceManagerName is null or empty.", "resourceManagerName");

			if (string.IsNullOrEmpty(smallImageName))
				throw new ArgumentException("smallImageName is null or empty.", "smallImageName");

			this.SmallImageName = smallImageName;
			this.ResourceManagerName = resourceManagerName;
			this.Caption = caption;
			this.Id = id;
		}

		/// <summary>
		/// Minimal form: only caption and small image are required, and both ResourceManagerName
		/// and LargeImageName stay null.
		/// </summary>
		public CategoryInfo(int id, string caption, string smallImageName)
		{
			if (string.IsNullOrEmpty(caption))
				throw new ArgumentException("caption is null or empty.", "caption");

			if (string.IsNullOrEmpty(smallImageName))
				throw new ArgumentException("smallImageName is null or empty.", "smallImageName");

			this.SmallImageName = smallImageName;
			this.Caption = caption;
			this.Id = id;
		}

		#region properties

		/// <summary>
		/// Идентификатор категории.
		/// </summary>
		public int Id { get; private set; }
		/// <summary>
		/// Заголовок категории.
		/// </summary>
		public string Caption { get; private set; }
		/// <summary>
		/// Цвет категории.
		/// </summary>
		public string Color { get; private set; }
		/// <summary>
		/// Имя менеджера ресурсов.
		/// </summary>
		public string ResourceManagerName { get; private set; }
		/// <summary>
		/// Имя мальнького значка.
		/// </summary>
		public string SmallImageName { get; private set; }
		/// <summary>
		/// Имя большого значка.
		/// </summary>
		public string LargeImageName { get; private set; }

		#endregion properties
	}
}
