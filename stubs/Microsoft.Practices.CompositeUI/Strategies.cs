// Stand-in for CAB's builder strategies (Microsoft.Practices.CompositeUI): constructor, property and method
// injection ([InjectionConstructor], [ServiceDependency], [CreateNew], [InjectionMethod]; unmarked parameters
// resolved by type), [CommandHandler] wiring, the controls' smart parts and workspaces, and OnBuiltUp.
// The WorkItem that builds is read from the locator under DependencyResolutionLocatorKey(typeof(WorkItem), null).
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    internal static class Injection
    {
        public static WorkItem GetWorkItem(IBuilderContext context)
        {
            return context.Locator.Get<WorkItem>(new DependencyResolutionLocatorKey(typeof(WorkItem), null));
        }

        public static object Create(WorkItem workItem, Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo constructor = Array.Find(constructors, delegate(ConstructorInfo c) { return c.IsDefined(typeof(InjectionConstructorAttribute), false); });
            if (constructor == null)
                constructor = constructors.Length == 1 ? constructors[0] : type.GetConstructor(Type.EmptyTypes);
            if (constructor == null)
                throw new InvalidOperationException(string.Format("The type {0} has no constructor the builder can use.", type));
            return Invoke(constructor, null, Resolve(workItem, constructor.GetParameters()));
        }

        public static object[] Resolve(WorkItem workItem, ParameterInfo[] parameters)
        {
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                values[i] = Resolve(workItem, parameters[i].ParameterType, parameters[i]);
            return values;
        }

        /// <summary>[CreateNew]: a new object in the WorkItem; a WorkItem type: the nearest such WorkItem from here up;
        /// otherwise the service of that type. Only [ServiceDependency] makes a missing one an error.</summary>
        public static object Resolve(WorkItem workItem, Type type, ICustomAttributeProvider target)
        {
            if (target.IsDefined(typeof(CreateNewAttribute), false))
                return workItem.Items.AddNew(type, null);
            // Only the attribute's presence counts here, so a marked member is always required and
            // is looked up by its declared type; CAB's ServiceDependency also has Required and
            // Type settings, which this stub ignores.
            bool required = target.IsDefined(typeof(ServiceDependencyAttribute), false);
            if (typeof(WorkItem).IsAssignableFrom(type))
            {
                for (WorkItem candidate = workItem; candidate != null; candidate = candidate.Parent)
                    if (type.IsInstanceOfType(candidate))
                        return candidate;
                if (required)
                    throw new InvalidOperationException(string.Format("No WorkItem of type {0} contains the WorkItem {1}.", type, workItem.ID));
                return null;
            }
            return workItem.Services.Get(type, required);
        }

        public static object Invoke(MethodBase method, object target, object[] arguments)
        {
            try
            {
                ConstructorInfo constructor = method as ConstructorInfo;
                return constructor != null ? constructor.Invoke(arguments) : method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    internal sealed class PropertyInjectionStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = Injection.GetWorkItem(context);
            foreach (PropertyInfo property in existing.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (property.CanWrite && (property.IsDefined(typeof(ServiceDependencyAttribute), true) || property.IsDefined(typeof(CreateNewAttribute), true)))
                    property.SetValue(existing, Injection.Resolve(workItem, property.PropertyType, property), null);
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    internal sealed class MethodInjectionStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = Injection.GetWorkItem(context);
            foreach (MethodInfo method in existing.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if (method.IsDefined(typeof(InjectionMethodAttribute), true))
                    Injection.Invoke(method, existing, Injection.Resolve(workItem, method.GetParameters()));
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    /// <summary>Each [CommandHandler("name")] method becomes a handler of the WorkItem's command of that name (created when absent).</summary>
    internal sealed class CommandHandlerStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = Injection.GetWorkItem(context);
            for (Type type = existing.GetType(); type != null; type = type.BaseType)
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    foreach (CommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(CommandHandlerAttribute), false))
                    {
                        Command command = workItem.Commands[attribute.CommandName] ?? workItem.Commands.AddNew<Command>(attribute.CommandName);
                        command.AddHandler((EventHandler)Delegate.CreateDelegate(typeof(EventHandler), existing, method));
                    }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    /// <summary>A control's [SmartPart] and workspace children, and its workspace components (fields), are added to
    /// the WorkItem; a workspace is registered in Workspaces under its WorkspaceName, or its control Name.</summary>
    internal sealed class ControlStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = Injection.GetWorkItem(context);
            Control control = existing as Control;
            if (control != null)
            {
                // This stub only walks the children present at build-up, unlike CAB's control
                // strategy, which also follows ControlAdded and ControlRemoved so that smart parts
                // added or removed later join or leave the WorkItem.
                AddChildren(workItem, control);
                for (Type type = existing.GetType(); type.Assembly != typeof(Control).Assembly; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        IWorkspace component = field.GetValue(existing) as IWorkspace;
                        if (component != null && !workItem.IsBuilt(component))
                            workItem.Items.Add(component);
                    }
            }
            IWorkspace workspace = existing as IWorkspace;
            if (workspace != null)
            {
                PropertyInfo nameProperty = existing.GetType().GetProperty("WorkspaceName", typeof(string));
                string name = nameProperty != null ? (string)nameProperty.GetValue(existing, null) : control != null ? control.Name : null;
                if (!string.IsNullOrEmpty(name) && !workItem.Workspaces.Contains(name))
                    workItem.Workspaces.Add(workspace, name);
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        private static void AddChildren(WorkItem workItem, Control parent)
        {
            Control[] children = new Control[parent.Controls.Count];
            parent.Controls.CopyTo(children, 0);
            foreach (Control child in children)
            {
                if (child is IWorkspace || child.GetType().IsDefined(typeof(SmartPartAttribute), true))
                {
                    if (!workItem.IsBuilt(child))
                        workItem.Items.Add(child);
                }
                else
                    AddChildren(workItem, child);
            }
        }
    }

    internal sealed class BuiltUpStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            // This stub tells only WorkItems that they were built, unlike CAB's builder-aware
            // strategy, which calls OnBuiltUp on any object that implements IBuilderAware.
            WorkItem workItem = existing as WorkItem;
            if (workItem != null)
                workItem.OnBuiltUp(idToBuild);
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }
}
