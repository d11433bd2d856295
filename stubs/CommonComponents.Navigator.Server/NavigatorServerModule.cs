// Stand-in for the navigator server's host module: the templates engine with the template files of host
// "navigator" (folder "Templates" beside this assembly), the query engine over the host's DAL, and the
// server navigator service that NavigatorPublicator hands on to.
using System;
using System.IO;
using CommonComponents.Dal;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using CommonComponents.Templates;
using CommonComponents.Templates.Query;

namespace CommonComponents.Navigator.Server
{
	public sealed class NavigatorServerModule : IServerModule
	{
		public void AddServices(IApplicationHost host)
		{
		}

		public void Load(IApplicationHost host)
		{
			var engine = new TemplateEngineBase();
			engine.AddHost("navigator");
			var reader = new FileTemplateReader("npublicator", Path.Combine(Path.GetDirectoryName(typeof(NavigatorServerModule).Assembly.Location), "Templates"));
			engine.RegisterReaderInMultipleHost(reader);
			var queries = new QueryEngineService(host.Services.Resolve<IDalEngineQueryTmptService>(), engine, host.Services.Resolve<ILoggerService>());
			host.Services.Add<IServerNavigatorService>(new ServerNavigatorService(engine, queries, reader));
		}
	}
}
