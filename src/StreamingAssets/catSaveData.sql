-- The player's save: the tables and columns the game's SQL names, and a new player's rows.
-- Lists are text "a,b,c"; times are the game's DateTime.ToString(), empty for never.
BEGIN;

CREATE TABLE Account(
Hp INTEGER, ResetHpCount INTEGER, GoldFish INTEGER, SilverFish INTEGER, Can INTEGER, EggTicket INTEGER,
PlayCatCount INTEGER, UID TEXT, UserID INTEGER, TopOrder INTEGER,
FightTotalCount INTEGER, FightPeopleCount INTEGER, FightPeopleWinCount INTEGER,
FightTakeReward01 INTEGER, FightTakeReward02 INTEGER, FightTakeReward03 INTEGER, FightWeekTime TEXT, Fight8pmTime TEXT,
DailyRewardDay INTEGER, TakeDailyReward INTEGER, HeadIcon TEXT, LoginTime TEXT, Current7dayCat INTEGER,
OnlineTime INTEGER, OnlineRewardTakeCount INTEGER, LastOnlineTime TEXT, Refreshticket INTEGER,
HouseTime TEXT, OutsideTime TEXT, MysteryTime TEXT, HouseGiftTime TEXT,
BattleMember TEXT, Guide TEXT, FirstDay INTEGER, TotalGoldFish INTEGER, EatNutCount INTEGER, FeedCount TEXT,
GardenPiece INTEGER, IndoorScene INTEGER, HouseName TEXT, GardenExp INTEGER, GardenerLV TEXT, FisherLV TEXT,
eggQuality TEXT, EggCount INTEGER, LiveNessTaken TEXT, CleanCount TEXT, ResetCleanCount TEXT,
Toy01Count INTEGER, Toy02Count INTEGER, Toy03Count INTEGER, Rope INTEGER,
TotalMoney INTEGER, VIP INTEGER, MonthCardTime TEXT, SuperMonthCardTime TEXT, WeekCardTime TEXT, SuperWeekCardTime TEXT,
MonthCount INTEGER, SuperMonthCount INTEGER, FirstCharge TEXT, CanTakeSingleGoldFish TEXT, TakeSingleGoldFishGift TEXT,
TotalGoldFishAct INTEGER, ActGiftBuy TEXT, Gift01 INTEGER, Gift02 INTEGER, SoundOn INTEGER, MusicOn INTEGER, LevelReward TEXT);
INSERT INTO Account VALUES(
5, 0, 100, 500, 0, 1,
0, '', 0, 0,
0, 0, 0,
0, 0, 0, '', '',
0, 0, 'cat18', '', 32,
0, 0, '', 0,
'', '', '', '',
'18,0,0,0,0', '0', 0, 0, 0, '0,0,0',
0, 0, '喵喵小屋', 0, '1', '1',
'0,0,0', 0, '0,0,0', '5,5,5,5,5,5,5,5,5,5@5,5,5,5,5,5,5,5,5,5@5,5,5,5,5,5,5,5,5,5@5,5,5,5,5,5,5,5,5,5@5,5,5,5,5,5,5,5,5,5@5,5,5,5,5,5,5,5,5,5',
'0,0,0,0,0,0,0,0,0,0@0,0,0,0,0,0,0,0,0,0@0,0,0,0,0,0,0,0,0,0@0,0,0,0,0,0,0,0,0,0@0,0,0,0,0,0,0,0,0,0@0,0,0,0,0,0,0,0,0,0',
0, 0, 0, 0,
0, 0, '', '', '', '',
0, 0, '', '0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0', '0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0',
0, '0,0,0,0,0,0,0,0,0,0,0,0,0,0,0', 0, 0, 1, 1, '0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0');

-- Cat 18 is adopted, 19 has appeared, the others are still to meet.
CREATE TABLE Cat(ID INTEGER, Name TEXT, Lv INTEGER, Favor INTEGER, FriendshipLevel INTEGER, SkillLevel TEXT, AddTotal TEXT, WinTotal TEXT, GameTotal TEXT, Appear INTEGER);
INSERT INTO Cat VALUES
(18, '橘子', 1, 0, 0, '0,0,0,0,0', '0,0,0,0,0', '0', '0', 1),
(19, '雪球', 0, 0, 0, '0,0,0,0,0', '0,0,0,0,0', '0', '0', 1),
(25, '煤球', 0, 0, 0, '0,0,0,0,0', '0,0,0,0,0', '0', '0', 0),
(28, '虎斑', 0, 0, 0, '0,0,0,0,0', '0,0,0,0,0', '0', '0', 0),
(32, '布偶', 0, 0, 0, '0,0,0,0,0', '0,0,0,0,0', '0', '0', 0);

CREATE TABLE Toy(ID INTEGER, Lv INTEGER, SkillID INTEGER);
INSERT INTO Toy VALUES (2, 0, 0), (3, 0, 0), (4, 0, 0), (5, 0, 0);

CREATE TABLE Furniture(ID INTEGER, Lv INTEGER);
INSERT INTO Furniture VALUES (1, 0);

CREATE TABLE DailyBag(ID INTEGER, CurrentCount INTEGER, Taken INTEGER);
INSERT INTO DailyBag VALUES (1, 0, 0), (2, 0, 0), (3, 0, 0), (4, 0, 0), (5, 0, 0), (6, 0, 0), (7, 0, 0), (8, 0, 0);

CREATE TABLE AchieveBag(ID INTEGER, CurrentCount INTEGER, Taken INTEGER);
INSERT INTO AchieveBag VALUES (1, 0, 0), (2, 0, 0);

CREATE TABLE SceneBag(ID INTEGER, hasbuy INTEGER);
INSERT INTO SceneBag VALUES (1, 0);

CREATE TABLE Nut(ID INTEGER, Count INTEGER);
CREATE TABLE MysterySave(ID INTEGER, hasbuy INTEGER, TargetID INTEGER);
CREATE TABLE Send(id INTEGER, start_time TEXT, appear_time TEXT, Cat TEXT, Skill1 TEXT, Skill2 TEXT);
CREATE TABLE PayStrList(OrderIDStr TEXT, PropID TEXT, Count INTEGER);
CREATE TABLE FightLevel(ID INTEGER, Personality INTEGER, Lv INTEGER);
CREATE TABLE Garden(ID INTEGER, TreeID INTEGER, StartTime TEXT);

COMMIT;
