-- The MySQL schema of the back end: the event store (daily copies are made LIKE cms.event as
-- cms.event_YYYY_MM_DD), the backup setting and the event log of SmartCareRepository.
CREATE DATABASE IF NOT EXISTS cms;

CREATE TABLE IF NOT EXISTS cms.event (
    NVRId VARCHAR(64),
    NVRBrand VARCHAR(64),
    DeviceId VARCHAR(64),
    DeviceBrand VARCHAR(64),
    DeviceModel VARCHAR(64),
    EventType VARCHAR(64),
    DateTime BIGINT,
    Event VARCHAR(64),
    EventLevel INT,
    Operator VARCHAR(64),
    Raw TEXT
);

CREATE TABLE IF NOT EXISTS cms.eventbackup (
    keepmonth INT
);

CREATE TABLE IF NOT EXISTS cms.EventLog (
    LID SMALLINT,
    TID SMALLINT,
    SmartCareId VARCHAR(64),
    IP VARCHAR(64),
    MAC VARCHAR(64),
    EventId INT,
    Description TEXT,
    Timestamp BIGINT
);
