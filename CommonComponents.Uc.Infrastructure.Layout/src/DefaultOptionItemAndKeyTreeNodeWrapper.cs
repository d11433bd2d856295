namespace CommonComponents.Uc.Infrastructure.Layout
{
	using System.Windows.Forms;
	using CommonComponents.Uc.Infrastructure.Interface.Contexts;

	/// <summary>
	/// Враппер для опции по умолчанию,
	/// который позволяет использовать дерево для
	/// выбора опции по умолчанию
	/// </summary>
	public class DefaultOptionItemAndKeyTreeNodeWrapper : TreeNode
	{
		#region Свойства

		private string key;
		/// <summary>
		/// Возвращает значение ключа
		/// </summary>
		public string Key { get { return key; } }

		private IDefaultOptionItem item;
		/// <summary>
		/// Возвращает значение опции по умолчанию
		/// </summary>
		public IDefaultOptionItem Item { get { return item; } }
		#endregion

		#region Конструктор

		/// <summary>
		/// Создает объект со значениями по умолчанию
		/// </summary>
		/// <param name="key">Ключ</param>
		/// <param name="item">Опция по умолчанию</param>
		public DefaultOptionItemAndKeyTreeNodeWrapper(string key, IDefaultOptionItem item)
			: base(item.UfName)
		{
			this.key = key;
			this.item = item;
		}

		#endregion
	}
}
