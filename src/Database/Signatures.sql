-- Schema of the signature database (AppContext.GetSignaturesDbPath(): Signatures.db in the data folder).
-- DatabaseDetail holds the version; each list table is named by the [Value] of its eSecScanType
-- and holds one signature entry per row in column d. The rows come with the database update.
CREATE TABLE DatabaseDetail (Version INTEGER NOT NULL);
CREATE TABLE files (d TEXT NOT NULL);
CREATE TABLE folders (d TEXT NOT NULL);
CREATE TABLE services (d TEXT NOT NULL);
CREATE TABLE softwares (d TEXT NOT NULL);
CREATE TABLE regkeyvalues (d TEXT NOT NULL);
CREATE TABLE clsid (d TEXT NOT NULL);
CREATE TABLE tasks (d TEXT NOT NULL);
CREATE TABLE chrmext (d TEXT NOT NULL);
CREATE TABLE chrmfiles (d TEXT NOT NULL);
CREATE TABLE ffxext (d TEXT NOT NULL);
CREATE TABLE ffxfiles (d TEXT NOT NULL);
CREATE TABLE ieurls (d TEXT NOT NULL);
CREATE TABLE Productids (d TEXT NOT NULL);
