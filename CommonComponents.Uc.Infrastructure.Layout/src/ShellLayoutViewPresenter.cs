using System.Windows.Forms;
using CommonComponents.Uc.Cab;
using CommonComponents.Uc.Infrastructure.Interface;
using Infragistics.Practices.CompositeUI;
using Infragistics.Practices.CompositeUI.UIElements;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Practices.CompositeUI.SmartParts;

namespace CommonComponents.Uc.Infrastructure.Layout
{
	/// <summary>
	///  　シェルレイアウトビュープレゼンター
	/// </summary>
	public class ShellLayoutViewPresenter : Presenter<ShellLayoutView>
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ShellLayoutViewPresenter()
		{
		}
	}
}
