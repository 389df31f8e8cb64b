-- Completion weights (connection "CompositeResumeSearchDB") read by 038 BoostUtil: Key is
-- "Group.Field", Weight its weight. [Configuration] scores resumes with a name,
-- [Configuration-dev.0] those without. The build runs this script into CompositeResumeSearch.db.

CREATE TABLE [Configuration] ([Key] TEXT PRIMARY KEY, Weight REAL NOT NULL);
CREATE TABLE [Configuration-dev.0] ([Key] TEXT PRIMARY KEY, Weight REAL NOT NULL);

INSERT INTO [Configuration] ([Key], Weight) VALUES
('Completion.UserName', 0.06),
('Completion.Phone', 0.06),
('Completion.AlternativePhone', 0.02),
('Completion.Sex', 0.03),
('Completion.BirthDay', 0.04),
('Completion.WorkYears', 0.05),
('Completion.City', 0.05),
('Completion.Email', 0.06),
('Completion.CurrentIndustry', 0.04),
('Completion.Role', 0.06),
('Completion.Salary', 0.03),
('Completion.Company', 0.06),
('Completion.OtherCompany', 0.04),
('Completion.LastTwoWork', 0.04),
('Completion.IntentionLocation', 0.03),
('Completion.IntentionRole', 0.03),
('Completion.IntentionIndustry', 0.03),
('Completion.IntendSalary', 0.03),
('Completion.SelfEvaluation', 0.04),
('Completion.ExperienceDetail', 0.04),
('Completion.EmployerList', 0.02),
('Completion.TitleList', 0.02),
('Completion.Degree', 0.06),
('Completion.School', 0.06),
('Completion.Major', 0.04),
('Completion.SecondEducation', 0.03),
('Completion.LanguageId', 0.05),
('Completion.TextLength', 3000),
('Completion.TextScale', 1000);

INSERT INTO [Configuration-dev.0] ([Key], Weight) SELECT [Key], Weight FROM [Configuration];
