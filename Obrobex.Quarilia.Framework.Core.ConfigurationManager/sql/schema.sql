-- Configuration store of the configuration manager (PostgreSQL; names as the mapping spells them).
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE TABLE IF NOT EXISTS dbo."ConfigurationStores" (
    "ConfigurationStoreId" serial PRIMARY KEY,
    "TenantId" bigint NOT NULL,
    "ConfigurationSection" varchar(256) NOT NULL,
    "ConfigurationKey" varchar(256) NOT NULL,
    "ConfigurationValue" text
);
