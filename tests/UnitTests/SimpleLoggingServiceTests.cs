/*
 * Checks that SimpleLoggingService takes its level from an "-instrlevel:" argument, where 2 gives
 * Info and no argument gives BusinessLogic. More detailed entries are dropped with id 0, kept
 * entries get a positive id, and a BusinessLogic entry written through the overload without an id
 * output throws.
 */
using System;
using CommonComponents.Instrumentation;
using CommonComponents.Instrumentation.Library;
using Xunit;

namespace UnitTests
{
	public class SimpleLoggingServiceTests
	{
		[Fact]
		public void LevelFromArgsFiltersEntriesAndFirstLevelNeedsAnEventId()
		{
			var logger = SimpleLoggingService.CreateFromArgs("UnitTests", new[] { "app.exe", "-instrlevel:2" });
			Assert.Equal(InstrumentationLevel.Info, logger.Level);

			long id;
			logger.Write(new LogEntry(1, "title", "too detailed") { Level = InstrumentationLevel.Trace }, out id);
			Assert.Equal(0, id);

			logger.Write(new LogEntry(1, "title", "kept") { Level = InstrumentationLevel.Important }, out id);
			Assert.True(id > 0);

			Assert.Throws<ArgumentException>(() => logger.Write(new LogEntry(1, "title", "no event id") { Level = InstrumentationLevel.BusinessLogic }));
			Assert.Equal(InstrumentationLevel.BusinessLogic, SimpleLoggingService.CreateFromArgs("UnitTests", new string[0]).Level);
		}
	}
}
