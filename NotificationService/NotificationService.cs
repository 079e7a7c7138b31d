/*
 * The notification service: reads event contexts from standard input, one JSON object per line (the service bus named in
 * NotificationConstants is a host that can't be had here), hands each to NotificationEngine.ProcessNotification and writes one
 * line per context: "done", or the exception's message.
 */
using System;
using System.Web.Script.Serialization;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public static class NotificationService
    {
        public static void Main()
        {
            NotificationEngine notificationEngine = new NotificationEngine();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    notificationEngine.ProcessNotification(serializer.Deserialize<EventContext>(line));
                    Console.WriteLine("done");
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
            }
        }
    }
}
