-- The dive log database (DiveLog.db in the data folder). Columns stand in the order that the
-- code's INSERT ... VALUES statements fill them. Dates are 'yyyy-MM-dd HH:mm:ss' text; text
-- columns are never NULL.

CREATE TABLE Divers_tab (
	Id INTEGER PRIMARY KEY,
	FirstName TEXT NOT NULL DEFAULT '',
	LastName TEXT NOT NULL DEFAULT '',
	Unit TEXT NOT NULL DEFAULT 'metric',
	DefaultTable TEXT NOT NULL DEFAULT '',
	Gas INTEGER NOT NULL DEFAULT 0,
	Deco INTEGER NOT NULL DEFAULT 0,
	SupportLock INTEGER NOT NULL DEFAULT 0,
	AutoCalc INTEGER NOT NULL DEFAULT 0,
	Selected INTEGER NOT NULL DEFAULT 0,
	DefaultPrintTemplate INTEGER NOT NULL DEFAULT 1,
	SelectedPrintTemplate TEXT NOT NULL DEFAULT '',
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE Dives_tab (
	Id INTEGER PRIMARY KEY,
	DiverId INTEGER NOT NULL DEFAULT 0,
	DiveNo INTEGER NOT NULL DEFAULT 0,
	DiveDate TEXT NOT NULL DEFAULT '2000-01-01 00:00:00',
	Location TEXT NOT NULL DEFAULT '',
	Site TEXT NOT NULL DEFAULT '',
	SurfaceIntervalHours TEXT NOT NULL DEFAULT '',
	SurfaceIntervalMinutes TEXT NOT NULL DEFAULT '',
	PressureGroupIn TEXT NOT NULL DEFAULT '',
	PressureGroupOut TEXT NOT NULL DEFAULT '',
	Depth TEXT NOT NULL DEFAULT '',
	SafetyStop INTEGER NOT NULL DEFAULT 0,
	TimeBottomHours TEXT NOT NULL DEFAULT '',
	TimeBottomMinutes TEXT NOT NULL DEFAULT '',
	TimeInHours TEXT NOT NULL DEFAULT '',
	TimeInMinutes TEXT NOT NULL DEFAULT '',
	TimeOutHours TEXT NOT NULL DEFAULT '',
	TimeOutMinutes TEXT NOT NULL DEFAULT '',
	ExposureSwimSuit INTEGER NOT NULL DEFAULT 0,
	ExposureShorty INTEGER NOT NULL DEFAULT 0,
	ExposureWetsuit INTEGER NOT NULL DEFAULT 0,
	ExposureSemiDrysuit INTEGER NOT NULL DEFAULT 0,
	ExposureDrysuit INTEGER NOT NULL DEFAULT 0,
	ExposureGloves INTEGER NOT NULL DEFAULT 0,
	ExposureBoots INTEGER NOT NULL DEFAULT 0,
	ExposureHood INTEGER NOT NULL DEFAULT 0,
	ConditionsFresh INTEGER NOT NULL DEFAULT 0,
	ConditionsSalt INTEGER NOT NULL DEFAULT 0,
	ConditionsShore INTEGER NOT NULL DEFAULT 0,
	ConditionsBoat INTEGER NOT NULL DEFAULT 0,
	ConditionsWaves INTEGER NOT NULL DEFAULT 0,
	ConditionsCurrent INTEGER NOT NULL DEFAULT 0,
	ConditionsSurf INTEGER NOT NULL DEFAULT 0,
	ConditionsSurge INTEGER NOT NULL DEFAULT 0,
	PressureStart TEXT NOT NULL DEFAULT '',
	PressureEnd TEXT NOT NULL DEFAULT '',
	TankSize TEXT NOT NULL DEFAULT '',
	TemperatureAir TEXT NOT NULL DEFAULT '',
	TemperatureSurface TEXT NOT NULL DEFAULT '',
	TemperatureBottom TEXT NOT NULL DEFAULT '',
	Visibility TEXT NOT NULL DEFAULT '',
	Weight TEXT NOT NULL DEFAULT '',
	Operator TEXT NOT NULL DEFAULT '',
	OperatorRating TEXT NOT NULL DEFAULT '',
	DiveBuddy TEXT NOT NULL DEFAULT '',
	VerifierBuddy INTEGER NOT NULL DEFAULT 0,
	VerifierDiveMaster INTEGER NOT NULL DEFAULT 0,
	VerifierInstructor INTEGER NOT NULL DEFAULT 0,
	Comment TEXT NOT NULL DEFAULT '',
	DiveRating TEXT NOT NULL DEFAULT '',
	RNT TEXT NOT NULL DEFAULT '',
	ABT TEXT NOT NULL DEFAULT '',
	TBT TEXT NOT NULL DEFAULT '',
	DiveType TEXT NOT NULL DEFAULT '',
	Unit TEXT NOT NULL DEFAULT '',
	DiveProfile TEXT NOT NULL DEFAULT '',
	Weather TEXT NOT NULL DEFAULT '',
	Signature TEXT NOT NULL DEFAULT '',
	Locked INTEGER NOT NULL DEFAULT 0,
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE DecoStops_tab (
	Id INTEGER PRIMARY KEY,
	DiveId INTEGER NOT NULL DEFAULT 0,
	Depth REAL NOT NULL DEFAULT 0,
	Time INTEGER NOT NULL DEFAULT 0,
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE SynchronizeDecoStops_tab (
	Desktop INTEGER NOT NULL,
	PocketPC INTEGER NOT NULL,
	SyncDate TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

-- Records deleted on the desktop that the next export deletes on the handheld.
CREATE TABLE Delete_tab (
	Type TEXT NOT NULL,
	ID INTEGER NOT NULL
);

-- Buddies, operators, weightings and the handheld exchange



-- The dive's tanks, photos, kit links and GPS points

CREATE TABLE GasMixes_tab (
	Cylinder INTEGER PRIMARY KEY,
	DiveId INTEGER NOT NULL DEFAULT 0,
	TankSize TEXT NOT NULL DEFAULT '',
	PressureStart TEXT NOT NULL DEFAULT '',
	PressureEnd TEXT NOT NULL DEFAULT '',
	O2 TEXT NOT NULL DEFAULT '',
	N2 TEXT NOT NULL DEFAULT '',
	He TEXT NOT NULL DEFAULT '',
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE SynchronizeGasMixes_tab (
	Desktop INTEGER NOT NULL,
	PocketPC INTEGER NOT NULL,
	SyncDate TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE Photos_tab (
	Id INTEGER PRIMARY KEY,
	DiveId INTEGER NOT NULL DEFAULT 0,
	Description TEXT NOT NULL DEFAULT '',
	Path TEXT NOT NULL DEFAULT '',
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

-- The diver's kit items, and the links of a dive to the items used on it.
CREATE TABLE DiveKit_tab (
	Id INTEGER PRIMARY KEY,
	DiverId INTEGER NOT NULL DEFAULT 0,
	Type TEXT NOT NULL DEFAULT '',
	Model TEXT NOT NULL DEFAULT '',
	Brand TEXT NOT NULL DEFAULT '',
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE KitDive_tab (
	DiveId INTEGER NOT NULL,
	KitId INTEGER NOT NULL,
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);

CREATE TABLE GPS_tab (
	Id INTEGER PRIMARY KEY,
	DiveId INTEGER NOT NULL DEFAULT 0,
	Latitude TEXT NOT NULL DEFAULT '',
	Longitude TEXT NOT NULL DEFAULT '',
	Comment TEXT NOT NULL DEFAULT '',
	LastUpdated TEXT NOT NULL DEFAULT '2000-01-01 00:00:00'
);



-- Locations and dive sites



-- Initial data: one diver, so that a fresh install has a current diver.
INSERT INTO Divers_tab (Id, FirstName, LastName, Selected, LastUpdated) VALUES (1, 'New', 'Diver', 1, '2000-01-01 00:00:00');
