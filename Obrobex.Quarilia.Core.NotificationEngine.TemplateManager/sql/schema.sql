-- Templates, their attachments and images, of the template manager (PostgreSQL; names as the mapping spells them).
CREATE SCHEMA IF NOT EXISTS "NotificationEngine";
CREATE TABLE IF NOT EXISTS "NotificationEngine"."Templates" (
    "Id" bigserial PRIMARY KEY,
    "TemplateName" text NOT NULL,
    "TemplateDescription" text,
    "EffectiveDate" timestamp NOT NULL,
    "EntityID" bigint NOT NULL,
    "EntityName" text,
    "EventID" bigint NOT NULL,
    "EventName" text,
    "DeliveryMode" int NOT NULL,
    "TemplateSubject" text,
    "TemplateBody" text,
    "IsActive" boolean NOT NULL,
    "IsDeleted" boolean NOT NULL,
    "AttributeList" text,
    "TenantId" bigint NOT NULL
);
CREATE TABLE IF NOT EXISTS "NotificationEngine"."Attachments" (
    "Id" bigserial PRIMARY KEY,
    "TemplateId" bigint NOT NULL REFERENCES "NotificationEngine"."Templates" ("Id"),
    "AttachmentFileName" text NOT NULL,
    "AttachmentExtension" text NOT NULL,
    "RowId" uuid NOT NULL,
    "AttachmentData" bytea,
    "AttachmentSize" bigint NOT NULL,
    "IsDelete" boolean NOT NULL
);
CREATE TABLE IF NOT EXISTS "NotificationEngine"."Images" (
    "Id" bigserial PRIMARY KEY,
    "TemplateId" bigint NOT NULL REFERENCES "NotificationEngine"."Templates" ("Id"),
    "ImageName" text NOT NULL,
    "ImageExtension" text NOT NULL,
    "RowId" uuid NOT NULL,
    "ImageData" bytea,
    "ImageSize" bigint NOT NULL,
    "IsDelete" boolean NOT NULL
);
