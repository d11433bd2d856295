using System.Drawing;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
	/// <summary>
	/// Class for UcRibbonAppearance.
	/// </summary>
	public sealed class UcRibbonAppearanceData
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UcRibbonAppearanceData()
		{
		}

		/// <summary>
		/// Key.
		/// </summary>
		public string Key
		{
			// Plain data holder; the type has no validation and every property defaults to null,
			// zero or the default enum value.
			get; set;
		}

		/// <summary>
		/// AlphaLevel.
		/// </summary>
		public short AlphaLevel
		{
			// No range is enforced on AlphaLevel.
			get; set;
		}

		/// <summary>
		/// BackColor.
		/// </summary>
		public Color BackColor
		{
			get; set;
		}

		/// <summary>
		/// BackColor2.
		/// </summary>
		public Color BackColor2
		{
			get; set;
		}

		/// <summary>
		/// BackColorAlpha.
		/// </summary>
		public UcRibbonAppearanceAlpha BackColorAlpha
		{
			get; set;
		}

		/// <summary>
		/// BackColorDisabled.
		/// </summary>
		public Color BackColorDisabled
		{
			get; set;
		}

		/// <summary>
		/// BackColorDisabled2.
		/// </summary>
		public Color BackColorDisabled2
		{
			get; set;
		}

		/// <summary>
		/// BackGradientAlignment.
		/// </summary>
		public UcRibbonAppearanceGradientAlignment BackGradientAlignment
		{
			get; set;
		}

		/// <summary>
		/// BackGradientStyle.
		/// </summary>
		public UcRibbonAppearanceGradientStyle BackGradientStyle
		{
			get; set;
		}

		/// <summary>
		/// BorderAlpha.
		/// </summary>
		public UcRibbonAppearanceAlpha BorderAlpha
		{
			get; set;
		}

		/// <summary>
		/// BorderColor.
		/// </summary>
		public Color BorderColor
		{
			get; set;
		}

		/// <summary>
		/// BorderColor2.
		/// </summary>
		public Color BorderColor2
		{
			get; set;
		}

		/// <summary>
		/// BorderColor3DBase.
		/// </summary>
		public Color BorderColor3DBase
		{
			get; set;
		}

		/// <summary>
		/// Cursor.
		/// </summary>
		public Cursor Cursor
		{
			get; set;
		}

		/// <summary>
		/// ForeColor.
		/// </summary>
		public Color ForeColor
		{
			get; set;
		}

		/// <summary>
		/// ForeColorDisabled.
		/// </summary>
		public Color ForeColorDisabled
		{
			get; set;
		}

		/// <summary>
		/// ForegroundAlpha.
		/// </summary>
		public UcRibbonAppearanceAlpha ForegroundAlpha
		{
			get; set;
		}

		/// <summary>
		/// Image.
		/// </summary>
		public object Image
		{
			// Typed as object, unlike ImageBackground, so any value is accepted without a type
			// check.
			get; set;
		}

		/// <summary>
		/// ImageAlpha.
		/// </summary>
		public UcRibbonAppearanceAlpha ImageAlpha
		{
			get; set;
		}

		/// <summary>
		/// ImageBackground.
		/// </summary>
		public Image ImageBackground
		{
			get; set;
		}

		/// <summary>
		/// ImageBackgroundAlpha.
		/// </summary>
		public UcRibbonAppearanceAlpha ImageBackgroundAlpha
		{
			get; set;
		}

		/// <summary>
		/// ImageBackgroundDisabled.
		/// </summary>
		public Image ImageBackgroundDisabled
		{
			get; set;
		}
	}
}
