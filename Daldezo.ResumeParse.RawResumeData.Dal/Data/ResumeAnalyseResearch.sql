-- ResumeAnalyseResearch (SQLite): the table that 032 FieldWeightDal.GetWeightList reads for 040 ScoreModelHelper.
-- FileName is a field or property name; the weights are numbers kept as TEXT, as ReaderHelper.GetString reads them.
-- Seed: even weights (new = old) for the common fields; 040 then keeps the old parse's value where it has one.
CREATE TABLE t_field_weight (FileName TEXT, weight_new TEXT, weight_old TEXT);
INSERT INTO t_field_weight (FileName, weight_new, weight_old) VALUES
  ('Name', '1', '1'), ('Gender', '1', '1'), ('Phone', '1', '1'), ('Email', '1', '1'), ('Address', '1', '1'),
  ('School', '1', '1'), ('Major', '1', '1'), ('Degree', '1', '1'), ('StartingDate', '1', '1'), ('EndingDate', '1', '1'),
  ('Company', '1', '1'), ('JobTitle', '1', '1'), ('JobDescription', '1', '1'), ('ProjectName', '1', '1'), ('Skill', '1', '1');
