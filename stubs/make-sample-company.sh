#!/usr/bin/env bash
# Sample company maker (a stand-in for the host's own company setup): builds a source company
# data folder for the Move Jobs wizard with Debian's sqlite3. Every data file is an SQLite file.
# Usage: bash stubs/make-sample-company.sh FOLDER
set -euo pipefail
folder=${1:?usage: make-sample-company.sh FOLDER}
mkdir -p "$folder"
cd "$folder"
rm -f ts.ctl master.ABM master.SBM master.PJM document.PJD correspondence.PJC FieldReports.PJF log.PJL
printf 'CompanyName=Sample Builders Ltd\nDescription=Sample company\nFolderType=AccpacData\n' > ts.ctl
sqlite3 master.ABM 'CREATE TABLE AB_Company (NAME TEXT);'
sqlite3 master.SBM 'CREATE TABLE SB_Setting (NAME TEXT, VALUE TEXT);'
sqlite3 master.PJM <<'SQL'
CREATE TABLE PJ_Job (JNUM TEXT, JDESC TEXT, JSTATUS SMALLINT, JTYPE TEXT, JACTSDT DATE, JACTCDT DATE);
CREATE TABLE PJ_Section (SECTIONNUM SMALLINT, SECTIONLEN SMALLINT);
CREATE TABLE PJ_CustomField (FIELDNAME TEXT, FIELDTYPE TEXT, FIELDLEN SMALLINT);
CREATE TABLE PJ_CustomLog (LOGNAME TEXT, TABLENAME TEXT);
INSERT INTO PJ_Job VALUES
  ('10-1', 'Office tower', 1, 'Commercial', '2026-02-02', NULL),
  ('2-10', 'Main street school', 1, 'Public', '2026-03-16', NULL),
  ('2-9', 'Riverside houses', 2, 'Residential', NULL, NULL),
  ('3-1', 'Library roof', 3, 'Public', '2025-04-07', '2025-11-28'),
  ('1-20', 'Warehouse', 3, 'Commercial', '2025-01-13', '2025-09-30'),
  ('4-2', 'Bridge repair', 4, 'Public', '2026-05-04', NULL);
INSERT INTO PJ_Section VALUES (1, 2), (2, 2);
INSERT INTO PJ_CustomField VALUES ('Architect', 'Text', 30);
INSERT INTO PJ_CustomLog VALUES ('Site visits', 'PJ_LogSiteVisits');
SQL
sqlite3 document.PJD 'CREATE TABLE PJ_Document (JNUM TEXT, TITLE TEXT);'
sqlite3 correspondence.PJC 'CREATE TABLE PJ_Correspondence (JNUM TEXT, SUBJECT TEXT);'
sqlite3 FieldReports.PJF 'CREATE TABLE PJ_FieldReport (JNUM TEXT, REPORTDATE DATE, NOTES TEXT);'
sqlite3 log.PJL 'CREATE TABLE PJ_Log (JNUM TEXT, ENTRY TEXT); CREATE TABLE PJ_LogSiteVisits (JNUM TEXT, VISITDATE DATE, NOTES TEXT);'
echo "Sample company made in $folder"
