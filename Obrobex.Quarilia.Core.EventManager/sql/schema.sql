-- Events of the event manager (PostgreSQL; names as the mapping spells them).
CREATE SCHEMA IF NOT EXISTS "EventManager";
CREATE TABLE IF NOT EXISTS "EventManager"."Events" (
    "Id" bigserial PRIMARY KEY,
    "EventId" bigint NOT NULL,
    "EventName" text,
    "EntityId" bigint NOT NULL,
    "EntityName" text,
    "NotificationEnabled" boolean NOT NULL,
    "NotifyAllSubscribers" boolean NOT NULL,
    "TenantId" bigint NOT NULL
);
