-- The game's read-only tables (static_db.sqlite), made on a first start when the file is missing.
-- Columns as the row classes' DBColumn attributes say: E_Int INTEGER, E_Float FLOAT, E_String and
-- E_BigInteger (plain digits) TEXT. No cell is NULL. Ids and counts are the ones the code reads.
-- Balance numbers and names are not in the code: they are plain, made by the rules written beside them.
BEGIN;

-- Big numbers: each rule gives x = log10(value); the view writes it as digits (15 significant, then zeros).
CREATE TEMP TABLE big (t TEXT, id INTEGER, k TEXT, x REAL);
CREATE TEMP VIEW bigtext AS SELECT t, id, k, CASE
  WHEN x IS NULL THEN '0'
  WHEN x < 15 THEN printf('%d', CAST(round(pow(10, x)) AS INTEGER))
  ELSE printf('%d', min(CAST(pow(10, x - floor(x) + 14) AS INTEGER), 999999999999999))
    || printf('%.*c', CAST(floor(x) AS INTEGER) - 14, '0') END AS s FROM big;

-- Heroes: ten slots, each in qualities 1 to 4 (ids 1-10, 11-20, 21-30, 31-40). Names of the slots as
-- GameLogin3D.GetHeroName gives them; odd slots are physical ("物理"), even ones magic.
CREATE TABLE st_farmer (id INTEGER PRIMARY KEY, name TEXT, "desc" TEXT, type TEXT, quality INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 40),
  slot(s, name) AS (VALUES (1, '精灵射手'), (2, '克拉克'), (3, '篮球小子'), (4, '卡尔'), (5, '战神'),
    (6, '莉莉丝'), (7, '双刀火鸡'), (8, '旱魃'), (9, '花野真衣'), (10, '凯丽'))
INSERT INTO st_farmer SELECT i, name, name || ' ' || ((i - 1) / 10 + 1) || '星',
  CASE WHEN s % 2 = 1 THEN '物理' ELSE '魔法' END, (i - 1) / 10 + 1 FROM n JOIN slot ON s = (i - 1) % 10 + 1;

-- Five skills a slot (st_id 1-10), unlocked at hero levels 10, 25, 50, 100 and 200.
CREATE TABLE st_farmerskill (id INTEGER PRIMARY KEY, st_id INTEGER, name TEXT, "desc" TEXT, unlocklevel INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 50)
INSERT INTO st_farmerskill SELECT i, (i - 1) / 5 + 1, '技能' || i, '伤害+' || (((i - 1) % 5 + 1) * 10) || '%',
  CASE (i - 1) % 5 WHEN 0 THEN 10 WHEN 1 THEN 25 WHEN 2 THEN 50 WHEN 3 THEN 100 ELSE 200 END FROM n;

-- Hero levels 0 to 2000, quality q: the next level costs 5*10^q * 1.07^L coins, the dps at level L is
-- 10^q * L * 1.05^L, and heroN_10Level is the cost of levels 1 to L together (the sum of that series).
CREATE TABLE st_farmerupgrade (id INTEGER PRIMARY KEY, hero1coin TEXT, hero1dps TEXT, hero1_10Level TEXT,
  hero2coin TEXT, hero2dps TEXT, hero2_10Level TEXT, hero3coin TEXT, hero3dps TEXT, hero3_10Level TEXT,
  hero4coin TEXT, hero4dps TEXT, hero4_10Level TEXT);
WITH RECURSIVE n(l) AS (SELECT 0 UNION ALL SELECT l + 1 FROM n WHERE l < 2000),
  q(q) AS (VALUES (1), (2), (3), (4)), kind(k) AS (VALUES ('coin'), ('dps'), ('_10Level'))
INSERT INTO big SELECT 'fu', l, 'hero' || q || k, CASE
    WHEN k = 'coin' THEN log10(5) + q + l * log10(1.07)
    WHEN l = 0 THEN NULL
    WHEN k = 'dps' THEN q + log10(l) + l * log10(1.05)
    ELSE log10(5) + q + log10(1.07 / 0.07) + log10(pow(1.07, l) - 1) END FROM n, q, kind;
INSERT INTO st_farmerupgrade SELECT id,
  max(CASE k WHEN 'hero1coin' THEN s END), max(CASE k WHEN 'hero1dps' THEN s END), max(CASE k WHEN 'hero1_10Level' THEN s END),
  max(CASE k WHEN 'hero2coin' THEN s END), max(CASE k WHEN 'hero2dps' THEN s END), max(CASE k WHEN 'hero2_10Level' THEN s END),
  max(CASE k WHEN 'hero3coin' THEN s END), max(CASE k WHEN 'hero3dps' THEN s END), max(CASE k WHEN 'hero3_10Level' THEN s END),
  max(CASE k WHEN 'hero4coin' THEN s END), max(CASE k WHEN 'hero4dps' THEN s END), max(CASE k WHEN 'hero4_10Level' THEN s END)
  FROM bigtext WHERE t = 'fu' GROUP BY id ORDER BY id;

-- Gates 1 to 3500 by the code's own rules (Tools.GetZombieNormalHP, GetZombieBossHP, GetZombieNormalCoin):
-- HP 32 * 1.57^n up to gate 150, then * 1.7 a gate; boss 32 * 1.62^n, then * 1.92; coin 100 at gate 1,
-- then HP * 3 / n.
CREATE TABLE upgrade_data (id INTEGER PRIMARY KEY, zombieHp TEXT, bossHp TEXT, zombieCoin TEXT);
WITH RECURSIVE n(g) AS (SELECT 1 UNION ALL SELECT g + 1 FROM n WHERE g < 3500),
  hp(g, x) AS (SELECT g, log10(32) + min(g, 150) * log10(1.5700000524520874)
    + max(g - 150, 0) * log10(1.7000000476837158) FROM n)
INSERT INTO big SELECT 'ud', g, 'zombieHp', x FROM hp
  UNION ALL SELECT 'ud', g, 'bossHp', log10(32) + min(g, 150) * log10(1.6200000047683716)
    + max(g - 150, 0) * log10(1.9199999570846558) FROM n
  UNION ALL SELECT 'ud', g, 'zombieCoin', CASE WHEN g = 1 THEN 2 ELSE x + log10(3.0 / g) END FROM hp;
INSERT INTO upgrade_data SELECT id, max(CASE k WHEN 'zombieHp' THEN s END), max(CASE k WHEN 'bossHp' THEN s END),
  max(CASE k WHEN 'zombieCoin' THEN s END) FROM bigtext WHERE t = 'ud' GROUP BY id ORDER BY id;

-- The leader's click skill, levels 1 to 4000: the next level costs 10 * 1.08^L coins, a click at level L
-- hits for 10 * L * 1.06^L.
CREATE TABLE upgradeskill_data (id INTEGER PRIMARY KEY, skill1coin TEXT, skill1value TEXT);
WITH RECURSIVE n(l) AS (SELECT 1 UNION ALL SELECT l + 1 FROM n WHERE l < 4000)
INSERT INTO big SELECT 'us', l, 'skill1coin', 1 + l * log10(1.08) FROM n
  UNION ALL SELECT 'us', l, 'skill1value', 1 + log10(l) + l * log10(1.06) FROM n;
INSERT INTO upgradeskill_data SELECT id, max(CASE k WHEN 'skill1coin' THEN s END),
  max(CASE k WHEN 'skill1value' THEN s END) FROM bigtext WHERE t = 'us' GROUP BY id ORDER BY id;

-- Leader skills: 1 the click attack (effect shows its damage), 2 to 7 unlocked at leader levels 5, 20,
-- 50, 80, 120 and 150 (GameData.AutoUnLockLeaderSkill), 8 the prestige row. cd and lefttime in seconds.
CREATE TABLE st_leaderskill (id INTEGER PRIMARY KEY, name TEXT, "desc" TEXT, effect TEXT, cd FLOAT, lefttime FLOAT,
  maxlevel INTEGER, unlocklevel INTEGER, unlockheroid INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 8)
INSERT INTO st_leaderskill SELECT i, '领袖技能' || i, '领袖技能' || i,
  CASE i WHEN 1 THEN '点击伤害 {0}' ELSE '技能效果' || i END, CASE WHEN i BETWEEN 2 AND 7 THEN 600 * i ELSE 0 END,
  CASE WHEN i BETWEEN 2 AND 7 THEN 30 ELSE 0 END, CASE i WHEN 1 THEN 4000 WHEN 8 THEN 1 ELSE 10 END,
  CASE i WHEN 2 THEN 5 WHEN 3 THEN 20 WHEN 4 THEN 50 WHEN 5 THEN 80 WHEN 6 THEN 120 WHEN 7 THEN 150
    WHEN 8 THEN 80 ELSE 0 END, 1 FROM n;

-- Equipment 1 to 100: four tiers of 25 (drops by gate), in each tier five of each type (1 weapon, 2 wing,
-- 3 shoulder, 4 armor, 5 light; so weapons of tier 1 are ids 1-5). buff cycles 1 to 9 (UpdateEquip_Enum);
-- value at level L is basicvalue + (L-1) * increasevalue.
CREATE TABLE st_equipment (id INTEGER PRIMARY KEY, name TEXT, "desc" TEXT, type INTEGER, buff INTEGER,
  basicvalue FLOAT, increasevalue FLOAT, wearIndex INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 100)
INSERT INTO st_equipment SELECT i, '装备' || i, '属性+{0}', (i - 1) % 25 / 5 + 1, (i - 1) % 9 + 1,
  0.05 * ((i - 1) / 25 + 1), 0.01, (i - 1) / 25 FROM n;

-- Materials 1 to 27, shown three to a page in the manual.
CREATE TABLE st_material (id INTEGER PRIMARY KEY, name TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 27)
INSERT INTO st_material SELECT i, '材料' || i FROM n;

-- Cans: 2 to 37 are nine buff types ((id-2)/4, DyCanBuff.Type) in four qualities, made from the three
-- materials of one manual page; id 1 is the plain can the code skips. Names need a '(' (ManualCtrl).
-- value: a coin multiplier for type 2, else a fraction; lefttime in seconds.
CREATE TABLE st_can (id INTEGER PRIMARY KEY, name TEXT, "desc" TEXT, lefttime INTEGER, materials TEXT, value FLOAT);
INSERT INTO st_can VALUES (1, '罐头(普通)', '普通罐头', 600, '', 0);
WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i + 1 FROM n WHERE i < 37)
INSERT INTO st_can SELECT i, '罐头' || ((i - 2) / 4 + 1) || '(' || ((i - 2) % 4 + 1) || '星)', '罐头效果' || ((i - 2) / 4 + 1),
  1800 * ((i - 2) % 4 + 1), ((i - 2) / 4 * 3 + 1) || ',' || ((i - 2) / 4 * 3 + 2) || ',' || ((i - 2) / 4 * 3 + 3),
  CASE WHEN (i - 2) / 4 = 2 THEN 1 + 0.5 * ((i - 2) % 4 + 1) ELSE 0.05 * ((i - 2) % 4 + 1) END FROM n;

-- Artifacts 1 to 24, one for each buff number DyArtifactService reads (buff = id).
CREATE TABLE st_artifact (id INTEGER PRIMARY KEY, name TEXT, buff INTEGER, "desc" TEXT, basicvalue1 FLOAT,
  increasevalue1 FLOAT, basicvalue2 FLOAT, increasevalue2 FLOAT, effect TEXT, artifactpoints TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 24)
INSERT INTO st_artifact SELECT i, '神器' || i, i, '神器效果' || i, 5, 1, 0.1, 0.01, '{0}% {1}', '1,2,4,8,16' FROM n;

-- Skill tree 1 to 30: three columns of ten (type), each skill needing the one above it. data is the
-- effect: a factor for the skills read as multipliers (10, 14, 15, 17, 18, 25, 30), a count for 21,
-- else an added fraction.
CREATE TABLE st_skilltree (id INTEGER PRIMARY KEY, name TEXT, "desc" TEXT, type INTEGER, pre_id INTEGER,
  skillpoint INTEGER, data FLOAT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 30)
INSERT INTO st_skilltree SELECT i, '技能树' || i, '技能树效果' || i, (i - 1) / 10 + 1,
  CASE WHEN (i - 1) % 10 = 0 THEN 0 ELSE i - 1 END, (i - 1) % 10 / 3 + 1,
  CASE WHEN i IN (10, 14, 15, 17, 18, 25, 30) THEN 2 WHEN i = 21 THEN 2 ELSE 0.1 END FROM n;

-- Achievements 1 to 11: comma-separated targets, one a level, and a reward a level (3 is the guide's: its first target is 1).
CREATE TABLE st_achievement (id INTEGER PRIMARY KEY, "desc" TEXT, target TEXT, reward TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 11)
INSERT INTO st_achievement SELECT i, '成就' || i, CASE i WHEN 3 THEN '1,' ELSE '10,' END || '100,1000,10000,100000', '10,20,30,40,50' FROM n;

-- Daily tasks 1 to 16: a target and 5 points each (a reward every 20 points).
CREATE TABLE st_dailytask (id INTEGER PRIMARY KEY, "desc" TEXT, progress INTEGER, point INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 16)
INSERT INTO st_dailytask SELECT i, '每日任务' || i, 5, 5 FROM n;

COMMIT;
