-- Rank weights (connection "Garlavik.Resume.ResumeSearch") read by 016 BoostUtil through
-- ResumeSearchDataContext: name is "section.key", value its weight. t_resume_rank_config scores
-- resumes with a name, t_resume_rank_config_old those without. The build runs this script into
-- ResumeSearch.db.

CREATE TABLE t_resume_rank_config (name TEXT PRIMARY KEY, value REAL NOT NULL);
CREATE TABLE t_resume_rank_config_old (name TEXT PRIMARY KEY, value REAL NOT NULL);

INSERT INTO t_resume_rank_config (name, value) VALUES
('completion.name', 0.06),
('completion.phone', 0.06),
('completion.alternative_phone', 0.02),
('completion.gender', 0.03),
('completion.birthday', 0.04),
('completion.work_years', 0.05),
('completion.city', 0.05),
('completion.email', 0.06),
('completion.current_industry', 0.04),
('completion.current_title', 0.06),
('completion.current_salary', 0.03),
('completion.recent_employer', 0.06),
('completion.previous_employers', 0.04),
('completion.work_exp', 0.04),
('completion.expected_location', 0.03),
('completion.expected_role', 0.03),
('completion.expected_industry', 0.03),
('completion.expected_salary', 0.03),
('completion.self_evaluation', 0.04),
('completion.other_experience_detail', 0.04),
('completion.company_list', 0.02),
('completion.title_list', 0.02),
('completion.qualification', 0.06),
('completion.university', 0.06),
('completion.major', 0.04),
('completion.second_edu', 0.03),
('completion.english_level', 0.05),
('completion.full_text_average', 3000),
('completion.full_text_variance', 1000),
('boost.salary_average', 8000),
('boost.work_years_threshold', 10),
('boost.qualification_1', 0.2),
('boost.qualification_2', 0.3),
('boost.qualification_3', 0.5),
('boost.qualification_4', 0.7),
('boost.qualification_5', 0.85),
('boost.qualification_6', 1),
('boost.university_not', 0.2),
('boost.university_other', 0.4),
('boost.university_domestic_top_10', 1),
('boost.university_domestic_top_30', 0.85),
('boost.university_domestic_top_100', 0.7),
('boost.english_level_other', 0.3),
('boost.english_level_medium', 0.7),
('boost.english_level_high', 1),
('weight.completion', 0.4),
('weight.boost_expected_salary', 0.1),
('weight.boost_current_salary', 0.1),
('weight.boost_work_years', 0.1),
('weight.boost_qualification', 0.1),
('weight.boost_university', 0.1),
('weight.boost_english_level', 0.1);

INSERT INTO t_resume_rank_config_old (name, value) SELECT name, value FROM t_resume_rank_config;
