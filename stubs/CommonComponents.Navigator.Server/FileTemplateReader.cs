// Stand-in for the navigator server's template store: reads the containers of host "navigator" from
// <folder>/<ContainerType>_<ContainerName>_<Version>.xml.
using System;
using System.IO;
using CommonComponents.Shared;
using CommonComponents.Templates;

namespace CommonComponents.Navigator.Server
{
	public sealed class FileTemplateReader : TemplateReaderBase
	{
		readonly string folder;

		public FileTemplateReader(string schemaName, string folder) : base(schemaName)
		{
			this.folder = folder;
		}

		public override bool CanSupportHost(string hostName)
		{
			return hostName == "navigator";
		}

		public override TextReader CreateTextReader(PolicyContainer policyContainer, TemplateAddress address)
		{
			return File.OpenText(Path.Combine(folder, string.Format("{0}_{1}_{2}.xml", address.ContainerType, address.ContainerName, address.ContainerVersion)));
		}
	}
}
