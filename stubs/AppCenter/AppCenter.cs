// Stand-in for Microsoft App Center (Microsoft.AppCenter, Microsoft.AppCenter.Analytics).
// Nothing is sent anywhere: AppCenter.Start writes the services it starts and
// Analytics.TrackEvent writes the event name to the console.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            var names = new List<string>();
            foreach (var service in services)
            {
                names.Add(service.Name);
            }
            Console.WriteLine("AppCenter.Start: " + string.Join(", ", names));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Console.WriteLine("Analytics.TrackEvent: " + name);
        }
    }
}
