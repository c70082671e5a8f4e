// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (not served here). AppCenter.Start
// remembers the services it is given; Analytics keeps an event only once the Analytics service was
// started, as the SDK drops events before that. ReceivedEvents is what the service would have got.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly HashSet<Type> startedServices = new HashSet<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (startedServices) startedServices.UnionWith(services);
        }

        internal static bool IsStarted(Type service)
        {
            lock (startedServices) return startedServices.Contains(service);
        }

        /// <summary>
        /// A new process knows no started services: the phone calls this when it starts the app.
        /// </summary>
        internal static void Reset()
        {
            lock (startedServices) startedServices.Clear();
            Analytics.Analytics.Reset();
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        static readonly List<(string Name, IDictionary<string, string> Properties)> receivedEvents =
            new List<(string, IDictionary<string, string>)>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Analytics))) return;
            lock (receivedEvents) receivedEvents.Add((name, properties));
        }

        /// <summary>
        /// The events App Center received since the app started, oldest first.
        /// </summary>
        public static IReadOnlyList<(string Name, IDictionary<string, string> Properties)> ReceivedEvents
        {
            get { lock (receivedEvents) return receivedEvents.ToArray(); }
        }

        internal static void Reset()
        {
            lock (receivedEvents) receivedEvents.Clear();
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
