using System.Text;

namespace GARVANEX.Common.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("GARVANEX.Common.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ActivityTracerStartMessage
        {
            get { return ResourceManager.GetString("ActivityTracerStartMessage", resourceCulture); }
        }

        internal static string ActivityTracerStopMessage
        {
            get { return ResourceManager.GetString("ActivityTracerStopMessage", resourceCulture); }
        }

        internal static string ArgumentCollectionMustNotBeEmpty
        {
            get { return ResourceManager.GetString("ArgumentCollectionMustNotBeEmpty", resourceCulture); }
        }

        internal static string CannotResolveServiceExceptionHostNotInitialized
        {
            get { return ResourceManager.GetString("CannotResolveServiceExceptionHostNotInitialized", resourceCulture); }
        }

        internal static string CannotResolveServiceExceptionServiceNotRegistered
        {
            get { return ResourceManager.GetString("CannotResolveServiceExceptionServiceNotRegistered", resourceCulture); }
        }

        internal static string CheckAssertFailed
        {
            get { return ResourceManager.GetString("CheckAssertFailed", resourceCulture); }
        }

        internal static string TraceCategory
        {
            get { return ResourceManager.GetString("TraceCategory", resourceCulture); }
        }
    }
}
