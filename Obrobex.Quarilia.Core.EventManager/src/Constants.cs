/*
 * String keys shared across the event manager. Three name the localized messages that the
 * exception classes fetch under the resource category in EXCEPTION. The rest pair an Initiated and
 * a Completed name for each traced operation.
 */
using System;
using Obrobex.Quarilia.Framework.Core.ResourceManager;

namespace Obrobex.Quarilia.Core.EventManager
{
    public class Constants
    {
        //Custom Exceptions
        public  const string DUPLICATEEVENTEXCEPTION = "DuplicateEventException";
        public const string EVENTNOTFOUNDEXCEPTION = "EventNotFoundException";
        public const string EVENTREPOSITORYNOTACCESSIBLEEXCEPTION = "EventRepositoryNotAccessibleException";
       
        
        //events
        public const string ADDEVENTINITIATED = "AddEventInitiated";
        public const string ADDEVENTCOMPLETED = "AddEventCompleted";
        public const string ENABLENOTIFICATIONSEVENTINITIATED = "EnableNotificationsEventInitiated";
        public const string ENABLENOTIFICATIONSEVENTCOMPLETED = "EnableNotificationsEventCompleted";
        public const string DISABLENOTIFICATIONSEVENTINITIATED = "DisableNotificationsEventInitiated";
        public const string DISABLENOTIFICATIONSEVENTCOMPLETED = "DisableNotificationsEventCompleted";
        public const string GETEVENTINITIATED = "GetEventInitiated";
        public const string GETEVENTCOMPLETED = "GetEventCompleted";
        public const string GETNOTIFICATIONENABLEDEVENTINITIATED = "GetNotificationEnabledEventInitiated";
        public const string GETNOTIFICATIONENABLEDEVENTCOMPLETED = "GetNotificationEnabledEventCompleted";

        public const string EXCEPTION = "Exception";
  

    }
}
