-- ATS common database (connection "GarlavikAtsCommon"): the skill and oral-grade tables that the
-- 003 readers query; t_OralGrade stays empty, as nothing calls its cache. The build runs this
-- script into GarlavikAtsCommon.db. The stored procedures p_icam_resume_oral and
-- p_icam_resume_written (ForeignOral, ForeignWritten) are SQL Server only.

CREATE TABLE t_skill (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
CREATE TABLE t_OralGrade (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);

INSERT INTO t_skill (id, name) VALUES
(1, 'Java'), (2, 'C#'), (3, 'C++'), (4, 'Python'), (5, 'JavaScript'), (6, 'SQL Server'), (7, 'Oracle'),
(8, 'MySQL'), (9, 'Linux'), (10, '.NET'), (11, 'HTML'), (12, 'PHP'), (13, 'Android'), (14, 'iOS'),
(15, 'Photoshop'), (16, 'AutoCAD'), (17, 'SAP'), (18, 'Excel'), (19, 'Word'), (20, 'PowerPoint');
