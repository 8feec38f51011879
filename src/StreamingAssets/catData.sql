-- The game's config: one table a list of DataManager.catdata, named after it, with the fields the code reads.
-- Lists are text: "a,b,c"; rewards "type,target,count[,rand]" joined by ';' (RewardType and CatQuality as numbers).
BEGIN;

-- Qualities: 19 C, 18 B, 25 A, 28 S, 32 SS; favor is the favor a level takes.
CREATE TABLE catsinfo(id INTEGER, quality INTEGER, open INTEGER, startmoe TEXT, updatemoe TEXT, favor INTEGER, image TEXT, catname TEXT, tujiananim TEXT, soundname TEXT);
INSERT INTO catsinfo VALUES
(18, 1, 1, '12,10,12,10,12', '2,1.5,2,1.5,2', 15, 'cat18', '橘子', 'action01', 'miao18'),
(19, 0, 1, '10,8,10,8,10', '1,1,1,1,1', 10, 'cat19', '雪球', 'action01', 'miao19'),
(25, 2, 1, '15,12,15,12,15', '2.5,2,2.5,2,2.5', 20, 'cat25', '煤球', 'action01', 'miao25'),
(28, 3, 1, '20,16,20,16,20', '3,2.5,3,2.5,3', 25, 'cat28', '虎斑', 'action01', 'miao28'),
(32, 4, 1, '25,20,25,20,25', '4,3,4,3,4', 30, 'cat32', '布偶', 'action01', 'miao32');

-- Nut 1 is the C nut, 22 is left out of random rolls, 19 is the A nut the rolls and the garden give.
CREATE TABLE nutsinfo(id INTEGER, quality INTEGER, personality INTEGER);
INSERT INTO nutsinfo VALUES (1, 0, 0), (19, 2, 1), (22, 3, 7);

-- id is the CatNeedType (1 FOOD, 2 SHIT, 3 SHOWER), level the option 1..4; costtype 0 NONE, 2 GOLDFISH.
CREATE TABLE catsneed(id INTEGER, level INTEGER, costtype INTEGER, costcount INTEGER, up TEXT, namelist TEXT, talklist TEXT, NeedImage TEXT);
INSERT INTO catsneed VALUES
(1, 1, 0, 0, '3', '猫粮,小饼干', '喵~肚子饿了,想吃好吃的', 'food01'),
(1, 2, 2, 2, '5', '小鱼干', '喵~肚子饿了,想吃好吃的', 'food02'),
(1, 3, 2, 5, '8,10', '猫罐头', '喵~肚子饿了,想吃好吃的', 'food03'),
(1, 4, 2, 10, '15,20', '豪华大餐', '喵~肚子饿了,想吃好吃的', 'food04'),
(2, 1, 0, 0, '3', '清理猫砂', '喵~好臭呀', 'shit01'),
(2, 2, 2, 2, '5', '新猫砂', '喵~好臭呀', 'shit02'),
(2, 3, 2, 5, '8,10', '除臭猫砂', '喵~好臭呀', 'shit03'),
(2, 4, 2, 10, '15,20', '自动猫厕所', '喵~好臭呀', 'shit04'),
(3, 1, 0, 0, '3', '清水洗澡', '喵~想洗澡了,身上好脏', 'shower01'),
(3, 2, 2, 2, '5', '香波', '喵~想洗澡了,身上好脏', 'shower02'),
(3, 3, 2, 5, '8,10', '泡泡浴', '喵~想洗澡了,身上好脏', 'shower03'),
(3, 4, 2, 10, '15,20', '猫咪SPA', '喵~想洗澡了,身上好脏', 'shower04');

-- id is the CatQuality; friendship levels 0..5 add 5% each.
CREATE TABLE catsfriendship(id INTEGER, level INTEGER, addpercent INTEGER);
INSERT INTO catsfriendship
WITH RECURSIVE q(id) AS (SELECT 0 UNION ALL SELECT id + 1 FROM q WHERE id < 4),
l(level) AS (SELECT 0 UNION ALL SELECT level + 1 FROM l WHERE level < 5)
SELECT id, level, level * 5 FROM q, l;

-- Levels 1..60 at lv 1..4: chapter n ((id-1)/10+1) of 1..5 fights on personality n, chapter 6 on each in turn.
-- No level is RANDOM (6): the level's power on it (getOnePerMoeTotal) would read a sixth startmoe, which a cat cannot have.
-- dropList: silverfish always, goldfish at 30%; five cat slots, catList[2] always cat 19, more slots filled in later chapters.
CREATE TABLE fightlevelsinfo(id INTEGER, lv INTEGER, name TEXT, personality INTEGER, dropList TEXT, catList TEXT, level TEXT, friendshiplevel TEXT, skilllvList TEXT);
INSERT INTO fightlevelsinfo
WITH RECURSIVE i(id) AS (SELECT 1 UNION ALL SELECT id + 1 FROM i WHERE id < 60),
l(lv) AS (SELECT 1 UNION ALL SELECT lv + 1 FROM l WHERE lv < 4)
SELECT id, lv, '第' || id || '关', CASE WHEN id > 50 THEN (id - 1) % 5 + 1 ELSE (id - 1) / 10 + 1 END,
'12,0,' || (id * 10 + lv * 10) || ',100;1,0,' || lv || ',30',
'18,25,19,28,32',
printf('%d,%d,%d,%d,%d', CASE WHEN id > 30 THEN min(30, (id - 29) / 2 + lv - 1) ELSE 0 END,
CASE WHEN id > 10 THEN min(30, (id - 9) / 2 + lv - 1) ELSE 0 END, min(30, (id + 1) / 2 + lv - 1),
CASE WHEN id > 20 THEN min(30, (id - 19) / 2 + lv - 1) ELSE 0 END, CASE WHEN id > 40 THEN min(30, (id - 39) / 2 + lv - 1) ELSE 0 END),
printf('%d,%d,%d,%d,%d', lv - 1, lv - 1, lv - 1, lv - 1, lv - 1),
'1,1;1,1;1,1;1,1;1,1'
FROM i, l;

-- The three star chests of each chapter, at 10, 20 and 30 of its 40 stars.
CREATE TABLE levelrewards(BigLv INTEGER, neednum INTEGER, rewardList TEXT);
INSERT INTO levelrewards
WITH RECURSIVE b(BigLv) AS (SELECT 1 UNION ALL SELECT BigLv + 1 FROM b WHERE BigLv < 6),
t(neednum) AS (VALUES (10), (20), (30))
SELECT BigLv, neednum, '1,0,' || (BigLv * neednum) || ';12,0,' || (BigLv * neednum * 10) FROM b, t;

-- Types: 6 food, 7 shower, 8 litter, 17 interactions, 16 login.
CREATE TABLE dailymissons(id INTEGER, type INTEGER);
INSERT INTO dailymissons VALUES (1, 6), (2, 7), (3, 8), (4, 17), (5, 16);

COMMIT;
