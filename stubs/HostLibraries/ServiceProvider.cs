// Stand-in for the host's service provider: one registry of services keyed by interface GUID,
// shared by every instance, as the host has one provider.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.Common.ServiceProvider
{
    [Guid("9aa61a2f-888c-4a19-b65c-af6f4c0c5de4")]
    public class ServiceProvider
    {
        private static readonly Dictionary<Guid, object> s_Services = new Dictionary<Guid, object>();

        public object GetService(Guid serviceId)
        {
            object service;
            s_Services.TryGetValue(serviceId, out service);
            return service;
        }

        public void RegisterService(object service, Guid serviceId)
        {
            s_Services[serviceId] = service;
        }
    }
}
