using System;
using System.Linq;
using System.Net.Mail;
using Microsoft.Practices.Unity;
using Obrobex.Quarilia.Core.NotificationEngine;
using Obrobex.Quarilia.Core.NotificationEngine.DeliveryManager;
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another and share the one StandIns instance
    /// passed to the constructor.
    /// </summary>
    [Collection("Stand-ins")]
    public class DeliveryManagerTests
    {
        private const long Tenant = 951;
        private readonly StandIns standIns;

        public DeliveryManagerTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        /// <summary>
        /// With greylisted set, all three gateways get the user "greylisted" and the password
        /// "greypass", and Twilio gets the SID "ACgreylisted". Otherwise Twilio's SID is "AC951".
        /// countryPassword and twilioToken replace only the SMSCountry password and the Twilio
        /// token.
        /// </summary>
        internal static void ConfigureDelivery(string gateway, string primaryPort, string secondaryPort, string countryPassword = "countrypass", string twilioToken = "token", string maximumRetryAttempts = "1", bool greylisted = false)
        {
            string user = greylisted ? "greylisted" : null;
            TestTenant.Configure(Tenant, "DeliveryManager",
                "PrimaryPort", primaryPort, "PrimarySmtpServer", "127.0.0.1", "PrimaryUserId", "notify", "PrimaryPassword", "none", "PrimaryEnableSSL", "false",
                "PrimaryCredentialRequired", "false", "PrimaryFromEmailId", "notify@example.org", "PrimaryAccountName", "Notifications",
                "SecondaryPort", secondaryPort, "SecondarySmtpServer", "127.0.0.1", "SecondaryUserId", "backup", "SecondaryPassword", "none", "SecondaryEnableSSL", "false",
                "SecondaryCredentialRequired", "false", "SecondaryFromEmailId", "backup@example.org", "SecondaryAccountName", "Notifications",
                "MaximumRetryAttempts", maximumRetryAttempts, "RetryTime", "0", "CurrentSMSGateway", gateway);
            TestTenant.Configure(Tenant, "ClickATell", "ClickATellUser", user ?? "clickuser", "ClickATellPassword", user != null ? "greypass" : "clickpass", "ClickATellApi_Id", "1", "ClickATellUrl", StandIns.Gateway + "/clickatell");
            TestTenant.Configure(Tenant, "SMSCountrySMS", "SMSCountryUser", user ?? "countryuser", "SMSCountryPassword", user != null ? "greypass" : countryPassword, "SMSCountryMtype", "N", "SMSCountryDR", "Y", "SMSCountryURL", StandIns.Gateway + "/smscountry");
            TestTenant.Configure(Tenant, "Twilio", "TwilioAccountSid", "AC" + (user ?? Tenant.ToString()), "TwilioAuthToken", user != null ? "greypass" : twilioToken, "TwilioFrom", "+15005550006");
        }

        private static Message Mail(string to, MessageType type, string subject, string secondTo = null)
        {
            var recipient = new Recipient { UserName = "Ann" };
            recipient.EmailAddress.Add(to);
            var message = new Message { Subject = subject, MessageBody = "<p>Order shipped</p>", MsgType = type };
            message.Recipients.Add(recipient);
            // The collection initializer adds secondTo to Bob's existing EmailAddress list rather
            // than assigning a new list.
            if (secondTo != null)
                message.Recipients.Add(new Recipient { UserName = "Bob", EmailAddress = { secondTo } });
            return message;
        }

        private static Message Sms(string text, params string[] numbers)
        {
            var recipient = new Recipient { UserName = "Ann" };
            // All numbers go to one recipient, so a single message carries several numbers.
            recipient.MobileNumber.AddRange(numbers);
            var message = new Message { MessageBody = text, MsgType = MessageType.SMS };
            message.Recipients.Add(recipient);
            return message;
        }

        [Fact]
        public void EmailReachesThePrimaryServerAsHtml()
        {
            ConfigureDelivery("ClickATellSms", StandIns.SmtpPort, StandIns.GreylistingPort);
            var subject = "Shipped " + Guid.NewGuid();

            Assert.True(new DeliveryManager(Tenant).SendEmail(Mail("ann@example.org", MessageType.HTMLEmail, subject), Tenant));

            var mail = standIns.Mails(StandIns.SmtpPort).Single(m => m.Contains(subject));
            Assert.Contains("text/html", mail);
            Assert.Contains("ann@example.org", mail);
        }

        [Fact]
        public void EmailRefusedByThePrimaryServerIsResentOrGoesThroughTheSecondary()
        {
            // The primary is the greylisting server and the secondary is the normal one. With one
            // retry allowed, the mail is expected once on the primary and never on the secondary.
            // The random addresses ensure the greylisting server hasn't seen these recipients
            // before.
            ConfigureDelivery("ClickATellSms", StandIns.GreylistingPort, StandIns.SmtpPort);
            var subject = "Resent " + Guid.NewGuid();

            Assert.True(new DeliveryManager(Tenant).SendEmail(Mail(Guid.NewGuid().ToString("N") + "@example.org", MessageType.PlainTextEmail, subject, Guid.NewGuid().ToString("N") + "@example.org"), Tenant));

            Assert.Single(standIns.Mails(StandIns.GreylistingPort).Where(m => m.Contains(subject)));
            Assert.Empty(standIns.Mails(StandIns.SmtpPort).Where(m => m.Contains(subject)));

            ConfigureDelivery("ClickATellSms", StandIns.GreylistingPort, StandIns.SmtpPort, maximumRetryAttempts: "0");
            subject = "Fallback " + Guid.NewGuid();

            Assert.True(new DeliveryManager(Tenant).SendEmail(Mail(Guid.NewGuid().ToString("N") + "@example.org", MessageType.PlainTextEmail, subject), Tenant));

            var mail = standIns.Mails(StandIns.SmtpPort).Single(m => m.Contains(subject));
            Assert.Contains("backup@example.org", mail);
            Assert.Contains("text/plain", mail);
        }

        [Fact]
        public void EmailFailuresBecomeTheDeliveryExceptions()
        {
            ConfigureDelivery("ClickATellSms", StandIns.SmtpPort, StandIns.SmtpPort);
            Assert.Throws<InvalidUserEmailException>(() => new DeliveryManager(Tenant).SendEmail(Mail("not an address", MessageType.HTMLEmail, "x"), Tenant));

            ConfigureDelivery("ClickATellSms", "2599", StandIns.SmtpPort);
            Assert.Throws<SmtpException>(() => new DeliveryManager(Tenant).SendEmail(Mail("ann@example.org", MessageType.HTMLEmail, "x"), Tenant));
        }

        [Theory]
        [InlineData("ClickATellSms", "clickatell")]
        [InlineData("smscountrysms", "smscountry")]
        [InlineData("TwilioSMS", "twilio")]
        public void SmsReachesTheConfiguredGateway(string setting, string gateway)
        {
            ConfigureDelivery(setting, StandIns.SmtpPort, StandIns.SmtpPort);
            // The '&' and '+' must reach the gateway unchanged, since the captured line is matched
            // on the whole text.
            var text = "Order 42 shipped & paid +1 " + Guid.NewGuid();

            Assert.True(new DeliveryManager(Tenant).SendSMS(Sms(text, "+15551234567"), Tenant));

            var line = standIns.Sms().Single(l => l.Contains(text));
            Assert.Contains("\"gateway\": \"" + gateway + "\"", line);
            Assert.Contains("\"to\": \"+15551234567\"", line);
        }

        [Theory]
        [InlineData("ClickATellSms")]
        [InlineData("SMSCountrySMS")]
        [InlineData("TwilioSMS")]
        public void SmsRefusedByABusyGatewayIsResentOnlyToTheNumbersNotDelivered(string setting)
        {
            ConfigureDelivery(setting, StandIns.SmtpPort, StandIns.SmtpPort, greylisted: true);
            // Each number ends in its index 0, 1 or 2, so the three numbers differ even if the
            // random parts are equal.
            var numbers = Enumerable.Range(0, 3).Select(n => "+1555" + new Random().Next(1000000, 9999999) + n).ToArray();
            var warmUp = "Warm-up " + Guid.NewGuid();
            var text = "Order 42 shipped " + Guid.NewGuid();

            // The gateway is busy for the first request to each number: the retry delivers it.
            Assert.True(new DeliveryManager(Tenant).SendSMS(Sms(warmUp, numbers[0]), Tenant));
            // Only numbers[0] and numbers[2] are warmed up, so in the batch below only numbers[1]
            // is refused at first. The loop then checks that the retry sends to numbers[1] alone
            // and adds no second copy for the other two.
            Assert.True(new DeliveryManager(Tenant).SendSMS(Sms(warmUp, numbers[2]), Tenant));
            Assert.True(new DeliveryManager(Tenant).SendSMS(Sms(text, numbers), Tenant));

            // Each warm-up number is expected to be delivered exactly once.
            Assert.Equal(2, standIns.Sms().Count(l => l.Contains(warmUp)));
            foreach (var number in numbers)
                Assert.Single(standIns.Sms().Where(l => l.Contains(text) && l.Contains(number)));
        }

        [Fact]
        public void SmsFailuresBecomeTheDeliveryExceptions()
        {
            ConfigureDelivery("SMSCountrySMS", StandIns.SmtpPort, StandIns.SmtpPort, countryPassword: "wrong");
            // A wrong SMSCountry password is expected to surface as SMSDeliveryFailureException.
            Assert.Throws<SMSDeliveryFailureException>(() => new DeliveryManager(Tenant).SendSMS(Sms("x", "15551234567"), Tenant));

            ConfigureDelivery("TwilioSMS", StandIns.SmtpPort, StandIns.SmtpPort, twilioToken: "wrong");
            Assert.Throws<SMSGatewayUnreachableException>(() => new DeliveryManager(Tenant).SendSMS(Sms("x", "15551234567"), Tenant));

            ConfigureDelivery("Pigeon", StandIns.SmtpPort, StandIns.SmtpPort);
            // A gateway name with no registration is expected to fail in Unity's resolution,
            // before any request is sent.
            Assert.Throws<ResolutionFailedException>(() => new DeliveryManager(Tenant).SendSMS(Sms("x", "15551234567"), Tenant));
            // The "x" texts of all three cases above are checked together: none of them may appear
            // among the captured SMS lines.
            Assert.Empty(standIns.Sms().Where(l => l.Contains("\"x\"")));
        }
    }
}
