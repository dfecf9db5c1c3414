using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

/// <summary>
/// An installed Windows service.
/// </summary>
public sealed class ServiceInfo
{
    public string ServiceName { get; set; }

    public string DisplayName { get; set; }

    /// <summary>
    /// The installed services (the Windows service manager).
    /// </summary>
    public static IEnumerable<ServiceInfo> GetInstalledServices()
    {
        return ServiceController.GetServices().Select((ServiceController s) => new ServiceInfo
        {
            ServiceName = s.ServiceName,
            DisplayName = s.DisplayName
        }).ToList<ServiceInfo>();
    }
}
