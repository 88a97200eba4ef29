-- The dive tables database (DiveTables.db in the data folder). Columns stand in the order that
-- the code's INSERT ... VALUES statements fill them.

CREATE TABLE DiveTables_tab (
	tableId INTEGER PRIMARY KEY,
	Name TEXT NOT NULL DEFAULT '',
	unit TEXT NOT NULL DEFAULT '',
	type TEXT NOT NULL DEFAULT '',
	version TEXT NOT NULL DEFAULT ''
);

CREATE TABLE RDColumn_tab (
	tableId INTEGER NOT NULL,
	pos TEXT NOT NULL DEFAULT '',
	value TEXT NOT NULL DEFAULT ''
);

CREATE TABLE RDRow_tab (
	tableId INTEGER NOT NULL,
	pos TEXT NOT NULL DEFAULT '',
	value TEXT NOT NULL DEFAULT ''
);

CREATE TABLE RD_tab (
	tableId INTEGER NOT NULL,
	row INTEGER NOT NULL,
	"column" INTEGER NOT NULL,
	depth TEXT NOT NULL DEFAULT '',
	pressure_group TEXT NOT NULL DEFAULT '',
	time TEXT NOT NULL DEFAULT ''
);
