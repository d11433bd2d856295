// Stand-in for Enterprise Library 3.x Common's ObjectBuilder part (Microsoft.Practices.EnterpriseLibrary.Common.
// Configuration.ObjectBuilder): a configuration class names its assembler, and the object is built by an ObjectBuilder
// v1 chain whose strategy hands the builder context to that assembler.
using System;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder
{
    public interface IAssembler<TObject, TConfiguration>
    {
        TObject Assemble(IBuilderContext context, TConfiguration objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AssemblerAttribute : Attribute
    {
        public AssemblerAttribute(Type assemblerType)
        {
            AssemblerType = assemblerType;
        }

        public Type AssemblerType { get; private set; }
    }

    /// <summary>Caches nothing here; passed on to the assemblers as in the library.</summary>
    public class ConfigurationReflectionCache
    {
    }

    /// <summary>Builds the object for a configuration instance through the assembler its class names.</summary>
    public static class AssemblerBasedObjectFactory<TObject, TConfiguration> where TConfiguration : class
    {
        public static TObject Create(TConfiguration objectConfiguration, IConfigurationSource configurationSource)
        {
            Builder builder = new Builder();
            builder.Strategies.Add(new AssembleStrategy(objectConfiguration, configurationSource), BuilderStage.Creation);
            return (TObject)builder.BuildUp(new Locator(), typeof(TObject), null, null);
        }

        private sealed class AssembleStrategy : BuilderStrategy
        {
            private readonly TConfiguration configuration;
            private readonly IConfigurationSource source;

            public AssembleStrategy(TConfiguration configuration, IConfigurationSource source)
            {
                this.configuration = configuration;
                this.source = source;
            }

            public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
            {
                AssemblerAttribute attribute = (AssemblerAttribute)Attribute.GetCustomAttribute(configuration.GetType(), typeof(AssemblerAttribute));
                if (attribute == null)
                    throw new System.Configuration.ConfigurationErrorsException("No assembler is named for " + configuration.GetType().FullName + ".");
                IAssembler<TObject, TConfiguration> assembler = (IAssembler<TObject, TConfiguration>)Activator.CreateInstance(attribute.AssemblerType);
                return base.BuildUp(context, typeToBuild, assembler.Assemble(context, configuration, source, new ConfigurationReflectionCache()), idToBuild);
            }
        }
    }
}
