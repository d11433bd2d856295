/*
 * Translates between the integer log levels 1 to 4 and the InstrumentationLevel values Verbose,
 * Normal, Important and Critical, in both directions. LogWriterAdapter uses it for level checks
 * and for the level of written entries.
 */
namespace CommonComponents.GenericHost.Utility.Instrumentation.Adapters
{
	using System;
	using global::CommonComponents.Instrumentation;

	/// <summary>
	/// Конвертер для использования CommonComponents.GenericHost первого поколения внутри CommonComponents.GenericHost второго поколения.
	/// </summary>
	internal static class InstrumentationLevelConverter
	{
		/// <summary>
		/// The two overloads are inverses: for example, 3 becomes Important and back. Any other
		/// input, such as 0 or 5, throws ArgumentOutOfRangeException.
		/// </summary>
		public static InstrumentationLevel Convert(int level)
		{
			switch (level)
			{
				case 1:
					return InstrumentationLevel.Verbose;
				case 2:
					return InstrumentationLevel.Normal;
				case 3:
					return InstrumentationLevel.Important;
				case 4:
					return InstrumentationLevel.Critical;
				default:
					throw new ArgumentOutOfRangeException("level");
			}
		}

		public static int Convert(InstrumentationLevel level)
		{
			switch (level)
			{
				case InstrumentationLevel.Verbose:
					return 1;
				case InstrumentationLevel.Normal:
					return 2;
				case InstrumentationLevel.Important:
					return 3;
				case InstrumentationLevel.Critical:
					return 4;
				default:
					throw new ArgumentOutOfRangeException("level");
			}
		}
	}
}
