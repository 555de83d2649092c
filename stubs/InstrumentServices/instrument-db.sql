-- Stand-in for the instrument database's schema (PostgreSQL database "smi"): only the tables and
-- columns that part 003's SQL reads and writes (BatchAdapter reports, DatabaseAdapter). Loaded by
-- stubs/postgres/start.sh; safe to load again.
CREATE TABLE IF NOT EXISTS public."Batches" (
    "BatchId" uuid PRIMARY KEY,
    "MeridianBatchId" uuid NULL,
    "EntityId" uuid NOT NULL,
    "ParentId" uuid NULL,
    "SchemaName" text NULL,
    "Status" integer NOT NULL,
    "StatusCreatedOn" timestamp NULL,
    "LastModifiedUtc" timestamp NULL,
    "CreatedUtc" timestamp NOT NULL
);

CREATE TABLE IF NOT EXISTS public."BatchesFiles" (
    "BatchId" uuid NOT NULL,
    "FileId" uuid NOT NULL
);

CREATE TABLE IF NOT EXISTS public."Files" (
    "FileId" uuid PRIMARY KEY,
    "FlowCellId" uuid NOT NULL,
    "FullPath" text NOT NULL
);

CREATE TABLE IF NOT EXISTS public."Instruments" (
    "InstrumentId" uuid PRIMARY KEY,
    "AppState" integer NOT NULL
);

CREATE TABLE IF NOT EXISTS public."__EFMigrationsHistory" (
    "MigrationId" varchar(150) PRIMARY KEY
);
