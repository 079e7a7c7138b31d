-- Seed data of the notification service for tenant 1 (the engine's tenant): the configuration rows every part reads, pointing at
-- the stand-ins on this machine (PostgreSQL, SMTP on 127.0.0.1:2525, SMS gateway on 127.0.0.1:8025), and the example event 7
-- "OrderShipped" with a template and a subscription for each delivery mode (an attachment on the e-mail template, an image on
-- the dynamic e-mail template), and event 8 "OrderCancelled" with none.
DELETE FROM dbo."ConfigurationStores" WHERE "TenantId" = 1
    AND "ConfigurationSection" IN ('EventManager', 'NotificationEngine', 'DeliveryManager', 'ClickATell', 'SMSCountrySMS', 'Twilio');
INSERT INTO dbo."ConfigurationStores" ("TenantId", "ConfigurationSection", "ConfigurationKey", "ConfigurationValue") VALUES
(1, 'EventManager', 'EventManagerConnectionString', 'Host=localhost;Database=quarilia;Username=quarilia;Password=quarilia'),
(1, 'NotificationEngine', 'NotificationEngineConnectionString', 'Host=localhost;Database=quarilia;Username=quarilia;Password=quarilia'),
(1, 'DeliveryManager', 'PrimaryPort', '2525'),
(1, 'DeliveryManager', 'PrimarySmtpServer', '127.0.0.1'),
(1, 'DeliveryManager', 'PrimaryUserId', 'notify'),
(1, 'DeliveryManager', 'PrimaryPassword', 'none'),
(1, 'DeliveryManager', 'PrimaryEnableSSL', 'false'),
(1, 'DeliveryManager', 'PrimaryCredentialRequired', 'false'),
(1, 'DeliveryManager', 'PrimaryFromEmailId', 'notify@example.org'),
(1, 'DeliveryManager', 'PrimaryAccountName', 'Notifications'),
(1, 'DeliveryManager', 'SecondaryPort', '2525'),
(1, 'DeliveryManager', 'SecondarySmtpServer', '127.0.0.1'),
(1, 'DeliveryManager', 'SecondaryUserId', 'notify'),
(1, 'DeliveryManager', 'SecondaryPassword', 'none'),
(1, 'DeliveryManager', 'SecondaryEnableSSL', 'false'),
(1, 'DeliveryManager', 'SecondaryCredentialRequired', 'false'),
(1, 'DeliveryManager', 'SecondaryFromEmailId', 'notify@example.org'),
(1, 'DeliveryManager', 'SecondaryAccountName', 'Notifications'),
(1, 'DeliveryManager', 'MaximumRetryAttempts', '1'),
(1, 'DeliveryManager', 'RetryTime', '1000'),
(1, 'DeliveryManager', 'CurrentSMSGateway', 'ClickATellSms'),
(1, 'ClickATell', 'ClickATellUser', 'clickuser'),
(1, 'ClickATell', 'ClickATellPassword', 'clickpass'),
(1, 'ClickATell', 'ClickATellApi_Id', '1'),
(1, 'ClickATell', 'ClickATellUrl', 'http://127.0.0.1:8025/clickatell'),
(1, 'SMSCountrySMS', 'SMSCountryUser', 'countryuser'),
(1, 'SMSCountrySMS', 'SMSCountryPassword', 'countrypass'),
(1, 'SMSCountrySMS', 'SMSCountryMtype', 'N'),
(1, 'SMSCountrySMS', 'SMSCountryDR', 'Y'),
(1, 'SMSCountrySMS', 'SMSCountryURL', 'http://127.0.0.1:8025/smscountry'),
(1, 'Twilio', 'TwilioAccountSid', 'AC1'),
(1, 'Twilio', 'TwilioAuthToken', 'token'),
(1, 'Twilio', 'TwilioFrom', '15005550006');

DELETE FROM "EventManager"."Events" WHERE "TenantId" = 1 AND "EventId" IN (7, 8);
INSERT INTO "EventManager"."Events" ("EventId", "EventName", "EntityId", "EntityName", "NotificationEnabled", "NotifyAllSubscribers", "TenantId") VALUES
(7, 'OrderShipped', 1, 'Order', true, true, 1),
(8, 'OrderCancelled', 1, 'Order', true, true, 1);

DELETE FROM "NotificationEngine"."Attachments" WHERE "TemplateId" IN (SELECT "Id" FROM "NotificationEngine"."Templates" WHERE "TenantId" = 1 AND "EventID" IN (7, 8));
DELETE FROM "NotificationEngine"."Images" WHERE "TemplateId" IN (SELECT "Id" FROM "NotificationEngine"."Templates" WHERE "TenantId" = 1 AND "EventID" IN (7, 8));
DELETE FROM "NotificationEngine"."Templates" WHERE "TenantId" = 1 AND "EventID" IN (7, 8);
INSERT INTO "NotificationEngine"."Templates" ("TemplateName", "EffectiveDate", "EntityID", "EntityName", "EventID", "EventName", "DeliveryMode",
    "TemplateSubject", "TemplateBody", "IsActive", "IsDeleted", "AttributeList", "TenantId") VALUES
('Order shipped SMS', '2026-01-01', 1, 'Order', 7, 'OrderShipped', 0, NULL, 'Order |Order| shipped', true, false, 'Order', 1),
('Order shipped e-mail', '2026-01-01', 1, 'Order', 7, 'OrderShipped', 1, 'Order shipped', 'Hello |Name|, order |Order| has shipped.', true, false, 'Name,Order', 1),
('Order shipped dynamic e-mail', '2026-01-01', 1, 'Order', 7, 'OrderShipped', 2, 'Order shipped', '<p>Hello |Name|, order <b>|Order|</b> has shipped.</p><img src="cid:logo.png"/>', true, false, 'Name,Order', 1);
INSERT INTO "NotificationEngine"."Attachments" ("TemplateId", "AttachmentFileName", "AttachmentExtension", "RowId", "AttachmentData", "AttachmentSize", "IsDelete")
SELECT "Id", 'terms.txt', '.txt', gen_random_uuid(), convert_to('Returns within 30 days.', 'UTF8'), 23, false
FROM "NotificationEngine"."Templates" WHERE "TenantId" = 1 AND "EventID" = 7 AND "DeliveryMode" = 1;
INSERT INTO "NotificationEngine"."Images" ("TemplateId", "ImageName", "ImageExtension", "RowId", "ImageData", "ImageSize", "IsDelete")
SELECT "Id", 'logo.png', '.png', gen_random_uuid(), decode('89504e470d0a1a0a', 'hex'), 8, false
FROM "NotificationEngine"."Templates" WHERE "TenantId" = 1 AND "EventID" = 7 AND "DeliveryMode" = 2;

DELETE FROM "NotificationEngine"."Subscriptions" WHERE "TenantId" = 1 AND "EventID" IN (7, 8);
INSERT INTO "NotificationEngine"."Subscriptions" ("EventID", "EventName", "UserID", "UserName", "DeliveryMode", "EmailAddress", "MobileNumber", "IsDeleted", "IsActive", "TenantId") VALUES
(7, 'OrderShipped', 1, 'ann', 0, NULL, '15551230001', false, true, 1),
(7, 'OrderShipped', 2, 'bob', 1, 'bob@example.org', NULL, false, true, 1),
(7, 'OrderShipped', 3, 'carol', 2, 'carol@example.org', NULL, false, true, 1);
