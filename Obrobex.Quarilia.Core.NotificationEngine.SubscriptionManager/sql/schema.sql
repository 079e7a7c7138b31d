-- Subscriptions of the subscription manager (PostgreSQL; names as the mapping spells them).
CREATE SCHEMA IF NOT EXISTS "NotificationEngine";
CREATE TABLE IF NOT EXISTS "NotificationEngine"."Subscriptions" (
    "Id" bigserial PRIMARY KEY,
    "EventID" bigint NOT NULL,
    "EventName" text NOT NULL,
    "UserID" bigint NOT NULL,
    "UserName" text NOT NULL,
    "DeliveryMode" int NOT NULL,
    "EmailAddress" text,
    "MobileNumber" text,
    "IsDeleted" boolean NOT NULL,
    "IsActive" boolean NOT NULL,
    "TenantId" bigint NOT NULL
);
