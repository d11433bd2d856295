using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Library.UI
{
	/// <summary>
	/// Рабочее пространство окон, принадлежащих форме оболочки; окна настраиваются по
	/// <see cref="Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo"/> (см. <see cref="WindowWorkspaceSetting"/>).
	/// </summary>
	public class WindowWorkspace : Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace
	{
		public WindowWorkspace(Form owner)
			: base(owner)
		{
		}
	}
}
