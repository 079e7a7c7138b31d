using System;
using System.Collections.Generic;
using System.Linq;
using Obrobex.Quarilia.Core.NotificationEngine;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using Obrobex.Quarilia.Core.NotificationEngine.TemplateManager;
using Xunit;

namespace Backend.Tests
{
    public class TemplateManagerTests
    {
        private const long Tenant = 931;

        private static TemplateManager NewTemplateManager(params Template[] stale)
        {
            TestTenant.Configure(Tenant, "NotificationEngine", "NotificationEngineConnectionString", TestTenant.Database);
            var manager = new TemplateManager(Tenant);
            foreach (var template in stale)
            {
                try { manager.RemoveTemplate(template); }
                catch (InvalidOperationException) { }
            }
            return manager;
        }

        internal static Template NewTemplate(string name, long eventId, DeliveryMode mode, string body, params string[] attributes)
        {
            return new Template
            {
                TemplateName = name, EventID = eventId, EventName = "OrderShipped", EntityID = 1, EntityName = "Order", Active = true,
                DeliveryMethod = mode, TemplateSubject = "Your order", TemplateBody = body, EffectiveDate = DateTime.Today, AttributeList = attributes.ToList()
            };
        }

        internal static EventContext Context(long eventId, params string[] keyValues)
        {
            var context = new EventContext { EventId = eventId, TenantId = Tenant, ContextValues = new List<EventContextValue>() };
            for (int i = 0; i < keyValues.Length; i += 2)
                context.ContextValues.Add(new EventContextValue { EventKey = keyValues[i], EventValue = keyValues[i + 1] });
            return context;
        }

        [Fact]
        public void TemplatesAreStoredRetrievedFilledAndDeleted()
        {
            var alert = NewTemplate("Shipped alert", 31, DeliveryMode.AlertMessage, "<p>Hi |Name|, order |Order| shipped</p><img src=\"cid:logo.png\"/>", "Name", "Order");
            alert.TemplateAttachments.Add(new TemplateAttachment { AttachmentFileName = "terms.txt", AttachmentExtension = ".txt", AttachmentContent = new byte[] { 65, 66 }, AttachmentSize = 2 });
            alert.TemplateImages.Add(new TemplateImage { ImageName = "logo.png", ImageExtension = ".png", ImageContent = new byte[] { 1, 2, 3 }, ImageSize = 3 });
            var sms = NewTemplate("Shipped sms", 31, DeliveryMode.SMS, "Order |Order| shipped", "Order");
            var logo = NewTemplate("Shipped logo", 33, DeliveryMode.AlertMessage, "<img src=\"cid:logo.png\"/>");
            logo.TemplateImages.Add(new TemplateImage { ImageName = "logo.png", ImageExtension = ".png", ImageContent = new byte[] { 1, 2, 3 }, ImageSize = 3 });
            var manager = NewTemplateManager(alert, sms, logo);

            Assert.True(manager.AddTemplate(alert));
            Assert.True(manager.AddTemplate(sms));
            var stored = manager.RetrieveTemplate(31, DeliveryMode.AlertMessage, true);
            Assert.Equal(new byte[] { 65, 66 }, stored.TemplateAttachments.Single().AttachmentContent);
            Assert.Equal(new byte[] { 1, 2, 3 }, stored.TemplateImages.Single().ImageContent);

            Message message = manager.ConstructMessage(Context(31, "Name", "Ann", "Order", "42"), DeliveryMode.AlertMessage, true);
            Assert.Equal(MessageType.HTMLEmail, message.MsgType);
            Assert.Equal("<p>Hi Ann, order 42 shipped</p><img src=\"cid:logo.png\"/>", message.MessageBody);
            Assert.Equal("terms.txt", message.Email.Attachments.Single().Name);
            Assert.Equal("logo.png", message.Email.AlternateViews.Single().LinkedResources.Single().ContentId);
            Assert.Equal("Order 42 shipped", manager.ConstructMessage(Context(31, "Order", "42"), DeliveryMode.SMS, false).MessageBody);

            // Images without attachments, and a body without placeholders.
            Assert.True(manager.AddTemplate(logo));
            message = manager.ConstructMessage(Context(33), DeliveryMode.AlertMessage, true);
            Assert.Equal("<img src=\"cid:logo.png\"/>", message.MessageBody);
            Assert.Equal("logo.png", message.Email.AlternateViews.Single().LinkedResources.Single().ContentId);

            Assert.True(manager.DeleteTemplate(sms));
            var notFound = Assert.Throws<TemplateNotFoundException>(() => manager.RetrieveTemplate(31, DeliveryMode.SMS, false));
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, notFound);
                stream.Position = 0;
                Assert.Equal("Template not found.", ((Exception)formatter.Deserialize(stream)).Message);
            }
            // An update restores the deleted template as active.
            Assert.True(manager.UpdateTemplate(sms));
            Assert.Equal("Order |Order| shipped", manager.RetrieveTemplate(31, DeliveryMode.SMS, false).TemplateBody);

            // Removal by name takes the stored attachments with it.
            manager.RemoveTemplate(NewTemplate("Shipped alert", 31, DeliveryMode.AlertMessage, "x"));
            Assert.Throws<TemplateNotFoundException>(() => manager.RetrieveTemplate(31, DeliveryMode.AlertMessage, true));
        }
    

        [Fact]
        public void InvalidTemplatesAndContextsAreRefused()
        {
            var welcome = NewTemplate("Welcome", 32, DeliveryMode.SMS, "Hi |Name|", "Name");
            var manager = NewTemplateManager(welcome);
            Assert.Throws<InvalidTemplateNameException>(() => manager.AddTemplate(NewTemplate("", 32, DeliveryMode.SMS, "Hi")));
            var past = NewTemplate("Past", 32, DeliveryMode.SMS, "Hi");
            past.EffectiveDate = DateTime.Today.AddDays(-1);
            Assert.Throws<InvalidEffectiveDateException>(() => manager.AddTemplate(past));

            var email = NewTemplate("Mail", 32, DeliveryMode.Email, "Hi");
            email.TemplateAttachments.Add(new TemplateAttachment { AttachmentFileName = "empty.txt", AttachmentSize = 0 });
            Assert.Throws<EmptyAttachmentException>(() => manager.AddTemplate(email));
            email.TemplateAttachments[0].AttachmentSize = 600;
            email.TemplateImages.Add(new TemplateImage { ImageName = "broken.png", ImageSize = 0 });
            Assert.Throws<CorruptImageException>(() => manager.AddTemplate(email));
            email.TemplateImages[0].ImageSize = 500;
            Assert.Throws<TemplateSizeLimitExceededException>(() => manager.AddTemplate(email));

            Assert.True(manager.AddTemplate(welcome));
            Assert.Throws<DuplicateTemplateException>(() => manager.AddTemplate(welcome));
            Assert.Throws<MessageConstructionException>(() => manager.ConstructMessage(Context(32), DeliveryMode.SMS, false));
            Assert.Throws<InvalidTemplateException>(() => manager.ConstructMessage(Context(32, "Nick", "Ann"), DeliveryMode.SMS, false));
        }
    }
}
