-- The SQLite event store (CMSDatabase.db beside EventTransaction.dll). DateTime holds milliseconds
-- since 1970 as a number, so the request's StartTime and EndTime compare with it as numbers.
CREATE TABLE Event (
    NVRId TEXT,
    NVRBrand TEXT,
    DeviceId TEXT,
    DeviceBrand TEXT,
    DeviceModel TEXT,
    EventType TEXT,
    DateTime INTEGER,
    Event TEXT,
    EventLevel INTEGER,
    Operator TEXT,
    Raw TEXT
);
