-- Install data: the unit table database UnitTable.db.ut read by UnitTableService
-- (CALDAZA.Common.Services.UnitTableSvc.UnitTableDatabase) from <CommonUserPath>\Config\UnitTable.db.ut.
-- Build it with:  sqlite3 UnitTable.db.ut < UnitTable.sql
-- Formulas are written the way Dimension.FormulaFromCodeExponents writes them, so that
-- GetDimensionByFormula finds them. ScaleFactor and Offset map a unit to the SI unit of its
-- dimension (y = ScaleFactor * x + Offset); DbRef is the dB reference value in that unit.
-- DimFlags: 0 = Unknown, 2 = Measurable (ELSAVIO.Common.Enums.DimensionFlags).

CREATE TABLE caldazaDimension (
    Id          INTEGER PRIMARY KEY,
    Name        TEXT NOT NULL,
    Formula     TEXT NOT NULL,
    DimFlags    INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE caldazaUnit (
    Id              INTEGER PRIMARY KEY,
    IdDimension     INTEGER NOT NULL REFERENCES caldazaDimension(Id),
    Name            TEXT NOT NULL,
    ScaleFactor     REAL NOT NULL DEFAULT 1,
    Offset          REAL NOT NULL DEFAULT 0,
    DbRef           REAL NOT NULL DEFAULT 1,
    Dflt            INTEGER NOT NULL DEFAULT 0,
    AliasOfIdUnit   INTEGER NULL
);

INSERT INTO caldazaDimension (Id, Name, Formula, DimFlags) VALUES
    (1,  'Dimensionless', '1',        0),
    (2,  'Time',          's',        2),
    (3,  'Frequency',     '1/s',      2),
    (4,  'Length',        'm',        2),
    (5,  'Velocity',      'm/s',      2),
    (6,  'Acceleration',  'm/s2',     2),
    (7,  'Force',         'mkg/s2',   2),
    (8,  'Pressure',      'kg/ms2',   2),
    (9,  'Voltage',       'm2kg/s3A', 2),
    (10, 'Angle',         'rad',      2);

INSERT INTO caldazaUnit (Id, IdDimension, Name, ScaleFactor, Offset, DbRef, Dflt, AliasOfIdUnit) VALUES
    -- Dimensionless
    (1,  1,  '1',     1,          0, 1,            1, NULL),
    (2,  1,  '%',     0.01,       0, 100,          0, NULL),
    -- Time
    (3,  2,  's',     1,          0, 1,            1, NULL),
    (4,  2,  'ms',    0.001,      0, 1000,         0, NULL),
    (5,  2,  'min',   60,         0, 0.0166666667, 0, NULL),
    (6,  2,  'h',     3600,       0, 0.000277778,  0, NULL),
    -- Frequency
    (7,  3,  'Hz',    1,          0, 1,            1, NULL),
    (8,  3,  'kHz',   1000,       0, 0.001,        0, NULL),
    (9,  3,  'rpm',   0.0166666667, 0, 60,         0, NULL),
    -- Length (dB re 1 pm)
    (10, 4,  'm',     1,          0, 1e-12,        1, NULL),
    (11, 4,  'mm',    0.001,      0, 1e-9,         0, NULL),
    (12, 4,  'µm',    1e-6,       0, 1e-6,         0, NULL),
    (13, 4,  'in',    0.0254,     0, 3.93700787e-11, 0, NULL),
    -- Velocity (dB re 1 nm/s)
    (14, 5,  'm/s',   1,          0, 1e-9,         1, NULL),
    (15, 5,  'mm/s',  0.001,      0, 1e-6,         0, NULL),
    (16, 5,  'in/s',  0.0254,     0, 3.93700787e-8, 0, NULL),
    (17, 5,  'km/h',  0.277777778, 0, 3.6e-9,      0, NULL),
    -- Acceleration (dB re 1 µm/s2)
    (18, 6,  'm/s2',  1,          0, 1e-6,         1, NULL),
    (19, 6,  'mm/s2', 0.001,      0, 1e-3,         0, NULL),
    (20, 6,  'g',     9.80665,    0, 1.01971621e-7, 0, NULL),
    -- Force (dB re 1 µN)
    (21, 7,  'N',     1,          0, 1e-6,         1, NULL),
    (22, 7,  'kN',    1000,       0, 1e-9,         0, NULL),
    (23, 7,  'lbf',   4.44822162, 0, 2.24808943e-7, 0, NULL),
    -- Pressure (dB re 20 µPa)
    (24, 8,  'Pa',    1,          0, 2e-5,         1, NULL),
    (25, 8,  'kPa',   1000,       0, 2e-8,         0, NULL),
    (26, 8,  'mbar',  100,        0, 2e-7,         0, NULL),
    (27, 8,  'bar',   100000,     0, 2e-10,        0, NULL),
    (28, 8,  'psi',   6894.75729, 0, 2.90075475e-9, 0, NULL),
    -- Voltage (dB re 1 V)
    (29, 9,  'V',     1,          0, 1,            1, NULL),
    (30, 9,  'mV',    0.001,      0, 1000,         0, NULL),
    -- Angle
    (31, 10, 'rad',   1,          0, 1,            1, NULL),
    (32, 10, 'deg',   0.0174532925, 0, 57.2957795, 0, NULL);
