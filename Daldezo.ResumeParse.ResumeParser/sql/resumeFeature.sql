-- JointProbability's matrices (connection "resumeFeatureMySql2015-04-10", plain mode) in MariaDB, run as the
-- server's root by 027's mariadb.sh. probabilitymatrix1: the word, then P(field) for each field column;
-- lengthprobability1: the phrase's token count, then the same fields in the same order; sp_GetNumberByCondition
-- gives the length whose row stands for lengths the table lacks.

CREATE DATABASE IF NOT EXISTS resumeFeature CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'resume'@'localhost' IDENTIFIED BY 'resume';
CREATE USER IF NOT EXISTS 'resume'@'127.0.0.1' IDENTIFIED BY 'resume';
GRANT ALL ON resumeFeature.* TO 'resume'@'localhost';
GRANT ALL ON resumeFeature.* TO 'resume'@'127.0.0.1';
USE resumeFeature;

CREATE OR REPLACE TABLE probabilitymatrix1 (
  ListingWord VARCHAR(64) NOT NULL PRIMARY KEY,
  Name DOUBLE NOT NULL, School DOUBLE NOT NULL, Major DOUBLE NOT NULL,
  Company DOUBLE NOT NULL, JobTitle DOUBLE NOT NULL, Skill DOUBLE NOT NULL
);
INSERT INTO probabilitymatrix1 VALUES
('计算机', 0.001, 0.05, 0.6, 0.05, 0.1, 0.4),
('图像',   0.001, 0.01, 0.3, 0.01, 0.05, 0.5),
('大学',   0.001, 0.9, 0.05, 0.01, 0.001, 0.001),
('公司',   0.001, 0.01, 0.001, 0.9, 0.01, 0.001),
('工程师', 0.001, 0.001, 0.01, 0.01, 0.8, 0.05),
('张',     0.5, 0.001, 0.001, 0.001, 0.001, 0.001);

CREATE OR REPLACE TABLE lengthprobability1 (
  length INT NOT NULL PRIMARY KEY,
  Name DOUBLE NOT NULL, School DOUBLE NOT NULL, Major DOUBLE NOT NULL,
  Company DOUBLE NOT NULL, JobTitle DOUBLE NOT NULL, Skill DOUBLE NOT NULL
);
INSERT INTO lengthprobability1 VALUES
(1, 0.3, 0.1, 0.2, 0.05, 0.2, 0.4),
(2, 0.5, 0.3, 0.4, 0.2, 0.4, 0.3),
(3, 0.1, 0.4, 0.3, 0.4, 0.3, 0.2),
(4, 0.05, 0.15, 0.1, 0.3, 0.1, 0.1),
(5, 0.01, 0.05, 0.05, 0.05, 0.05, 0.05);

DROP PROCEDURE IF EXISTS sp_GetNumberByCondition;
CREATE PROCEDURE sp_GetNumberByCondition() SELECT MAX(length) FROM lengthprobability1;
