/*
 * Coordinates heartbeat operations for callers by forwarding each request to an
 * IHeartbeatRepository that DependencyResolver supplies at construction. Most methods bracket the
 * repository call with start and completion trace events that carry the current thread principal's
 * name. Adding is an upsert: an existing heartbeat is updated and a new one is inserted. Invalid
 * heartbeats are traced as errors and rejected with InvalidHeartbeatException. Repository
 * exceptions reach the caller unchanged, and no completion event is written when one occurs.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    public class HeartbeatManager
    {
        private long tenantId = 1;
        private IHeartbeatRepository heartbeatRepository;   

        public HeartbeatManager(long tenantID)
        {
            tenantId = tenantID;
            DependencyResolver dependencyResolver = new DependencyResolver(tenantId);
            // Registration has to come before Resolve. Otherwise the lookup finds no mapping and
            // heartbeatRepository stays null.
            dependencyResolver.RegisterObject();
            heartbeatRepository = (IHeartbeatRepository)dependencyResolver.Resolve(typeof(IHeartbeatRepository));
        }

        public bool AddHeartbeat(Heartbeat heartbeat, long tenantID)
        {
            bool isAddedHeartbeatStatus = false;
            try
            {
                // A null heartbeat throws here, when ToString is called, before validation or any
                // repository call.
                HeartbeatManagerEventSource.Log.AddHeartbeatInitialized(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());

                if (heartbeat.Validate())
                {
                    // An existing heartbeat goes to UpdateHeartbeat and a new one to AddHeartbeat.
                    // The returned flag is whatever that single call reports.
                    bool isHeartbeatExists = heartbeatRepository.FindHeartbeat(heartbeat, tenantID);
                    if (isHeartbeatExists)
                    {
                        isAddedHeartbeatStatus = heartbeatRepository.UpdateHeartbeat(heartbeat, tenantID);
                    }
                    else
                    {
                        isAddedHeartbeatStatus = heartbeatRepository.AddHeartbeat(heartbeat, tenantID);
                    }
                    // Reached only on the valid path after the repository returns, so a repository
                    // exception leaves just the start event in the trace.
                    HeartbeatManagerEventSource.Log.AddHeartbeatCompleted(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());
                }
                else
                {
                    // The error event is written before the throw, so the rejected heartbeat's
                    // text is traced even if the caller catches the exception.
                    HeartbeatManagerEventSource.Log.InvalidhHeartbeatExceptionOccurred(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());
                    throw new InvalidHeartbeatException(tenantId);
                } 
            }
            catch (SqlRepositoryNotAccessibleException)
            {
                // A bare throw keeps the original stack trace. The catches below do the same, so
                // every exception reaches the caller as raised.
                throw;
            }
            catch (InvalidHeartbeatException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return isAddedHeartbeatStatus;
        }

        public IList<Heartbeat> GetHeartbeats(HeartbeatSearchParameter heartbeatSearchParameters)
        {
            // A null search parameter throws NullReferenceException here, before the repository is
            // queried.
            HeartbeatManagerEventSource.Log.GetHeartbeatsInitialized(Thread.CurrentPrincipal.Identity.Name, heartbeatSearchParameters.ToString(), tenantId.ToString());
            IList<Heartbeat> heartbeats = new List<Heartbeat>();
            try
            {
                // Whatever the repository returns, including null, replaces the empty list and is
                // passed back unchanged.
                heartbeats = heartbeatRepository.GetHeartbeats(heartbeatSearchParameters);
                HeartbeatManagerEventSource.Log.GetHeartbeatsCompleted(Thread.CurrentPrincipal.Identity.Name, heartbeatSearchParameters.ToString(), tenantId.ToString());
            }
            catch (SqlRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return heartbeats;
        }

        public bool RemoveHeartbeat(Heartbeat heartbeat)
        {
            bool isRemovedHeartbeatStatus = false;
            try
            {
                HeartbeatManagerEventSource.Log.RemoveHeartbeatInitialized(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());

                // Removal checks the heartbeat with the same Validate rule as adding but makes no
                // FindHeartbeat call. The result is the repository's flag as returned.
                if (heartbeat.Validate())
                {
                    isRemovedHeartbeatStatus = heartbeatRepository.RemoveHeartbeat(heartbeat);
                }
                else
                {
                    HeartbeatManagerEventSource.Log.InvalidhHeartbeatExceptionOccurred(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());
                    throw new InvalidHeartbeatException(tenantId);
                } 
            }
            catch (SqlRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            // This sits after the try block, so it is written only when validation passes and the
            // repository call does not throw.
            HeartbeatManagerEventSource.Log.RemoveHeartbeatCompleted(Thread.CurrentPrincipal.Identity.Name, heartbeat.ToString(), tenantId.ToString());
            return isRemovedHeartbeatStatus;
        }

        public Array GetHostName(long tenantID)
        {
            Array hostName;
            try
            {
                HeartbeatManagerEventSource.Log.GetHostNameInitialized(Thread.CurrentPrincipal.Identity.Name, tenantId.ToString());
                hostName = heartbeatRepository.GetHostName(tenantID);
            }
            catch (SqlRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            // ToString on an Array yields its type name, such as System.String[], rather than its
            // elements, so the event records only the result's type. A null result throws here
            // before it can be returned.
            HeartbeatManagerEventSource.Log.GetHostNameCompleted(Thread.CurrentPrincipal.Identity.Name, hostName.ToString(), tenantId.ToString());
            return hostName;
        }

        public Array GetServiceName(long tenantID)
        {
            Array serviceName;
            try
            {
                HeartbeatManagerEventSource.Log.GetServiceNameInitialized(Thread.CurrentPrincipal.Identity.Name, tenantId.ToString());
                serviceName = heartbeatRepository.GetServiceName(tenantID);
            }
            catch (SqlRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            // As with host names, the event logs only the array's type name, and a null result
            // throws here.
            HeartbeatManagerEventSource.Log.GetServiceNameCompleted(Thread.CurrentPrincipal.Identity.Name, serviceName.ToString(), tenantId.ToString());
            return serviceName;
        }

        public bool SetStatus(int status, Heartbeat heartbeat, long tenantID)
        {
            bool updateStatus = false;
            try
            {
                // Passes the status straight to the repository. This is the only operation here
                // without start or completion events.
                updateStatus = heartbeatRepository.SetStatus(status, heartbeat, tenantID);
            }
            catch (Exception)
            {
                throw;
            }
            return updateStatus;
        }
    }
}
