/*
 * Sends a tenant's notifications: e-mail over SMTP with a fallback server, and SMS through a
 * provider picked from configuration. The constructor loads the tenant's Primary* SMTP settings
 * into fields. SendEmail sends with them through SendEmailNotification and, on a false result,
 * copies the Secondary* settings into a second instance and sends again. SendEmailNotification
 * pings the host, checks each recipient address, sends once and then acts on the failed-recipient
 * statuses, turning SMTP errors into the localized exception types. SendSMS registers one
 * ISMSNotificationProvider in this instance's Unity container, resolves it and turns a false
 * result into SMSDeliveryFailureException.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine.DeliveryManager
{
    using System;
    using System.Net;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using Microsoft.Practices.Unity;
    using System.Linq;
    using Framework.Core.ConfigurationManager;
    using System.Threading;
    using MessageType = Obrobex.Quarilia.Core.NotificationEngine.Message.MessageType;

    /// <summary>
    /// One instance holds one tenant's SMTP settings as plain strings. They are parsed only when a
    /// message is sent, so bad port or flag values surface from SendEmail, not from the
    /// constructor.
    /// </summary>
    public sealed class DeliveryManager : IDisposable

    { 
        string port;
        string smtpServer;
        string userId;
        string password;
        string enableSSL;
        string credentialRequired;
        string fromEmailId;
        string accountName;
        /// <summary>
        /// Holds the SMS provider registration made by SendSMS; a successful SendSMS and Dispose
        /// release it.
        /// </summary>
        UnityContainer container = new UnityContainer();
        SqlConfigurationManager configManager = new SqlConfigurationManager();
        Helper helper = new Helper();
        
        /// <summary>
        /// Reads the eight Primary* items for the tenant from the DeliveryManager section.
        /// SendEmail's fallback reuses this constructor and then overwrites every field with the
        /// Secondary* items.
        /// </summary>
        public DeliveryManager(long tenantId)
        {
            port = configManager.GetConfigurationItem("PrimaryPort", tenantId,"DeliveryManager").ToString();
            smtpServer = configManager.GetConfigurationItem("PrimarySmtpServer", tenantId,"DeliveryManager").ToString();
            userId = configManager.GetConfigurationItem("PrimaryUserId", tenantId, "DeliveryManager").ToString();
            password = configManager.GetConfigurationItem("PrimaryPassword", tenantId, "DeliveryManager").ToString();
            enableSSL = configManager.GetConfigurationItem("PrimaryEnableSSL", tenantId, "DeliveryManager").ToString();
            credentialRequired = configManager.GetConfigurationItem("PrimaryCredentialRequired", tenantId, "DeliveryManager").ToString();
            fromEmailId = configManager.GetConfigurationItem("PrimaryFromEmailId", tenantId, "DeliveryManager").ToString();
            accountName = configManager.GetConfigurationItem("PrimaryAccountName", tenantId, "DeliveryManager").ToString();
        }

        //Sending Email Notification
        public bool SendEmail(Message.Message message, long tenantId)
        {
            bool result = false;
            try 
            {
                // Built up front with the primary settings. It becomes the secondary sender only
                // when its fields are overwritten below.
                DeliveryManager secondaryManager = new DeliveryManager(tenantId);
                DeliveryManagerEventSource.Log.SendEmailNotificationInitiatedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                result = SendEmailNotification(message, tenantId);
                // Only a false return switches servers. SendEmailNotification returns false when
                // a recipient is refused and MaximumRetryAttempts allows no resend. Exceptions such
                // as EmailServerUnreachableException or InvalidUserEmailException leave this method
                // without trying the secondary server.
                if(!result)
                {
                    //If not delivered, it changes to secondary Server for delivering the Email.
                    
                    secondaryManager.port = configManager.GetConfigurationItem("SecondaryPort", tenantId, "DeliveryManager").ToString();
                    secondaryManager.smtpServer = configManager.GetConfigurationItem("SecondarySmtpServer", tenantId, "DeliveryManager").ToString();
                    secondaryManager.userId = configManager.GetConfigurationItem("SecondaryUserId", tenantId, "DeliveryManager").ToString();
                    secondaryManager.password = configManager.GetConfigurationItem("SecondaryPassword", tenantId, "DeliveryManager").ToString();
                    secondaryManager.enableSSL = configManager.GetConfigurationItem("SecondaryEnableSSL", tenantId, "DeliveryManager").ToString();
                    secondaryManager.credentialRequired = configManager.GetConfigurationItem("SecondaryCredentialRequired", tenantId, "DeliveryManager").ToString();
                    secondaryManager.fromEmailId = configManager.GetConfigurationItem("SecondaryFromEmailId", tenantId, "DeliveryManager").ToString();
                    secondaryManager.accountName = configManager.GetConfigurationItem("SecondaryAccountName", tenantId, "DeliveryManager").ToString();
                    // All eight fields were replaced above, so this attempt uses only Secondary*
                    // values.
                    result = secondaryManager.SendEmailNotification(message, tenantId);
                   
                }
                return result;
            }
           catch(EmailDeliveryFailureException)
           {
               // Only this exception type is logged here before it is rethrown. Other failures
               // reach the caller without an entry from this method.
               DeliveryManagerEventSource.Log.EmailDeliveryFailureExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
               throw;
           }
        }

       //Sending SMS Notification
        public bool SendSMS(Message.Message message , long tenantId)
        {
            bool result = false;
            string smsGateway = string.Empty;

            // The gateway name is read on each call, so a changed setting applies on the next
            // SendSMS.
            smsGateway = configManager.GetConfigurationItem("CurrentSMSGateway", tenantId, "DeliveryManager").ToString();

            //Registration of smsGateway to invoke appropriate SMS gateway at runtime
            try
            {
                // ToLower makes the match case-insensitive. Each branch registers with
                // ContainerControlledLifetimeManager, so Resolve returns one provider instance for
                // the life of this container. An unmatched name registers nothing, and Unity
                // cannot construct the bare interface, so Resolve then throws
                // ResolutionFailedException.
                if (smsGateway.ToLower() == "clickatellsms")
                {
                    container.RegisterType<ISMSNotificationProvider, ClickATellSms>(new ContainerControlledLifetimeManager());
                }
                else if (smsGateway.ToLower() == "smscountrysms")
                {
                    container.RegisterType<ISMSNotificationProvider, SMSCountrySMS>(new ContainerControlledLifetimeManager());
                }
                else if (smsGateway.ToLower() == "twiliosms")
                {
                   container.RegisterType<ISMSNotificationProvider, TwilioSMS>(new ContainerControlledLifetimeManager());
                }

                //Resolver to resolve which SMS to invoke 
                ISMSNotificationProvider smsProvider = container.Resolve<ISMSNotificationProvider>();
            

                // The provider's bool decides the outcome. False becomes
                // SMSDeliveryFailureException, which the catch below logs and rethrows, so callers
                // get either true or an exception.
                if (smsProvider.SendSMS(message, tenantId))
                {
                    result = true;
                    DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                }
                else
                {
                    result = false;
                    throw new SMSDeliveryFailureException(tenantId);
                }
            }
            catch(SMSDeliveryFailureException)
            {
                DeliveryManagerEventSource.Log.SMSDeliveryFailureExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                throw;
            }
            // Runs only after a successful send; any exception leaves before this line. The next
            // SendSMS registers its provider in a new container.
            Dispose();
            container = new UnityContainer();
            return result;
        }

        /// <summary>
        /// Sending Email Notification
        /// </summary>
        private bool SendEmailNotification(Message.Message message,long tenantId)
        {
            // Returns true after a send or resend that raised no exception. It returns false only
            // when a recipient is refused and no resend is allowed; every other path throws.
            bool result = false;
            MailMessage msg = new MailMessage();
            SmtpClient smtp = new SmtpClient();
            
            try
            {
                // Convert.ToInt16 caps the port at 32767: "587" becomes 587, while "40000" throws
                // OverflowException, which the last catch rethrows.
                smtp.Port = Convert.ToInt16(port);
                smtp.Host = smtpServer;
                
                // The reachability test runs before credentials and addresses are handled, so an
                // unreachable host is reported even when recipients are invalid.
                bool pingStatus = PingEmailServer(smtpServer);
                if (!pingStatus)
                {
                    DeliveryManagerEventSource.Log.EmailServerUnreachableExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new EmailServerUnreachableException(tenantId);
                        
                }

                // Only the text "true", in any casing, turns SSL on; any other value leaves
                // EnableSsl as SmtpClient set it.
                if (enableSSL.ToLower() == "true")
                {
                    smtp.EnableSsl = true;
                }
                // Credentials are attached only for "true"; otherwise the client keeps the
                // credential settings it started with.
                if (credentialRequired.ToLower() == "true")
                {
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential(userId, password);
                }
                
                //Processing Multiple Users Email Ids
                foreach (var userDetails in message.Recipients)
                {
                    // Each recipient may hold several addresses. All of them go into one To list
                    // and one message, so every address is visible to every recipient, and the
                    // first invalid address stops the whole send.
                    var toMailIds = userDetails.EmailAddress.ToArray();
                    foreach(var toMailID in toMailIds)
                    {
                        if (!IsValidEmail(toMailID))
                        {
                            DeliveryManagerEventSource.Log.InvalidUserEmailExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            throw new InvalidUserEmailException(tenantId);
                        }
                        msg.To.Add(toMailID);  
                    }
                }
                // accountName becomes the display name shown beside fromEmailId. A malformed
                // fromEmailId throws FormatException here, after the recipients were checked.
                msg.From = new MailAddress(fromEmailId, accountName);
                msg.Subject = message.Subject;
                msg.Body = message.MessageBody;
                // Any MsgType other than HTMLEmail is sent as plain text.
                if (message.MsgType == MessageType.HTMLEmail)
                {
                    msg.IsBodyHtml = true;
                }
                else
                {
                    msg.IsBodyHtml = false;
                }
                // The template's attachments and, for HTML e-mail, the view that links its images
                // come prepared in message.Email.
                if (message.Email != null)
                {
                    foreach (Attachment attachment in message.Email.Attachments) msg.Attachments.Add(attachment);
                    foreach (AlternateView view in message.Email.AlternateViews) msg.AlternateViews.Add(view);
                }
                    
                // One Send delivers to every address in To. An SmtpFailedRecipientsException from
                // here goes to the retry loop below, and other SmtpException cases go to the
                // status check further down.
                smtp.Send(msg);

                // Checking Delivery Status Notification
                if(msg.DeliveryNotificationOptions == DeliveryNotificationOptions.OnFailure)
                { 
                
                    DeliveryManagerEventSource.Log.InvalidUserEmailExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new EmailDeliveryFailureException(tenantId);
                }
                else
                {
                    DeliveryManagerEventSource.Log.SendEmailNotificationCompletedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    result = true;
                }
            }
            catch(SmtpFailedRecipientsException ex)
            {
                // SmtpFailedRecipientsException derives from SmtpException, so this clause must
                // come before that one. Pass i reads the status of the i-th failed recipient, for
                // up to MaximumRetryAttempts passes from tenant configuration. Transient statuses
                // trigger a resend of the whole message to every address; a resend that raises no
                // exception ends the loop with true. Exceptions thrown inside
                // this catch, including one from the resend, go straight to the caller and skip
                // the clauses below.
                for(int i=0;i<Convert.ToInt16(configManager.GetConfigurationItem("MaximumRetryAttempts", tenantId,"DeliveryManager").ToString());i++)
                {
                    SmtpStatusCode status = ex.InnerExceptions[i].StatusCode;

                    if (status == SmtpStatusCode.GeneralFailure || status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.LocalErrorInProcessing ||
                        status == SmtpStatusCode.MailboxUnavailable || status == SmtpStatusCode.TransactionFailed || status == SmtpStatusCode.SyntaxError ||
                        status == SmtpStatusCode.ServiceNotAvailable)
                    {
                       
                        // RetryTime is in milliseconds: "5000" sleeps this thread five seconds
                        // before each resend. Int16 limits it to 32767 ms.
                        System.Threading.Thread.Sleep(Convert.ToInt16(configManager.GetConfigurationItem("RetryTime", tenantId,"DeliveryManager").ToString()));
                        smtp.Send(msg);
                        result = true;
                        break;
                    }
                    else
                    {
                        // ClientNotPermitted is reported as a credentials problem. Every other
                        // non-transient status is logged and reported as a delivery failure.
                        if (status == SmtpStatusCode.ClientNotPermitted)
                        {
                            throw new InvalidUserCredentialsException(tenantId);
                        }
                        DeliveryManagerEventSource.Log.EmailDeliveryFailureExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                        throw new EmailDeliveryFailureException(tenantId);
                    }
                    
                }
            }         
            //Thrown when it is not able to deliver the email
            catch(EmailDeliveryFailureException)
            {
                // Catches the instance thrown in the try above and throws a new one for the same
                // tenant, so the reported stack trace starts at this line.
                throw new EmailDeliveryFailureException(tenantId);
            }
            
            //Thrown when the email is not in correct format
            catch (InvalidUserEmailException)
            {
                // Same pattern for the address check: only the first invalid address reaches this
                // point.
                throw new InvalidUserEmailException(tenantId);
            }
            //Thrown when the user does not enter valid credentials
            catch (InvalidUserCredentialsException)
            {
                throw new InvalidUserCredentialsException(tenantId);
            }
            //Any other SMTP failure is rethrown as it is, with its status and message
            catch (SmtpException ex)
           {
               // MustIssueStartTlsFirst, the status for a server that requires STARTTLS before the
               // client continues, is reported as a credentials problem.
               if (ex.StatusCode == SmtpStatusCode.MustIssueStartTlsFirst)
               {
                   throw new InvalidUserCredentialsException(tenantId);
               }
               else
               {
                   throw;
               }
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
        //Ping email server to verify if we are able to connect to email server or not
        private bool PingEmailServer(string smtpserver)
        {
            // Sends one ICMP echo with a 2000 ms timeout. Only IPStatus.Success counts, so a
            // timeout, or a host that drops echo requests, returns false even when its SMTP port
            // answers.
            bool pingStatus = false;
            using (Ping pingSender = new Ping())
            {
                try
                {
                    PingReply reply = pingSender.Send(smtpserver, 2000);
                    if (reply.Status.Equals(IPStatus.Success))
                        pingStatus = true;
                }
                catch (PingException)
                {
                    // Ping wraps failures such as an unresolvable host name in PingException, and
                    // these count as unreachable; other exceptions from Send still propagate.
                    pingStatus = false;
                }
            }
            return pingStatus;
        }
        /// <summary>
        /// To check if the email is valid or not
        /// </summary>
        private bool IsValidEmail(string emailAddress)
        {
            try
            {
                new MailAddress(emailAddress);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disposes the Unity container holding the SMS provider registration.
        /// </summary>
        public void Dispose()
        {
            container.Dispose();
        }
    }
}
