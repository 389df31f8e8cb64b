-- Category database (connection "GarlavikCategory"): every table the 003 readers query, with the
-- rows real resumes need. The tables whose caches nothing calls (company scales, entry times, job
-- function directories, university groups and rankings) stay empty. Columns are read by position, so each table keeps the column order of
-- its readers, and every string column is NOT NULL. The build runs this script into GarlavikCategory.db.

CREATE TABLE t_area (id INTEGER PRIMARY KEY, code TEXT NOT NULL, name TEXT NOT NULL, name_en TEXT NOT NULL,
    level INTEGER NOT NULL, parent_id INTEGER NOT NULL, [order] INTEGER NOT NULL DEFAULT 0);
CREATE TABLE t_company_scale (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL,
    scalar_lower INTEGER NOT NULL, scalar_upper INTEGER NOT NULL);
CREATE TABLE t_company_type (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_currency (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL, code TEXT NOT NULL, sign TEXT NOT NULL);
CREATE TABLE t_degree (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_document_type (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_entry_time (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_grade (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_industry (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL, level INTEGER NOT NULL, parent_id INTEGER NOT NULL);
CREATE TABLE t_job_function (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL, level INTEGER NOT NULL, parent_id INTEGER NOT NULL);
CREATE TABLE t_job_function_directory_listing (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_job_function_directory (directory_id INTEGER NOT NULL, job_function_id INTEGER NOT NULL);
CREATE TABLE t_job_type (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_language (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_language_grade (id INTEGER PRIMARY KEY, language_id INTEGER NOT NULL, name TEXT NOT NULL, name_en TEXT NOT NULL);
CREATE TABLE t_major (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL, level INTEGER NOT NULL, parent_id INTEGER NOT NULL);
CREATE TABLE t_university (id INTEGER PRIMARY KEY, name TEXT NOT NULL, name_en TEXT NOT NULL, area_id INTEGER NOT NULL);
CREATE TABLE t_university_group_item (university_id INTEGER NOT NULL, group_id INTEGER NOT NULL);
CREATE TABLE t_university_ranking (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
CREATE TABLE t_university_rank (id INTEGER PRIMARY KEY, rank INTEGER NOT NULL, ranking_id INTEGER NOT NULL, university_id INTEGER NOT NULL);

-- Countries are level 1; China is id 41 (the readers name it). Under China: provinces and
-- municipalities (level 2), cities and the municipalities' districts (level 3), city districts
-- (level 4). ParseArea maps 广州 to id 4.
INSERT INTO t_area (id, code, name, name_en, level, parent_id, [order]) VALUES
(41, 'CN', '中国', 'China', 1, 0, 100),
(42, 'US', '美国', 'United States', 1, 0, 90),
(43, 'JP', '日本', 'Japan', 1, 0, 80),
(44, 'GB', '英国', 'United Kingdom', 1, 0, 70),
(45, 'DE', '德国', 'Germany', 1, 0, 60),
(46, 'FR', '法国', 'France', 1, 0, 50),
(47, 'CA', '加拿大', 'Canada', 1, 0, 40),
(48, 'AU', '澳大利亚', 'Australia', 1, 0, 30),
(49, 'SG', '新加坡', 'Singapore', 1, 0, 20),
(50, 'KR', '韩国', 'Korea', 1, 0, 10),
(1, '110000', '北京', 'Beijing', 2, 41, 99),
(2, '310000', '上海', 'Shanghai', 2, 41, 98),
(3, '120000', '天津', 'Tianjin', 2, 41, 97),
(5, '500000', '重庆', 'Chongqing', 2, 41, 96),
(6, '440000', '广东', 'Guangdong', 2, 41, 95),
(7, '320000', '江苏', 'Jiangsu', 2, 41, 94),
(8, '330000', '浙江', 'Zhejiang', 2, 41, 93),
(9, '510000', '四川', 'Sichuan', 2, 41, 92),
(10, '420000', '湖北', 'Hubei', 2, 41, 91),
(11, '210000', '辽宁', 'Liaoning', 2, 41, 90),
(12, '370000', '山东', 'Shandong', 2, 41, 89),
(13, '350000', '福建', 'Fujian', 2, 41, 88),
(101, '110105', '朝阳区', 'Chaoyang', 3, 1, 50),
(102, '110108', '海淀区', 'Haidian', 3, 1, 49),
(103, '110101', '东城区', 'Dongcheng', 3, 1, 48),
(104, '110102', '西城区', 'Xicheng', 3, 1, 47),
(201, '310115', '浦东新区', 'Pudong', 3, 2, 46),
(202, '310104', '徐汇区', 'Xuhui', 3, 2, 45),
(203, '310101', '黄浦区', 'Huangpu', 3, 2, 44),
(301, '120101', '和平区', 'Heping', 3, 3, 43),
(501, '500103', '渝中区', 'Yuzhong', 3, 5, 42),
(4, '440100', '广州', 'Guangzhou', 3, 6, 41),
(601, '440300', '深圳', 'Shenzhen', 3, 6, 40),
(602, '441900', '东莞', 'Dongguan', 3, 6, 39),
(701, '320100', '南京', 'Nanjing', 3, 7, 38),
(702, '320500', '苏州', 'Suzhou', 3, 7, 37),
(801, '330100', '杭州', 'Hangzhou', 3, 8, 36),
(802, '330200', '宁波', 'Ningbo', 3, 8, 35),
(901, '510100', '成都', 'Chengdu', 3, 9, 34),
(1001, '420100', '武汉', 'Wuhan', 3, 10, 33),
(1101, '210100', '沈阳', 'Shenyang', 3, 11, 32),
(1102, '210200', '大连', 'Dalian', 3, 11, 31),
(1201, '370100', '济南', 'Jinan', 3, 12, 30),
(1202, '370200', '青岛', 'Qingdao', 3, 12, 29),
(1301, '350100', '福州', 'Fuzhou', 3, 13, 28),
(1302, '350200', '厦门', 'Xiamen', 3, 13, 27),
(40101, '440106', '天河区', 'Tianhe', 4, 4, 10),
(60101, '440305', '南山区', 'Nanshan', 4, 601, 9),
(80101, '330106', '西湖区', 'Xihu', 4, 801, 8);

INSERT INTO t_company_type (id, name, name_en) VALUES
(1, '外资(欧美)', 'Foreign (Europe/America)'),
(2, '外资(非欧美)', 'Foreign (Non-Europe/America)'),
(3, '合资', 'Joint Venture'),
(4, '国企', 'State-owned Enterprise'),
(5, '民营公司', 'Private Company'),
(6, '外企代表处', 'Representative Office'),
(7, '政府机关', 'Government'),
(8, '事业单位', 'Public Institution'),
(9, '非营利组织', 'Non-profit Organization'),
(10, '上市公司', 'Listed Company');

INSERT INTO t_currency (id, name, name_en, code, sign) VALUES
(1, '人民币', 'RMB', 'CNY', '¥'),
(2, '美元', 'US Dollar', 'USD', '$'),
(3, '欧元', 'Euro', 'EUR', '€'),
(4, '英镑', 'British Pound', 'GBP', '£'),
(5, '日元', 'Japanese Yen', 'JPY', 'JP¥'),
(6, '港币', 'Hong Kong Dollar', 'HKD', 'HK$');

-- Ids match Garlavik.Portal.Model.DegreeType.
INSERT INTO t_degree (id, name, name_en) VALUES
(1, '高中', 'High School'),
(2, '中专', 'Technical School'),
(3, '大专', 'Junior College'),
(4, '本科', 'Bachelor'),
(5, '硕士', 'Master'),
(6, '博士', 'Doctor');

INSERT INTO t_document_type (id, name, name_en) VALUES
(1, '身份证', 'ID Card'),
(2, '护照', 'Passport'),
(3, '军官证', 'Military ID'),
(4, '港澳通行证', 'Hong Kong and Macao Pass'),
(5, '台胞证', 'Taiwan Compatriot Permit');

INSERT INTO t_grade (id, name, name_en) VALUES
(1, '一般', 'Basic'),
(2, '良好', 'Good'),
(3, '熟练', 'Skilled'),
(4, '精通', 'Expert');

INSERT INTO t_industry (id, name, name_en, level, parent_id) VALUES
(1, '计算机/互联网/通信/电子', 'IT/Internet/Telecom/Electronics', 1, 0),
(2, '会计/金融/银行/保险', 'Accounting/Finance/Banking/Insurance', 1, 0),
(3, '贸易/消费/制造/营运', 'Trade/Consumer/Manufacturing', 1, 0),
(4, '制药/医疗', 'Pharmaceuticals/Healthcare', 1, 0),
(5, '广告/媒体', 'Advertising/Media', 1, 0),
(6, '房地产/建筑', 'Real Estate/Construction', 1, 0),
(7, '专业服务/教育/培训', 'Professional Services/Education', 1, 0),
(8, '服务业', 'Services', 1, 0),
(9, '物流/运输', 'Logistics/Transportation', 1, 0),
(10, '能源/原材料', 'Energy/Raw Materials', 1, 0),
(11, '政府/非营利组织/其他', 'Government/Non-profit/Others', 1, 0),
(101, '计算机软件', 'Computer Software', 2, 1),
(102, '互联网/电子商务', 'Internet/E-commerce', 2, 1),
(103, '计算机硬件', 'Computer Hardware', 2, 1),
(104, 'IT服务(系统/数据/维护)', 'IT Services', 2, 1),
(105, '通信/电信/网络设备', 'Telecommunications', 2, 1),
(106, '电子技术/半导体/集成电路', 'Electronics/Semiconductors', 2, 1),
(201, '银行', 'Banking', 2, 2),
(202, '保险', 'Insurance', 2, 2),
(203, '金融/投资/证券', 'Finance/Investment/Securities', 2, 2),
(204, '会计/审计', 'Accounting/Auditing', 2, 2),
(301, '快速消费品(食品/饮料/日化)', 'FMCG', 2, 3),
(302, '批发/零售', 'Wholesale/Retail', 2, 3),
(303, '机械/设备/重工', 'Machinery/Equipment', 2, 3),
(304, '汽车/摩托车', 'Automotive', 2, 3),
(401, '制药/生物工程', 'Pharmaceuticals/Biotechnology', 2, 4),
(402, '医疗/护理/卫生', 'Medical/Healthcare', 2, 4),
(501, '广告', 'Advertising', 2, 5),
(502, '媒体/出版/影视', 'Media/Publishing/Film', 2, 5),
(601, '房地产', 'Real Estate', 2, 6),
(602, '建筑/建材/工程', 'Construction/Engineering', 2, 6),
(701, '教育/培训/院校', 'Education/Training', 2, 7),
(702, '专业服务(咨询/人力资源)', 'Consulting/Human Resources', 2, 7),
(703, '法律', 'Legal', 2, 7),
(801, '酒店/餐饮', 'Hotels/Restaurants', 2, 8),
(802, '旅游/度假', 'Travel/Tourism', 2, 8),
(901, '交通/运输/物流', 'Transportation/Logistics', 2, 9),
(1001, '石油/化工/矿产', 'Oil/Chemicals/Mining', 2, 10),
(1002, '能源/水利', 'Energy/Utilities', 2, 10),
(1101, '政府/公共事业', 'Government/Public Sector', 2, 11),
(1102, '非营利组织', 'Non-profit', 2, 11);

INSERT INTO t_job_function (id, name, name_en, level, parent_id) VALUES
(1, '计算机/互联网/通信', 'IT/Internet/Telecom', 1, 0),
(2, '销售/市场', 'Sales/Marketing', 1, 0),
(3, '财务/审计/税务', 'Finance/Audit/Tax', 1, 0),
(4, '人力资源/行政', 'HR/Administration', 1, 0),
(5, '经营管理', 'General Management', 1, 0),
(6, '教育/法律/医疗/翻译', 'Education/Legal/Medical/Translation', 1, 0),
(101, '高级软件工程师', 'Senior Software Engineer', 2, 1),
(102, '软件工程师', 'Software Engineer', 2, 1),
(103, '系统架构师', 'System Architect', 2, 1),
(104, '测试工程师', 'Test Engineer', 2, 1),
(105, '数据库管理员', 'Database Administrator', 2, 1),
(106, '网络工程师', 'Network Engineer', 2, 1),
(107, '项目经理', 'Project Manager', 2, 1),
(108, '产品经理', 'Product Manager', 2, 1),
(201, '销售经理', 'Sales Manager', 2, 2),
(202, '销售代表', 'Sales Representative', 2, 2),
(203, '市场经理', 'Marketing Manager', 2, 2),
(301, '财务经理', 'Finance Manager', 2, 3),
(302, '会计', 'Accountant', 2, 3),
(303, '审计', 'Auditor', 2, 3),
(401, '人力资源经理', 'HR Manager', 2, 4),
(402, '行政助理', 'Administrative Assistant', 2, 4),
(501, '总经理', 'General Manager', 2, 5),
(601, '教师', 'Teacher', 2, 6),
(602, '律师', 'Lawyer', 2, 6),
(603, '医生', 'Physician', 2, 6),
(604, '翻译', 'Translator', 2, 6);

INSERT INTO t_job_type (id, name, name_en) VALUES
(1, '全职', 'Full-time'),
(2, '兼职', 'Part-time'),
(3, '实习', 'Internship'),
(4, '临时', 'Temporary');

-- English is id 1: ConvertUtil and BoostUtil score the language with id 1.
INSERT INTO t_language (id, name, name_en) VALUES
(1, '英语', 'English'),
(2, '日语', 'Japanese'),
(3, '法语', 'French'),
(4, '德语', 'German'),
(5, '俄语', 'Russian'),
(6, '韩语', 'Korean'),
(7, '西班牙语', 'Spanish'),
(8, '普通话', 'Mandarin'),
(9, '粤语', 'Cantonese');

-- English grades (ids match Garlavik.Portal.Model.EnglishLevel), then Japanese ones.
INSERT INTO t_language_grade (id, language_id, name, name_en) VALUES
(1, 1, '一般', 'Fair'),
(2, 1, '良好', 'Good'),
(3, 1, '大学英语四级', 'CET-4'),
(4, 1, '大学英语六级', 'CET-6'),
(5, 1, '熟练', 'Fluent'),
(6, 1, '英语专业八级', 'TEM-8'),
(7, 1, '精通', 'Proficient'),
(8, 2, '日语一级', 'JLPT N1'),
(9, 2, '日语二级', 'JLPT N2');

INSERT INTO t_major (id, name, name_en, level, parent_id) VALUES
(1, '工学', 'Engineering', 1, 0),
(2, '经济学', 'Economics', 1, 0),
(3, '管理学', 'Management', 1, 0),
(101, '计算机科学与技术', 'Computer Science and Technology', 2, 1),
(102, '软件工程', 'Software Engineering', 2, 1),
(103, '电子信息工程', 'Electronic Information Engineering', 2, 1),
(201, '金融学', 'Finance', 2, 2),
(202, '国际经济与贸易', 'International Economics and Trade', 2, 2),
(301, '工商管理', 'Business Administration', 2, 3),
(302, '会计学', 'Accounting', 2, 3);

INSERT INTO t_university (id, name, name_en, area_id) VALUES
(1, '北京大学', 'Peking University', 1),
(2, '清华大学', 'Tsinghua University', 1),
(3, '复旦大学', 'Fudan University', 2),
(4, '上海交通大学', 'Shanghai Jiao Tong University', 2),
(5, '浙江大学', 'Zhejiang University', 801),
(6, '南京大学', 'Nanjing University', 701),
(7, '武汉大学', 'Wuhan University', 1001),
(8, '中山大学', 'Sun Yat-sen University', 4);
-- Ranking 1 is the domestic ranking (BoostUtil's default university_domestic_rank_id).
INSERT INTO t_university_rank (id, rank, ranking_id, university_id) VALUES
(1, 1, 1, 1), (2, 2, 1, 2), (3, 3, 1, 3), (4, 4, 1, 5), (5, 5, 1, 4), (6, 6, 1, 6), (7, 9, 1, 7), (8, 10, 1, 8);
