/*
 * Entry point for event operations. Each instance resolves a tenant-bound SQL repository through
 * its own resolver, and each public method forwards to that repository. Add, enable, disable and
 * the two searches write an Initiated trace before the call and a Completed trace only on success,
 * with the current principal's user name and a text form of the input or result. The searches turn
 * an empty result into EventNotFoundException, while removal and the counts pass straight through
 * without tracing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics.Tracing;
using Obrobex.Quarilia.Core.EventManager.Repository;
using Obrobex.Quarilia.Core.NotificationEngine;


namespace Obrobex.Quarilia.Core.EventManager
{
    public class EventManager
    {       
        /// <summary>
        /// Built in the constructor for the constructor's tenant; methods still take their own
        /// tenantId and pass it on.
        /// </summary>
        IEventRepository eventRepository;
        Helper helper;

        /// <summary>
        /// Registration must come before resolution; otherwise Resolve returns null and every later
        /// call fails on eventRepository.
        /// </summary>
        public EventManager(long tenantId)
        {
            DependencyResolver dependencyResolver = new DependencyResolver(tenantId);
            dependencyResolver.RegisterObject();
            eventRepository = (IEventRepository)dependencyResolver.Resolve(typeof(IEventRepository));
            helper = new Helper();
        }

        public bool AddEvent(EventDetails eventDetails, long tenantId)
        {
            // Holds the repository's own success flag; false comes back only if the repository
            // returns false, since any exception leaves the method.
            bool result = false;
            try
            {
                EventManagerEventSource.Log.AddEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                result = eventRepository.AddEvent(eventDetails, tenantId);                  
            }
            catch (DuplicateEventException)
            {
                // throw; rethrows the original exception and keeps its stack trace, and no
                // Completed trace is written on this path.
                throw;
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            // Reached only when the repository call did not throw, so a start trace without a
            // matching completion marks a failed add.
            EventManagerEventSource.Log.AddEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return result;
        }

        /// <summary>
        /// Follows the add pattern: Initiated trace, repository call, then a Completion trace only
        /// on success.
        /// </summary>
        public bool EnableNotifications(EventDetails eventDetails, long tenantId)
        {
            bool result = false;
            try
            {
                EventManagerEventSource.Log.EnableNotificationsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                result = eventRepository.EnableNotifications(eventDetails, tenantId);
            }
            catch (EventNotFoundException)
            {
                throw;
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            EventManagerEventSource.Log.EnableNotificationsCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return result;
        }

        public bool DisableNotifications(EventDetails eventDetails, long tenantId)
        {
            bool result = false;
            try
            {
                EventManagerEventSource.Log.DisableNotificationsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                result = eventRepository.DisableNotifications(eventDetails, tenantId);
            }
            catch (EventNotFoundException)
            {
                throw;
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            EventManagerEventSource.Log.DisableNotificationsCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return result;
        }

        public IList<EventDetails> GetEvents(EventSearchParameters eventSearchParameters, long tenantId)
        {
            try
            {
                EventManagerEventSource.Log.GetEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventSearchParameters), tenantId.ToString());
                IList<EventDetails> events = eventRepository.GetEvent(eventSearchParameters, tenantId);
                // An empty result counts as a miss: with 0 matches the method throws
                // EventNotFoundException instead of returning an empty list, so callers must catch
                // it rather than test Count.
                if (events.Count > 0)
                {
                    // The completion trace carries the whole result and its count, for example "3"
                    // for three matches.
                    EventManagerEventSource.Log.GetEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(events), events.Count.ToString(), tenantId.ToString());
                    return events;
                }
                else
                {
                    throw new EventNotFoundException(tenantId);
                }
            }
            catch (EventNotFoundException)
            {
                throw;
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<EventDetails> GetNotificationEnabledEvents(EventSearchParameters eventSearchParameters, long tenantId)
        {
            try
            {
                EventManagerEventSource.Log.GetNotificationEnabledEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventSearchParameters), tenantId.ToString());
                IList<EventDetails> events = eventRepository.GetNotificationEnabledEvent(eventSearchParameters, tenantId);
                if (events.Count > 0)
                {
                    EventManagerEventSource.Log.GetNotificationEnabledEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(events), events.Count.ToString(), tenantId.ToString());
                    return events;
                }
                else
                {
                    // Same rule as GetEvents: no notification-enabled match means
                    // EventNotFoundException, never an empty list.
                    throw new EventNotFoundException(tenantId);
                }
            }
            catch (EventNotFoundException)
            {
                throw;
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// No trace is written for removal; anything the repository throws reaches the caller
        /// unchanged.
        /// </summary>
        public void RemoveEvent(EventDetails eventDetails, long tenantId)
        {
            try
            {
                eventRepository.RemoveEvent(eventDetails, tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// searchParameters defaults to null and is passed on as is. A count of 0 is returned
        /// normally, unlike the searches, which throw when nothing matches.
        /// </summary>
        public int GetEventCount(long tenantId, EventSearchParameters searchParameters=null)
        {
            try
            {
                return eventRepository.GetEventCount(tenantId, searchParameters);
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts notification-enabled events, with the same null default and zero handling as
        /// GetEventCount.
        /// </summary>
        public int GetNotificationEnabledEventCount(long tenantId, EventSearchParameters searchParameters=null)
        {
            try
            {
                return eventRepository.GetNotificationEnabledEventCount(tenantId, searchParameters);
            }
            catch (EventRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
