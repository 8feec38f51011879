-- The game's config: one table a list of DataManager.catdata, named after it, with the fields the code reads.
-- Lists are text: "a,b,c"; rewards "type,target,count[,rand]" joined by ';' (RewardType and CatQuality as numbers).
BEGIN;

-- Qualities: 19 C, 18 B, 25 A, 28 S, 32 SS; favor is the favor a level takes; skillList the ids of catskillsinfo (the
-- second counts from level 10); toyid the toy of toysinfo that is the cat's (0 none).
CREATE TABLE catsinfo(id INTEGER, quality INTEGER, open INTEGER, startmoe TEXT, updatemoe TEXT, favor INTEGER, image TEXT, catname TEXT, tujiananim TEXT, soundname TEXT, skillList TEXT, toyid INTEGER);
INSERT INTO catsinfo VALUES
(18, 1, 1, '12,10,12,10,12', '2,1.5,2,1.5,2', 15, 'cat18', '橘子', 'action01', 'miao18', '2', 2),
(19, 0, 1, '10,8,10,8,10', '1,1,1,1,1', 10, 'cat19', '雪球', 'action01', 'miao19', '3', 3),
(25, 2, 1, '15,12,15,12,15', '2.5,2,2.5,2,2.5', 20, 'cat25', '煤球', 'action01', 'miao25', '1,2', 4),
(28, 3, 1, '20,16,20,16,20', '3,2.5,3,2.5,3', 25, 'cat28', '虎斑', 'action01', 'miao28', '1,3', 5),
(32, 4, 1, '25,20,25,20,25', '4,3,4,3,4', 30, 'cat32', '布偶', 'action01', 'miao32', '1,2', 0);

-- The cats' skills: the first non-zero of addall, beautiful, handsome, cute, clever, meek is the percent it adds to
-- that score (addall: to all five), and add the percent more for each skill level above 1.
CREATE TABLE catskillsinfo(id INTEGER, addall INTEGER, beautiful INTEGER, handsome INTEGER, cute INTEGER, clever INTEGER, meek INTEGER, addrandom INTEGER, nomagic INTEGER, "add" INTEGER, targetnum INTEGER, note1 TEXT, note2 TEXT);
INSERT INTO catskillsinfo VALUES
(1, 5, 0, 0, 0, 0, 0, 0, 0, 1, 1, '全部萌度提升', ''),
(2, 0, 20, 0, 0, 0, 0, 0, 0, 2, 1, '美丽提升', ''),
(3, 0, 0, 0, 0, 20, 0, 0, 0, 2, 1, '聪明提升', '');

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

-- needtime in seconds online.
CREATE TABLE onlinerewards(id INTEGER, rewardtype INTEGER, targetid INTEGER, needtime INTEGER, count INTEGER);
INSERT INTO onlinerewards VALUES (1, 1, 0, 60, 5), (2, 12, 0, 300, 100), (3, 3, 1, 600, 2);

-- Egg 1 and egg 2; count is the favor of a cat or the number of nuts.
CREATE TABLE luckys(eggid INTEGER, random INTEGER, quality INTEGER, rewardtype INTEGER, count INTEGER);
INSERT INTO luckys VALUES
(1, 40, 0, 0, 10), (1, 30, 1, 0, 10), (1, 15, 2, 0, 10), (1, 5, 3, 0, 10), (1, 10, 0, 3, 2),
(2, 50, 2, 0, 20), (2, 30, 3, 0, 20), (2, 15, 4, 0, 20), (2, 5, 2, 3, 1);

-- needtime in hours.
CREATE TABLE sends(id INTEGER, missiontype INTEGER, lv INTEGER, needtime INTEGER);
INSERT INTO sends VALUES (1, 1, 1, 1), (2, 1, 3, 4), (3, 2, 1, 2), (4, 2, 3, 8);

-- Types: 6 food, 7 shower, 8 litter, 17 interactions, 16 login, 3 nuts, 2 garden, 12 friendship.
CREATE TABLE dailymissons(id INTEGER, type INTEGER);
INSERT INTO dailymissons VALUES (1, 6), (2, 7), (3, 8), (4, 17), (5, 16), (6, 3), (7, 2), (8, 12);

CREATE TABLE toysinfo(id INTEGER, quality INTEGER, price INTEGER);
-- Toy 4 is the first online reward; 2, 3 and 5 are on offer in the toy shop.
INSERT INTO toysinfo VALUES (2, 0, 100), (3, 1, 200), (4, 0, 0), (5, 2, 300);

CREATE TABLE furnitures(id INTEGER, price INTEGER);
INSERT INTO furnitures VALUES (1, 100);

CREATE TABLE treesinfo(id INTEGER, randomcount TEXT, randPersonality TEXT, randQuality TEXT);
INSERT INTO treesinfo VALUES (1, '30,10', '1', '70,0,30');

CREATE TABLE gardenersinfo(id INTEGER, level INTEGER, sleep INTEGER);
INSERT INTO gardenersinfo VALUES (1, 1, 0), (1, 2, 10);

CREATE TABLE fishersinfo(id INTEGER, level INTEGER);
INSERT INTO fishersinfo VALUES (1, 1), (1, 2);

-- step 1 for fewer than 5 cats, 2 from then on.
CREATE TABLE tips(step INTEGER, tip TEXT);
INSERT INTO tips VALUES (1, '多喂喂猫咪，好感度满了就能领养它哦'), (2, '四星关卡可以扫荡，快速获得奖励');

CREATE TABLE rankrewards(TargetRank INTEGER);
INSERT INTO rankrewards VALUES (10), (100), (1000);

CREATE TABLE shieldName(name TEXT);
INSERT INTO shieldName VALUES ('管理员'), ('客服');

COMMIT;
