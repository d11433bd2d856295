/*
 * Value type describing one service to register: its name, the type to create, the type to
 * register it as, and whether it is added on demand.
 */
namespace CommonComponents.GenericHost
{
    public struct ServiceSetup
    {
        public string Name
        {
            get;
            set;
        }

        public string InstanceTypeName
        {
            get;
            set;
        }

        public string RegisterAsTypeName
        {
            get;
            set;
        }

        public bool AddOnDemand
        {
            get;
            set;
        }
    }
}
