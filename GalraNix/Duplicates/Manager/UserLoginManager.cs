/*
 * Declares three public events typed by host-library handler delegates and an empty static method;
 * no code here raises them.
 */
using CyriTo;

namespace GalraNix.Manager
{
    public class UserLoginManager
    {
        public static void InstanceControl()
        {
        }

        public event AllServicesCompletedEventHandler allServicesCompletedEvent;
        public event ServiceCompletedEventHandler servicesStartEvent;
        public event ServiceErrorEventHandler errorEvent;
    }
}
