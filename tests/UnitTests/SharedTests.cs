/*
 * Tests two parts of the shared library: data contexts and strategy chains. DataContextTests check
 * item lookup through parent contexts, the read-only wrapper's option-controlled refusals, and
 * read-only items with their views. StrategyChainTests build a chain from classes whose methods
 * are marked as pre- or post-handlers of an event, bind the chain to an event name in a direction,
 * and apply the event. Each handler appends its name to the list passed as the event's existing
 * object, so the call order can be compared.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;
using Xunit;

namespace UnitTests
{
	public class DataContextTests
	{
		[Fact]
		public void ItemsAreFoundThroughParentContextsUnlessLocalOnlyOrShadowed()
		{
			var parent = new DataContextHelper(new DataContext("parent"));
			parent.Add("user", "admin");
			parent.Add("timeout", 30);
			var child = new DataContextHelper(parent.CreateChildContext("child"));
			child.Add("timeout", 5);

			// "user" exists only in the parent yet is found through the child; the child's own
			// "timeout" of 5 hides the parent's 30.
			Assert.Equal("admin", child.GetContextItemValue<string>("user"));
			Assert.Equal(5, child.GetContextItemValue<int>("timeout"));
			string value;
			// The true flag limits the lookup to the child's own items, so the parent's "user" is
			// not found and GetItem throws.
			Assert.False(child.TryGetContextItemValue("user", true, out value));
			Assert.Throws<KeyNotFoundException>(() => child.GetItem("user", true));

			// Acquire finds the parent's item instead of adding a local one.
			child.Acquire<string>("user").ContextItemValue = "guest";
			Assert.Equal("guest", parent.GetContextItemValue<string>("user"));
			Assert.False(child.Contains("user", true));
			// With the true flag, Acquire adds a local item because the child has no "retries"
			// item, so its value starts at the int default of 0.
			Assert.Equal(0, child.Acquire<int>("retries", true).ContextItemValue);
			Assert.True(child.Contains("retries", true));
		}

		[Fact]
		public void ReadOnlyWrapperRefusesWhatItsOptionsDenyAndHandsOutReadOnlyItems()
		{
			var inner = new DataContextHelper(new DataContext("inner"));
			var item = inner.Add("title", "first");
			// With only CanAddItem set, adds reach the wrapped context, while remove, clear and
			// creating a child throw ReadOnlyException.
			var wrapper = new DataContextRoWrapper(inner, new DataContextRoWrapperOptions { CanAddItem = true });

			wrapper.Add(new TypedDataContextItem<int>("count", 1));
			Assert.True(inner.Contains("count"));
			Assert.Throws<ReadOnlyException>(() => wrapper.Remove("title"));
			Assert.Throws<ReadOnlyException>(() => wrapper.Clear());
			Assert.Throws<ReadOnlyException>(() => wrapper.CreateChildContext("child"));

			// Items are handed out read-only, but they still show later changes made to the
			// wrapped item.
			var seen = wrapper.GetItem("title");
			Assert.True(seen.IsReadOnly);
			Assert.Throws<ReadOnlyException>(() => seen.ItemValue = "changed");
			item.ContextItemValue = "second";
			Assert.Equal("second", seen.ItemValue);

			// CanChangeItemValue on its own lets value writes reach the inner item but still
			// refuses adds.
			var writable = new DataContextRoWrapper(inner, new DataContextRoWrapperOptions { CanChangeItemValue = true });
			writable.GetItem("title").ItemValue = "third";
			Assert.Equal("third", item.ContextItemValue);
			Assert.Throws<ReadOnlyException>(() => writable.Add(new TypedDataContextItem<int>("other")));
		}

		[Fact]
		public void ReadOnlyItemRefusesWritesAndItsViewFollowsTheSource()
		{
			var fixedItem = new TypedDataContextItem<string>("login", "admin", true);
			Assert.Throws<ReadOnlyException>(() => fixedItem.ContextItemValue = "guest");
			// An item that is already read-only returns itself as its read-only view.
			Assert.Same(fixedItem, fixedItem.TypedReadOnly);

			var item = new TypedDataContextItem<int>("id", 1);
			// The view shows the source's current value but refuses writes.
			var view = item.TypedReadOnly;
			item.ContextItemValue = 2;
			Assert.Equal(2, view.ContextItemValue);
			Assert.Throws<ReadOnlyException>(() => view.ContextItemValue = 3);
		}
	}

	public class StrategyChainTests
	{
		/// <summary>
		/// The event the chain is bound to in CreateEventService and the one every test applies.
		/// </summary>
		const string EventName = "Test.Run";

		public class FirstStrategy
		{
			[PreHandler(EventName)]
			public void Pre(IStrategyContext context) { Log(context, "first.pre"); }

			[PostHandler(EventName)]
			public void Post(IStrategyContext context) { Log(context, "first.post"); }

			/// <summary>
			/// A handler for another event; it never appears in the logs, because only the applied
			/// event's handlers run.
			/// </summary>
			[PreHandler("Other.Event")]
			public void OtherPre(IStrategyContext context) { Log(context, "first.other"); }
		}

		public class SecondStrategy
		{
			/// <summary>
			/// Has no event name; the expected logs show it running for Test.Run, ahead of this
			/// class's named pre-handler.
			/// </summary>
			[PreHandler]
			public void AnyPre(IStrategyContext context) { Log(context, "second.any"); }

			[PreHandler(EventName)]
			public void Pre(IStrategyContext context) { Log(context, "second.pre"); }

			[PostHandler(EventName)]
			public void Post(IStrategyContext context) { Log(context, "second.post"); }
		}

		public class FailingStrategy
		{
			[PreHandler(EventName)]
			public void Pre(IStrategyContext context)
			{
				// Registers a recovery before throwing, so the chain's failure handling calls
				// Recover, which adds "recovered" to the same log.
				context.RecoveryStack.Add(new Recovery((List<string>)context.Existing));
				throw new InvalidOperationException("broken");
			}
		}

		/// <summary>
		/// Two pre-handlers for the same event in one class, which Build refuses.
		/// </summary>
		public class DuplicateStrategy
		{
			[PreHandler(EventName)]
			public void One(IStrategyContext context) { }

			[PreHandler(EventName)]
			public void Two(IStrategyContext context) { }
		}

		class Recovery : IRequiresRecovery
		{
			readonly List<string> log;
			public Recovery(List<string> log) { this.log = log; }
			public void Recover() { log.Add("recovered"); }
		}

		/// <summary>
		/// context.Existing is the object given to ApplyStrategyEvent; in these tests it is always
		/// a List&lt;string&gt;.
		/// </summary>
		static void Log(IStrategyContext context, string entry)
		{
			((List<string>)context.Existing).Add(entry);
		}

		/// <summary>
		/// Builds a chain named "chain" from the given types in their order, each through
		/// CompositeStrategyBuilder by its assembly-qualified name, then binds the event to that
		/// chain in the given direction.
		/// </summary>
		static StrategyEventService CreateEventService(ApplyDirection direction, params Type[] strategies)
		{
			var chainService = new StrategyChainService(new PolicyContainer(), new LogWriter(1));
			var chain = chainService.Acquire("chain");
			foreach (var type in strategies)
				chain.Add(CompositeStrategyBuilder.Build(type.AssemblyQualifiedName));
			var eventService = new StrategyEventService(chainService);
			eventService.AddBind(EventName, "chain", direction);
			return eventService;
		}

		[Fact]
		public void EventRunsPreHandlersForwardAndPostHandlersInReverse()
		{
			var service = CreateEventService(ApplyDirection.Forward, typeof(FirstStrategy), typeof(SecondStrategy));
			var log = new List<string>();

			// ApplyStrategyEvent returns the same existing object it was given.
			Assert.Same(log, service.ApplyStrategyEvent(EventName, service.CreatePolicyContainer(), log));
			// Pre-handlers run in chain order and post-handlers in reverse, so the second
			// strategy's post runs before the first's.
			Assert.Equal(new[] { "first.pre", "second.any", "second.pre", "second.post", "first.post" }, log);
		}

		[Fact]
		public void BackwardBindRunsTheChainFromItsEnd()
		{
			var service = CreateEventService(ApplyDirection.Backward, typeof(FirstStrategy), typeof(SecondStrategy));
			var log = new List<string>();

			service.ApplyStrategyEvent(EventName, service.CreatePolicyContainer(), log);
			// Backward starts from the chain's end: the second strategy's pre-handlers come first
			// and its post-handler comes last.
			Assert.Equal(new[] { "second.any", "second.pre", "first.pre", "first.post", "second.post" }, log);
		}

		[Fact]
		public void FailingHandlerRunsRecoveryAndNamesTheStrategy()
		{
			var service = CreateEventService(ApplyDirection.Forward, typeof(FirstStrategy), typeof(FailingStrategy));
			var log = new List<string>();

			var error = Assert.Throws<StrategyChainExecuteException>(
				() => service.ApplyStrategyEvent(EventName, service.CreatePolicyContainer(), log));
			// StrategyIndex 1 is FailingStrategy's position in the chain; first.pre ran before it,
			// and no post-handler ran after the failure.
			Assert.Equal(1, error.StrategyIndex);
			Assert.Contains("FailingStrategy", error.Message);
			Assert.Contains("broken", error.Message);
			Assert.Equal(new[] { "first.pre", "recovered" }, log);
		}

		[Fact]
		public void TwoHandlersOfOneEventAreRefused()
		{
			Assert.Throws<HandlerOverrideStrategyException>(
				() => CompositeStrategyBuilder.Build(typeof(DuplicateStrategy).AssemblyQualifiedName));
		}
	}
}
