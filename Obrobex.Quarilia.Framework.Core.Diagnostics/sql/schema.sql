-- Heartbeat store of the diagnostics part (PostgreSQL; names as the mapping spells them).
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE TABLE IF NOT EXISTS dbo."Heartbeats" (
    "HeartbeatId" bigserial PRIMARY KEY,
    "TenantId" bigint NOT NULL,
    "ServiceID" int NOT NULL,
    "ServiceName" varchar(256) NOT NULL,
    "Host" varchar(256) NOT NULL,
    "TimeStamp" timestamp NOT NULL,
    "Status" int NOT NULL
);
