/*
 * Sends info, warnings, errors, exceptions and custom events to the console and to App Center
 * Analytics. Each Log method prints a prefixed line, then tracks an event. The event is named by
 * the severity or the exception type. Its properties are either a single Message entry or, for
 * exceptions, the dictionary ExceptionData builds. Every Log method catches any exception raised
 * while logging and only prints it, so logging never throws into its caller. TrackEvent has no
 * such guard.
 */
using System;
using System.Collections.Generic;

namespace DalsaRio
{
    public static class Analytics
    {
        #region Logging
        public static void LogInfo(string info)
        {
            try
            {
                Console.WriteLine("INFO: " + info);
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Info", new Dictionary<string, string> { { "Message", info } });
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("couldn't log info: {0}", e));
            }
        }

        public static void LogWarning(string warning)
        {
            try
            {
                Console.WriteLine("WARN: " + warning);
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Warning", new Dictionary<string, string> { { "Message", warning } });
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("couldn't log warning: {0}", e));
            }
        }

        public static void LogError(string error)
        {
            try
            {
                Console.WriteLine("ERROR: " + error);
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Error", new Dictionary<string, string> { { "Message", error } });
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("couldn't log error: {0}", e));
            }
        }

        /// <summary>
        /// Builds the event properties. It starts with Message and Source, adds every non-null
        /// Exception.Data value, then every non-null user value, each converted with ToString.
        /// Dictionary.Add throws on a repeated key, for example a Data entry keyed "Message" or a
        /// user key also present in Data. The calling Log method catches that, so the event is not
        /// sent and only the failure is printed.
        /// </summary>
        static Dictionary<string, string> ExceptionData(Exception ex, Dictionary<string, string> userData = null)
        {
            Dictionary<string, string> exceptionData = new Dictionary<string, string>()
            {
                { "Message", ex.Message },
                { "Source", ex.Source },
            };

            if (ex.Data != null)
            {
                foreach (object key in ex.Data.Keys)
                {
                    var value = ex.Data[key];
                    if (value != null)
                    {
                        exceptionData.Add(key.ToString(), value.ToString());
                    }
                }
            }

            if (userData != null)
            {
                foreach (string key in userData.Keys)
                {
                    var value = userData[key];
                    if (value != null)
                    {
                        exceptionData.Add(key, value.ToString());
                    }
                }
            }

            return exceptionData;
        }

        public static void LogException(Exception exception)
        {
            try
            {
                Console.WriteLine(string.Format("EXCEPTION: {0}", exception));
                // The event name is the exception's full type name, e.g.
                // "System.InvalidOperationException".
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(string.Format("{0}", exception.GetType()),
                                                                   ExceptionData(exception));
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("couldn't log exception: {0}", e));
            }
        }

        public static void LogException(string info, Exception exception)
        {
            try
            {
                Console.WriteLine(string.Format("EXCEPTION: {0} -> {1}", info, exception));
                // The event name joins type and info, e.g. "System.IO.IOException:saving image",
                // and info is also sent as the Info property.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(string.Format("{0}:{1}", exception.GetType(), info),
                                                                   ExceptionData(exception, new Dictionary<string, string>()
                                                                   {
                                                                        { "Info", info },
                                                                   }));

            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("couldn't log exception: {0}", e));
            }
        }

        /// <summary>
        /// Unlike the Log methods this is not wrapped in try/catch, so a failure while tracking
        /// reaches the caller. eventData may be left null.
        /// </summary>
        public static void TrackEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            Console.WriteLine("TrackEvent: " + eventName);
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, eventData);
        }
        #endregion
    }
}
