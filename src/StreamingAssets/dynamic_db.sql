-- The player's save (dynamic_db.sqlite) as the game ships it, made on a first start when the file is missing.
-- One table a dynamic row class, columns as their DBColumn attributes say: E_Int INTEGER, E_Float FLOAT,
-- E_String / E_Bool ('true'/'false') / E_BigInteger (plain digits) TEXT. No cell is NULL.
-- This is the older schema that Openning.Start brings up to date on every start: it adds dy_equipment.count,
-- playerinfo.heroconfig and dy_farmer.count, and drops gift_db.isGetPk.
BEGIN;

CREATE TABLE playerinfo (id INTEGER PRIMARY KEY AUTOINCREMENT, diamond INTEGER, coin TEXT, gateLevel INTEGER,
  skillpoint_gatelevel INTEGER, minutiaLevel INTEGER, lastQuitTime TEXT, isFirst INTEGER, gametutorial INTEGER,
  username TEXT, head TEXT, skillpoint INTEGER, artifact INTEGER, artifactreusecount INTEGER, curweaponid INTEGER,
  curwingid INTEGER, curshoulderid INTEGER, curarmorid INTEGER, curlightid INTEGER, antialiasing TEXT, shadow TEXT,
  music TEXT, sound TEXT, language TEXT, day INTEGER);
-- day 0: Openning wipes the prefs and stores today; Loading gives the first 1000 coin and diamonds.
INSERT INTO playerinfo VALUES (1, 0, '0', 1, 0, 0, '', 1, 0, '', '', 0, 0, 0, 0, 0, 0, 0, 0,
  'false', 'false', 'true', 'true', '简体中文', 0);

CREATE TABLE dy_farmer (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, level INTEGER);
-- Heroes 1 to 10, all locked (Openning gives hero 1 level 1 and adds 11 to 40).
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 10)
INSERT INTO dy_farmer SELECT i, i, 0 FROM n;

CREATE TABLE dy_equipment (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, level INTEGER, isequiped TEXT);
CREATE TABLE dy_artifact (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, level INTEGER, unlockpoint INTEGER);
CREATE TABLE dy_material (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, num INTEGER);
CREATE TABLE dy_can (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, level INTEGER, num INTEGER);
CREATE TABLE dy_canbuff (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, type INTEGER, usetime TEXT);
CREATE TABLE dy_skilltree (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER);

CREATE TABLE dy_canmaker (id INTEGER PRIMARY KEY AUTOINCREMENT, quality1 FLOAT, quality2 FLOAT, quality3 FLOAT,
  quality4 FLOAT, refreshtime INTEGER, userefreshtime TEXT);
INSERT INTO dy_canmaker VALUES (1, 0.6, 0.3, 0.08, 0.02, 0, '');

-- Leader skills: 1 is the leader's click attack (level 1 at start), 2 to 7 unlock with its level.
CREATE TABLE dy_leaderskill (id INTEGER PRIMARY KEY AUTOINCREMENT, level INTEGER, usetime TEXT, cd TEXT, cdrate FLOAT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 7)
INSERT INTO dy_leaderskill SELECT i, CASE WHEN i = 1 THEN 1 ELSE 0 END, '', 'false', 1 FROM n;

-- Store boosts: StoreUIManager keeps its two timed ones in st_id 3 and 5.
CREATE TABLE dy_purchase (id INTEGER PRIMARY KEY AUTOINCREMENT, st_id INTEGER, purchasetime TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 5)
INSERT INTO dy_purchase SELECT i, i, '' FROM n;

-- The 28-day sign-in: the reward type runs 1 to 8 (coin, diamond, material, equipment, artifact point,
-- hero, skill point, can) and signId picks the material, equipment, hero or can. Amounts are plain.
CREATE TABLE dy_signtask (id INTEGER PRIMARY KEY AUTOINCREMENT, signType INTEGER, signId INTEGER, signCount INTEGER,
  signTime TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 28)
INSERT INTO dy_signtask SELECT i, (i - 1) % 8 + 1,
  CASE (i - 1) % 8 + 1 WHEN 3 THEN i % 27 + 1 WHEN 4 THEN i WHEN 6 THEN i WHEN 8 THEN (i % 9) * 4 + 5 ELSE 1 END,
  CASE (i - 1) % 8 + 1 WHEN 1 THEN 1000 * i WHEN 2 THEN 10 * i WHEN 3 THEN 5 ELSE 1 END, 'empty' FROM n;

-- One row a st_dailytask row (ids 1 to 16) and a st_achievement row (ids 1 to 11), in the same order.
CREATE TABLE dy_dailytask (id INTEGER PRIMARY KEY AUTOINCREMENT, progress INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 16)
INSERT INTO dy_dailytask SELECT i, 0 FROM n;
-- Four rewards, one each 20 task points (3 and 4 start timed buffs).
CREATE TABLE dy_dailytaskreward (id INTEGER PRIMARY KEY AUTOINCREMENT, gained TEXT, gaintime TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 4)
INSERT INTO dy_dailytaskreward SELECT i, 'false', '' FROM n;
CREATE TABLE dy_achievement (id INTEGER PRIMARY KEY AUTOINCREMENT, progress TEXT, level INTEGER);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 11)
INSERT INTO dy_achievement SELECT i, '0', 0 FROM n;

CREATE TABLE gift_db (id INTEGER PRIMARY KEY AUTOINCREMENT, getDate TEXT, isGetPk TEXT DEFAULT 'false');

-- The PK (versus) player and rank rows, filled from the server.
CREATE TABLE http_player (id INTEGER PRIMARY KEY AUTOINCREMENT, loginname TEXT, name TEXT, password TEXT,
  gateLevel INTEGER, cengLevel INTEGER, diamonds INTEGER, gold TEXT, artifactPoint INTEGER, heroLevel TEXT,
  equipment TEXT, equipmentLv TEXT, heroDps TEXT, leadDps TEXT, crit INTEGER, regenerationTimes INTEGER,
  artifactLv TEXT, systemTime TEXT, userId INTEGER);
CREATE TABLE http_rankplayer (id INTEGER PRIMARY KEY AUTOINCREMENT, rankId INTEGER, userId INTEGER, rankLv INTEGER,
  srankLv INTEGER, status INTEGER, point INTEGER, totalPoint INTEGER, straight INTEGER, upRank INTEGER,
  downRank INTEGER, win INTEGER, lose INTEGER);

COMMIT;
