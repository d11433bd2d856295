/*
 * Value policy carrying a dump folder path, which PolicyValue returns; a null or empty path throws
 * at construction, so the value is never empty.
 */
using CommonComponents.Shared;
using System.ComponentModel.Design;

namespace CommonComponents.Templates.TemplateEngine.Policies
{
	public sealed class SaveExecutionDump : IValuePolicy<string>
	{
		public SaveExecutionDump(string dumpFolder)
		{
			if (string.IsNullOrEmpty(dumpFolder))
				throw new System.ArgumentNullException("dumpFolder");

			DumpFolder = dumpFolder;
		}

		#region properties

		public string DumpFolder { get; private set; }

		#endregion (properties)

		#region IValuePolicy<string> Members

		public string PolicyValue
		{
			get { return DumpFolder; }
		}

		#endregion (IValuePolicy<string> Members)
	}
}
