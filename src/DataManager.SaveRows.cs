/*
 * Keeps the in-memory save data (catsavedata) and the SQLite save database in step for fight
 * levels, nuts, daily and achievement bags, shop and scene purchases, account counters, gardens
 * and per-cat stats. Each writer changes the in-memory object first, then opens db on saveData,
 * prepares one statement, binds values in placeholder order, steps, releases and closes, so no
 * connection stays open between calls. Readers such as the Get methods read only the in-memory
 * lists. Several writers also credit a daily mission by finding the first daily bag whose mission
 * has a given type, calling DailyCount, and then asking JiangliPanel to refresh its markers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using JsonFx.Json;
using System;

public partial class DataManager {

	/// <summary>
	/// Upserts a fight level keyed by the pair of id and personality: a match is replaced and its
	/// Lv row updated, otherwise the entry is appended and a row inserted. Personality is stored as
	/// its integer value in both statements.
	/// </summary>
	public void SetFightLevel(int id,Personality personal,int lv)
	{
		FightLevelSave fightlevel = new FightLevelSave();
		fightlevel.id = id;
		fightlevel.personality = personal;
		fightlevel.lv = lv;

		for(int i=0;i<catsavedata.fightlevelssave.Count;i++)
		{
			if(catsavedata.fightlevelssave[i].id == fightlevel.id && catsavedata.fightlevelssave[i].personality == personal)
			{
				// The list slot gets the freshly built object rather than having the old entry's
				// lv edited in place.
				catsavedata.fightlevelssave[i] =fightlevel;

				db.Open(saveData);
				// Binds follow the placeholder order, Lv then ID then Personality, so reordering
				// the Bind calls would write the level into the key columns.
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE FightLevel Set Lv=(?)" + "WHERE ID=(?) AND Personality=(?)");
				query.Bind(lv);
				query.Bind(id);
				query.Bind((int)personal);

				query.Step();
				query.Release();

				db.Close();
				
				// Returning here keeps the insert path below from also running for a pair that
				// already exists.
				return;
			}

		}
		
		// Reached only when no entry matched both id and personality, so each pair gets at most
		// one insert from this method.
		catsavedata.fightlevelssave.Add(fightlevel);
		db.Open(saveData);
		SQLiteQuery querys = new SQLiteQuery(db, "INSERT INTO FightLevel(ID,Personality,Lv)" + "VALUES(?,?,?)");
		querys.Bind(id);
		querys.Bind((int)personal);
		querys.Bind(lv);
		querys.Step();
		querys.Release();
		db.Close();



	}

	/// <summary>
	/// Adds count to the stack with the same id and writes the new total, or creates the stack if
	/// none exists. For example, a stack of 3 with count 2 is stored as 5. A negative count is
	/// added as given, with no floor.
	/// </summary>
	public void AddNut(int id,int count)
	{
		for(int i=0;i<catsavedata.nutssave.Count;i++)
		{
				if(catsavedata.nutssave[i].id == id)
				{
					catsavedata.nutssave[i].count +=count;
					db.Open(saveData);
					SQLiteQuery query = new SQLiteQuery(db, "UPDATE Nut Set Count=(?)" + " WHERE ID=(?)");
				// The bound value is the new total after adding, not the delta, because the UPDATE
				// overwrites Count.
				query.Bind(catsavedata.nutssave[i].count);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
					
					return;
				}

		}

		// No matching id was found, so the new stack starts at exactly count.
		NutSave nutsave = new NutSave();
		nutsave.id = id;
		nutsave.count = count;

		catsavedata.nutssave.Add(nutsave);

		db.Open(saveData);
		SQLiteQuery querys = new SQLiteQuery(db, "INSERT INTO Nut(ID,Count)" + " VALUES(?,?)");
		querys.Bind(id);
		querys.Bind(count);
		querys.Step();
		querys.Release();
		db.Close();
		
		
	}


	/// <summary>
	/// Empties both the in-memory daily bag list and the DailyBag table; AddDailyBag is the writer
	/// that refills them.
	/// </summary>
	public void DeleteDailyBag()
	{
		db.Open(saveData);

		catsavedata.dailybagssave.Clear();
		SQLiteQuery querys = new SQLiteQuery(db, "DELETE FROM DailyBag");

		querys.Step();
		querys.Release();

		db.Close();
	}

	/// <summary>
	/// Empties the mystery shop list and the MysterySave table; AddShop refills them one entry at a
	/// time.
	/// </summary>
	public void DeleteShop()
	{
		db.Open(saveData);

		catsavedata.mysterysave.Clear();
		SQLiteQuery querys = new SQLiteQuery(db, "DELETE FROM MysterySave");

		querys.Step();
		querys.Release();

		db.Close();
	}

	/// <summary>
	/// Marks the first daily bag with this id as taken by setting it to 1. An unknown id changes
	/// nothing and never opens the database.
	/// </summary>
	public void DailyBagTaken(int id)
	{
		
		for(int i=0;i<catsavedata.dailybagssave.Count;i++)
		{
			if(catsavedata.dailybagssave[i].id == id)
			{
				catsavedata.dailybagssave[i].taken =1;

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE DailyBag Set Taken=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.dailybagssave[i].taken);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}

	/// <summary>
	/// Raises the progress of the first daily bag with this id by one. An unknown id is a no-op.
	/// </summary>
	public void DailyCount(int id)
	{
		
		for(int i=0;i<catsavedata.dailybagssave.Count;i++)
		{
			if(catsavedata.dailybagssave[i].id == id)
			{
				catsavedata.dailybagssave[i].currentcount = catsavedata.dailybagssave[i].currentcount + 1;

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE DailyBag Set CurrentCount=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.dailybagssave[i].currentcount);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}

	/// <summary>
	/// Same as the one-argument DailyCount but adds count, so a bag at 2 with count 3 becomes 5.
	/// AddNutToCatNum uses it to credit several uses at once.
	/// </summary>
	public void DailyCount(int id,int count)
	{
		
		for(int i=0;i<catsavedata.dailybagssave.Count;i++)
		{
			if(catsavedata.dailybagssave[i].id == id)
			{
				catsavedata.dailybagssave[i].currentcount = catsavedata.dailybagssave[i].currentcount + count;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE DailyBag Set CurrentCount=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.dailybagssave[i].currentcount);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}


	/// <summary>
	/// Marks the first achievement bag with this id as taken (1) in memory and in AchieveBag.
	/// </summary>
	public void AchieveBagTaken(int id)
	{
		
		for(int i=0;i<catsavedata.achievebagssave.Count;i++)
		{
			if(catsavedata.achievebagssave[i].id == id)
			{
				catsavedata.achievebagssave[i].taken =1;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE AchieveBag Set Taken=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.achievebagssave[i].taken);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}

	/// <summary>
	/// Marks the first scene bag with this id as bought (1). Scenes not present in scenebagsaves
	/// cannot be bought through this method.
	/// </summary>
	public void BuyScene(int id)
	{
		
		for(int i=0;i<catsavedata.scenebagsaves.Count;i++)
		{
			if(catsavedata.scenebagsaves[i].id == id)
			{
				catsavedata.scenebagsaves[i].hasbuy =1;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE SceneBag Set hasbuy=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.scenebagsaves[i].hasbuy);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}

	/// <summary>
	/// Searches the static scene definitions in catdata, not the save data, and returns null when
	/// no scene has this id.
	/// </summary>
	public Scene GetScene(int id)
	{
		foreach(Scene scene  in catdata.scenes)
		{
			if(scene.id == id)
			{
				return scene;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the saved scene entry itself, so edits to it change catsavedata; null when the id is
	/// absent.
	/// </summary>
	public SceneBagSave GetSceneSave(int id)
	{
		foreach(SceneBagSave sceneBagSave  in catsavedata.scenebagsaves)
		{
			if(sceneBagSave.id == id)
			{
				return sceneBagSave;

			}

		}
		return null;
	}




	/// <summary>
	/// Adds one to the progress of the first achievement bag with this id; unknown ids are ignored.
	/// </summary>
	public void AchieveCOunt(int id)
	{
		
		for(int i=0;i<catsavedata.achievebagssave.Count;i++)
		{
			if(catsavedata.achievebagssave[i].id == id)
			{
				catsavedata.achievebagssave[i].currentcount = catsavedata.achievebagssave[i].currentcount + 1;

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE AchieveBag Set CurrentCount=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.achievebagssave[i].currentcount);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}





	/// <summary>
	/// Marks the first mystery shop entry with this id as bought (1).
	/// </summary>
	public void BuyShop(int id)
	{
		
		for(int i=0;i<catsavedata.mysterysave.Count;i++)
		{
			if(catsavedata.mysterysave[i].id == id)
			{
				catsavedata.mysterysave[i].hasBuy =1;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE MysterySave Set hasbuy=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.mysterysave[i].hasBuy);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				return;
			}
			
		}
		

	}


	/// <summary>
	/// Appends a daily bag without checking for an existing id. If an id were added twice, the
	/// update methods above would only ever touch the first match in the list.
	/// </summary>
	public void AddDailyBag(int id,int currentcount,int taken)
	{
		
	

				DailyBagSave dailybagsave = new DailyBagSave();
				dailybagsave.id = id;
				dailybagsave.currentcount = currentcount;
				dailybagsave.taken = taken;
				catsavedata.dailybagssave.Add(dailybagsave);

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "INSERT INTO DailyBag(ID, CurrentCount,Taken) VALUES(?,?,?)");
				query.Bind(id);
				query.Bind(currentcount);
				query.Bind(taken);


				query.Step();
				query.Release();

				db.Close();
		

	}

	/// <summary>
	/// Adds one to firstday. The UPDATE has no WHERE clause, so the value goes to every Account
	/// row.
	/// </summary>
	public void SetFirstDay()
	{
		catsavedata.account.firstday= catsavedata.account.firstday+1;

		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set FirstDay=(?)");
		query.Bind(catsavedata.account.firstday);
		
		query.Step();
		query.Release();
		
		db.Close();

	}

	/// <summary>
	/// Sets firstday to an absolute value, unlike SetFirstDay, which increments it.
	/// </summary>
	public void SetFristDay(int day)
	{
		catsavedata.account.firstday= day;

		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set FirstDay=(?)");
		query.Bind(day);
		
		query.Step();
		query.Release();
		
		db.Close();
		
	}


	/// <summary>
	/// Adds count to the running total instead of replacing it, so a total of 100 with count 20 is
	/// stored as 120.
	/// </summary>
	public void SetTotalGoldFish(int count)
	{
		catsavedata.account.totalgoldfish = catsavedata.account.totalgoldfish+count;

		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set TotalGoldFish=(?)");
		query.Bind(catsavedata.account.totalgoldfish);
		
		query.Step();
		query.Release();
		
		db.Close();

	}

	/// <summary>
	/// Accumulates count into eatnutcount and stores the new total.
	/// </summary>
	public void SetEatNutCount(int count)
	{
		catsavedata.account.eatnutcount+=count;

		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set EatNutCount=(?)");
		query.Bind(catsavedata.account.eatnutcount);
		
		query.Step();
		query.Release();
		
		db.Close();

	}




	/// <summary>
	/// The three feed counters live in one FeedCount column as a comma-joined string. This bumps
	/// slot 0 and rewrites all three, so [4,1,0] is stored as "5,1,0".
	/// </summary>
	public void SetChanshi()
	{
		catsavedata.account.feedcount[0]=catsavedata.account.feedcount[0]+1;
		string feedcount = catsavedata.account.feedcount[0]+","+catsavedata.account.feedcount[1]+","+catsavedata.account.feedcount[2];
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set FeedCount=(?)");
		query.Bind(feedcount);
		
		query.Step();
		query.Release();
		
		db.Close();
	}

	/// <summary>
	/// Same as SetChanshi but bumps slot 1 before rewriting the whole FeedCount string.
	/// </summary>
	public void SetXizao()
	{
		catsavedata.account.feedcount[1]=catsavedata.account.feedcount[1]+1;
		string feedcount = catsavedata.account.feedcount[0]+","+catsavedata.account.feedcount[1]+","+catsavedata.account.feedcount[2];

		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set FeedCount=(?)");
		query.Bind(feedcount);
		
		query.Step();
		query.Release();
		
		db.Close();
	}

	/// <summary>
	/// Same pattern for slot 2 of the feed counters.
	/// </summary>
	public void SetWeishi()
	{
		catsavedata.account.feedcount[2]=catsavedata.account.feedcount[2]+1;
		string feedcount = catsavedata.account.feedcount[0]+","+catsavedata.account.feedcount[1]+","+catsavedata.account.feedcount[2];
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set FeedCount=(?)");
		query.Bind(feedcount);
		
		query.Step();
		query.Release();
		
		db.Close();
	}


	/// <summary>
	/// The getters below read only the cached account and never touch the database.
	/// </summary>
	public int GetFirstDay()
	{
		return catsavedata.account.firstday;
	}

	public int GetTotalGoldFish()
	{
		return catsavedata.account.totalgoldfish;
	}
	
	public int GetEatNumCount()
	{
		return catsavedata.account.eatnutcount;
	}



	/// <summary>
	/// GetChanshi, GetXizao and GetWeishi return feed counter slots 0, 1 and 2, matching the slots
	/// their setters bump.
	/// </summary>
	public int GetChanshi()
	{
		return catsavedata.account.feedcount[0];
	}


	public int GetXizao()
	{
		return catsavedata.account.feedcount[1];
	}

	public int GetWeishi()
	{
		return catsavedata.account.feedcount[2];
	}


	/// <summary>
	/// Counts saved cats with a level above zero; entries at level 0 are skipped.
	/// </summary>
	public int GetHaveCat()
	{
		int count=0;
		foreach(CatSave catsave in catsavedata.catssave)
		{
			if(catsave.lv >0)
			{
				count++;
			}
		}
	
		return count;
	}

	/// <summary>
	/// Counts furniture entries with a level above zero.
	/// </summary>
	public int GetHaveFurn()
	{
		int count=0;
		foreach(FurnitureSave furnitureSave in catsavedata.furnituresave)
		{
			if(furnitureSave.lv >0)
			{
				count++;
			}
		}
		
		return count;
	}

	/// <summary>
	/// Counts toy entries with a level above zero.
	/// </summary>
	public int GetHaveToy()
	{
		int count=0;
		foreach(ToySave toySave in catsavedata.toysave)
		{
			if(toySave.lv >0)
			{
				count++;
			}
		}
		
		return count;
	}

	/// <summary>
	/// Adds together the positive levels in both the fisher and gardener lists. For example,
	/// fishers [1,0,2] and gardeners [0,3] give 3.
	/// </summary>
	public int GetHaveGardenCat()
	{
		int count=0;
		for(int i = 0;i<catsavedata.account.fisherList.Count;i++)
		{
			if(catsavedata.account.fisherList[i]>0)
			{
				count++;
			}
		}
		for(int i = 0;i<catsavedata.account.gardenerList.Count;i++)
		{
			if(catsavedata.account.gardenerList[i]>0 )
			{
				count++;
			}
		}
		return count;
	}


	/// <summary>
	/// Appends a mystery shop entry with its bought flag and target id, with no duplicate-id check,
	/// and inserts the matching row.
	/// </summary>
	public void AddShop(int id,int hasBuy,int targetid)
	{
		
		MysterySave mysterysave = new MysterySave();
		
		mysterysave.id = id;
		mysterysave.hasBuy = hasBuy;
		mysterysave.targetid = targetid;
		
		catsavedata.mysterysave.Add(mysterysave);


		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "INSERT INTO MysterySave(ID, hasbuy,TargetID) VALUES(?,?,?)");
		query.Bind(id);
		query.Bind(hasBuy);
		query.Bind(targetid);
		
		
		query.Step();
		query.Release();
		
		db.Close();

	}

	/// <summary>
	/// Applies num uses of a nut to one cat, using randomvalue[i] and, for RANDOM, randomid[i] per
	/// use, so both arrays need at least num entries. Affection from FEVER is summed and applied
	/// once after the loop; other personalities raise add slots, capped at GameManager.catmaxadd
	/// after each use. With a cap of 100 and a slot at 95, CLEVER values 3 then 4 give 98 and then
	/// 100. An unknown catid changes nothing and credits no mission.
	/// </summary>
	public void AddNutToCatNum(int catid,Nut nut,int[] randomvalue,int[] randomid,int num)
	{
		foreach(CatSave catsave in catsavedata.catssave)
		{
			if(catsave.id == catid)
			{
				int favor = 0;
				for(int i=0;i<num;i++)
				{
					switch(nut.personality)
					{
					case NutPersonality.FEVER:
						// FEVER does not touch add slots; its total is handed to AddCatFavor after
						// the loop.
						favor +=randomvalue[i];

						break;
					case NutPersonality.BEAUTIFUL:
						catsave.add[(int)nut.personality-1] +=randomvalue[i];
						if(catsave.add[0]>= GameManager.catmaxadd)
						{
							catsave.add[0]= GameManager.catmaxadd;
						}
						break;
					case NutPersonality.CLEVER:
						catsave.add[(int)nut.personality-1] +=randomvalue[i];
						if(catsave.add[1]>= GameManager.catmaxadd)
						{
							catsave.add[1]= GameManager.catmaxadd;
						}
						break;
						
					case NutPersonality.CUTE:
						catsave.add[(int)nut.personality-1] +=randomvalue[i];
						if(catsave.add[2]>= GameManager.catmaxadd)
						{
							catsave.add[2]= GameManager.catmaxadd;
						}
						break;
						
					case NutPersonality.HANDSOME:
						catsave.add[(int)nut.personality-1] +=randomvalue[i];
						if(catsave.add[3]>= GameManager.catmaxadd)
						{
							catsave.add[3]= GameManager.catmaxadd;
						}
						break;
					case NutPersonality.MEEK:
						catsave.add[(int)nut.personality-1] +=randomvalue[i];
						if(catsave.add[4]>= GameManager.catmaxadd)
						{
							catsave.add[4]= GameManager.catmaxadd;
						}
						break;
					case NutPersonality.RANDOM:
						
						// RANDOM raises whichever slot the caller chose for this use and caps that
						// same slot.
						catsave.add[randomid[i]] +=randomvalue[i];
						if(catsave.add[randomid[i]]>= GameManager.catmaxadd)
						{
							catsave.add[randomid[i]]= GameManager.catmaxadd;
						}
						break;
					case NutPersonality.ALL:
					
						// ALL raises every slot first and caps in a second pass; the result is the
						// same as capping each slot straight after raising it.
						for(int j=0;j<catsave.add.Count;j++)
						{
							catsave.add[j] +=randomvalue[i];
						}

                            for(int j=0;j<catsave.add.Count;j++)
                            {
                                if(catsave.add[j]>=GameManager.catmaxadd)
                                {
                                    catsave.add[j]= GameManager.catmaxadd;
                                }
                            }
						break;
					
					}

				}

				// AddCatFavor runs only for a positive total, and the level is clamped to
				// catmaxlevel afterwards in case the favor raised it past the limit.
				if(favor>0)
				{
					AddCatFavor(catid,favor);
					if(catsave.lv>=GameManager.catmaxlevel)
					{
						catsave.lv = GameManager.catmaxlevel;
					}
				}

				// One write after all num uses stores level, favor and the add total together, not
				// one write per use.
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET Lv=(?),Favor=(?),AddTotal=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.lv);
				query.Bind(catsave.favor);
				query.Bind(catsave.getAddTotal());
				query.Bind(catid);
				
				query.Step();
				query.Release();
				
				db.Close();
				// Only the first daily bag whose mission type is 3 is credited, by num, and the
				// loop stops there.
				foreach(DailyBagSave dailybagsave in catsavedata.dailybagssave)
				{
					DailyMission dailymission = GetDailyMission(dailybagsave.id);
					if(dailymission.type == 3)
					{
						DailyCount(dailymission.id,num);
						break;
					}
				}
				// The eat counter grows by num even when the slots were already at the cap.
				SetEatNutCount(num);
				JiangliPanel.GetInstance().RefRedInfo();
				// Stops after the first cat with this id.
				break;

			}
		}
	}


	/// <summary>
	/// Single-use version of AddNutToCatNum: FEVER's value goes straight to AddCatFavor with the
	/// same level clamp, and the type-3 mission and eat counter are each credited by one.
	/// </summary>
	public void AddNutToCat(int catid,Nut nut,int randomvalue,int randomid)
	{
		foreach(CatSave catsave in catsavedata.catssave)
		{
			if(catsave.id == catid)
			{
				switch(nut.personality)
				{
				case NutPersonality.FEVER:
					AddCatFavor(catid,randomvalue);
					if(catsave.lv>=GameManager.catmaxlevel)
					{
						catsave.lv = GameManager.catmaxlevel;
					}
					break;
				case NutPersonality.BEAUTIFUL:
					catsave.add[(int)nut.personality-1] +=randomvalue;

					if(catsave.add[0]>= GameManager.catmaxadd)
					{
						catsave.add[0]= GameManager.catmaxadd;
					}

					break;
				case NutPersonality.CLEVER:
					catsave.add[(int)nut.personality-1] +=randomvalue;

					if(catsave.add[1]>= GameManager.catmaxadd)
					{
						catsave.add[1]= GameManager.catmaxadd;
					}


					break;

				case NutPersonality.CUTE:
					catsave.add[(int)nut.personality-1] +=randomvalue;
					
					if(catsave.add[2]>= GameManager.catmaxadd)
					{
						catsave.add[2]= GameManager.catmaxadd;
					}

					break;

				case NutPersonality.HANDSOME:
					catsave.add[(int)nut.personality-1] +=randomvalue;

					if(catsave.add[3]>= GameManager.catmaxadd)
					{
						catsave.add[3]= GameManager.catmaxadd;
					}

					break;
				case NutPersonality.MEEK:
					catsave.add[(int)nut.personality-1] +=randomvalue;

					if(catsave.add[4]>= GameManager.catmaxadd)
					{
						catsave.add[4]= GameManager.catmaxadd;
					}

					break;
				case NutPersonality.RANDOM:

					// The caller picks the RANDOM slot, and the value is capped on that slot only.
					catsave.add[randomid] +=randomvalue;

					if(catsave.add[randomid]>= GameManager.catmaxadd)
					{
						catsave.add[randomid]= GameManager.catmaxadd;
					}


					break;
				case NutPersonality.ALL:

				
					// ALL raises every add slot by the same value before the capping pass below.
					for(int i=0;i<catsave.add.Count;i++)
					{
						catsave.add[i] +=randomvalue;
					}

                        for(int i=0;i<catsave.add.Count;i++)
                        {
                            if(catsave.add[i]>=GameManager.catmaxadd)
                            {
                                catsave.add[i]= GameManager.catmaxadd;
                            }
                        }

					break;
				}

				// The same three columns as the multi-use version are written, whichever
				// personality ran.
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET Lv=(?),Favor=(?),AddTotal=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.lv);
				query.Bind(catsave.favor);
				query.Bind(catsave.getAddTotal());
				query.Bind(catid);
				
				query.Step();
				query.Release();
				
				db.Close();
				foreach(DailyBagSave dailybagsave in catsavedata.dailybagssave)
				{
					DailyMission dailymission = GetDailyMission(dailybagsave.id);
					if(dailymission.type == 3)
					{
						DailyCount(dailymission.id);
						break;
					}
				}
				SetEatNutCount(1);
				JiangliPanel.GetInstance().RefRedInfo();
				break;
			}
		}
	}

	/// <summary>
	/// Adds value to the single slot for personality p and writes only AddTotal. The cap uses &gt;,
	/// so a value equal to catmaxadd is kept as is, and no mission or eat counter is credited.
	/// </summary>
	public void AddNutToCat(int catid,Personality p,int value)
	{
		foreach(CatSave catsave in catsavedata.catssave)
		{
			if(catsave.id == catid)
			{
				catsave.add[(int)p-1] +=value;

				if(catsave.add[(int)p-1]>GameManager.catmaxadd)
				{
					catsave.add[(int)p-1] = GameManager.catmaxadd;
				}

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET AddTotal=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.getAddTotal());
				query.Bind(catid);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}
	}

	/// <summary>
	/// Sets the slot for p to an absolute value, cut down to catmaxadd if larger, and writes only
	/// AddTotal.
	/// </summary>
	public void SetNutToCat(int catid,Personality p,int value)
	{
		foreach(CatSave catsave in catsavedata.catssave)
		{
			if(catsave.id == catid)
			{
				catsave.add[(int)p-1] =value;

				if(catsave.add[(int)p-1]>GameManager.catmaxadd)
				{
					catsave.add[(int)p-1] = GameManager.catmaxadd;
				}

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET AddTotal=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.getAddTotal());
				query.Bind(catid);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}
	}


	/// <summary>
	/// Returns the count of the last entry with this id, or 0 when none exists.
	/// </summary>
	public int GetCountNut(int id)
	{
		int count =0;
		for(int i = 0;i<catsavedata.nutssave.Count;i++)
		{
			if(catsavedata.nutssave[i].id == id)
			{
				count = catsavedata.nutssave[i].count;
			}
		}

		return count;
	}

	/// <summary>
	/// Takes up to num nuts and returns how many were actually taken. A stack of 3 asked for 5
	/// yields 3, empties the stack and deletes its row; an unknown id returns 0.
	/// </summary>
	public int MinusNutNum(int id,int num)
	{
		int needcount = 0;
		for(int i = 0;i<catsavedata.nutssave.Count;i++)
		{
			if(catsavedata.nutssave[i].id == id)
			{
				if(catsavedata.nutssave[i].count>=num)
				{
					needcount = num;
				}
				else
				{
					needcount =catsavedata.nutssave[i].count;		
				}
				catsavedata.nutssave[i].count = catsavedata.nutssave[i].count-needcount;

				// An emptied stack is removed from both the list and the table rather than kept at
				// zero; GetCountNut then reports 0 from its default.
				if(catsavedata.nutssave[i].count ==0)
				{
					catsavedata.nutssave.RemoveAt(i);
					db.Open(saveData);
					SQLiteQuery query = new SQLiteQuery(db, "DELETE FROM Nut " +"WHERE ID=(?)");
					query.Bind(id);


					
					query.Step();
					query.Release();
					
					db.Close();
				}
				else
				{
					db.Open(saveData);
					SQLiteQuery query = new SQLiteQuery(db, "UPDATE Nut Set Count=(?)" + " WHERE ID=(?)");
					query.Bind(catsavedata.nutssave[i].count);
					query.Bind(id);
					
					query.Step();
					query.Release();
					
					db.Close();
				}
				return needcount;

			}
		}

		return needcount;
	}

	/// <summary>
	/// Takes exactly one nut from the first matching stack, deleting the entry and row when it
	/// reaches zero.
	/// </summary>
	public void MinusNut(int id)
	{
		for(int i = 0;i<catsavedata.nutssave.Count;i++)
		{
			if(catsavedata.nutssave[i].id == id)
			{
				catsavedata.nutssave[i].count--;
	
				if(catsavedata.nutssave[i].count ==0)
				{
					catsavedata.nutssave.RemoveAt(i);
					db.Open(saveData);
					SQLiteQuery query = new SQLiteQuery(db, "DELETE FROM Nut " +"WHERE ID=(?)");
					query.Bind(id);

				
					query.Step();
					query.Release();
					
					db.Close();
				}
				else
				{
					db.Open(saveData);
					SQLiteQuery query = new SQLiteQuery(db, "UPDATE Nut Set Count=(?)" + " WHERE ID=(?)");
					query.Bind(catsavedata.nutssave[i].count);
					query.Bind(id);
					
					query.Step();
					query.Release();
					
					db.Close();
				}
				break;
			}
		}
	}


	/// <summary>
	/// Builds a copy of all toy skill definitions, so catdata is left untouched. It drops each
	/// skill already assigned to a toy (skillid 0 is skipped), then removes random entries until at
	/// most four remain. If four or fewer are left after the filter, they are all returned in
	/// order.
	/// </summary>
	public List<ToySkillInfo> randomToySkills()
	{
		List<ToySkillInfo> toyskillinfos = new List<ToySkillInfo>(catdata.toyskillsinfo);

		foreach(ToySave toysave in catsavedata.toysave)
		{
			if(toysave.skillid != 0)
			{
				for(int i = 0;i <toyskillinfos.Count;i++)
				{
					if(toyskillinfos[i].id == toysave.skillid)
					{
						toyskillinfos.RemoveAt(i);
						break;
					}
				}
			}
		}

		while(toyskillinfos.Count>4)
		{
			// Random.Range with int bounds excludes the upper bound, so the index always falls
			// inside the list.
			toyskillinfos.RemoveAt(UnityEngine.Random.Range(0,toyskillinfos.Count));
		}

		return toyskillinfos;

	}



	/// <summary>
	/// battlemember is a comma-joined list of cat ids, and only ids above zero are counted. Every
	/// segment must parse as an integer or int.Parse throws.
	/// </summary>
	public int getMyCatsCount()
	{
		int count = 0;

		string[] members = catsavedata.account.battlemember.Split(',');
		foreach(string str  in members)
		{
			if(int.Parse(str)>0)
			{
				count ++;
			}
		}

		return count;
	}

	/// <summary>
	/// Looks up a CatSave for every segment, zeros included, so the result has one element per
	/// battle slot in slot order.
	/// </summary>
	public List<CatSave> getMyCats()
	{
		List<CatSave> mycats = new List<CatSave>();
		
		string[] members = catsavedata.account.battlemember.Split(',');
		foreach(string str  in members)
		{
			mycats.Add(GetCatSave(int.Parse(str)));
		}

		return mycats;


	}

	/// <summary>
	/// Counts gardener slots with a level above zero.
	/// </summary>
	public int GetGardenerCount()
	{
		int count =0;
		foreach(int lv in catsavedata.account.gardenerList)
		{
			if(lv>0)
			{
				count ++;
			}
		}

		return count;
	}







	/// <summary>
	/// Moves the plot's start time two days earlier, so any time elapsed since planting reads two
	/// days longer. The time is stored using DateTime.ToString, in the current culture's format.
	/// </summary>
	public void ChangeTreeTime(int id)
	{
		for(int i=0;i<catsavedata.gardensave.Count;i++)
		{
			if(catsavedata.gardensave[i].id == id)
			{
				catsavedata.gardensave[i].starttime = catsavedata.gardensave[i].starttime.AddDays(-2);

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE GARDEN SET StartTime=(?)" + " WHERE ID=(?)");
				query.Bind(catsavedata.gardensave[i].starttime.ToString());
				query.Bind(id);
				
				query.Step();
				query.Release();
				
				db.Close();
				
				break;
			}
		}




	}



	/// <summary>
	/// Removes the first in-memory plot with this id, and runs the DELETE whether or not one was
	/// found.
	/// </summary>
	public void DeleteGardenSave(int id)
	{
		for(int i=0;i<catsavedata.gardensave.Count;i++)
		{
			if(catsavedata.gardensave[i].id == id)
			{
				catsavedata.gardensave.RemoveAt(i);
				break;
			}
		}


		db.Open(saveData);


		SQLiteQuery querys = new SQLiteQuery(db, "DELETE FROM Garden WHERE ID=(?)");
		querys.Bind(id);

		querys.Step();
		querys.Release();

		db.Close();
	}

	/// <summary>
	/// Records a new planting that starts now, with no duplicate-id check. It then credits the
	/// first daily mission of type 2 by one; the panel is refreshed only when such a mission
	/// exists.
	/// </summary>
	public void SetGardenSave(int id,int treeid)
	{
		GardenSave gardensave = new GardenSave();
		gardensave.id = id;
		gardensave.treeid = treeid;
		gardensave.starttime = DateTime.Now;

		catsavedata.gardensave.Add(gardensave);



		db.Open(saveData);
		SQLiteQuery querys = new SQLiteQuery(db, "INSERT INTO Garden(ID,TreeID,StartTime)" + "VALUES(?,?,?)");
		querys.Bind(id);
		querys.Bind(treeid);
		querys.Bind(gardensave.starttime.ToString());
		
		querys.Step();
		querys.Release();
		
		db.Close();


		foreach(DailyBagSave dailybagsave in catsavedata.dailybagssave)
		{
			DailyMission dailymission = GetDailyMission(dailybagsave.id);
			if(dailymission.type == 2)
			{
				DailyCount(dailymission.id);
				JiangliPanel.GetInstance().RefRedInfo();
				break;
			}
		}
	}


	/// <summary>
	/// Returns a new, empty GardenSave instead of null when the id is absent. That object is not
	/// added to the list, so edits to it are not saved.
	/// </summary>
	public GardenSave getGardenSave(int id)
	{
		foreach(GardenSave garden in catsavedata.gardensave)
		{
			if(garden.id == id)
			{
				return garden;
			}
		}
		return new GardenSave();
	}
	

	/// <summary>
	/// Sets the account's garden piece level in memory and in Account.
	/// </summary>
	public void SetGardenPiece(int piecelevel)
	{
		catsavedata.account.gardenpiece = piecelevel;
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET GardenPiece=(?)");
		query.Bind(catsavedata.account.gardenpiece);
		query.Step();
		query.Release();
		db.Close();
	}

	/// <summary>
	/// Stores the chosen indoor scene id; GetIndoorScene reads it back from memory.
	/// </summary>
	public void SetIndoorScene(int indoorsceneid)
	{
		catsavedata.account.indoorscene = indoorsceneid;
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET IndoorScene=(?)");
		query.Bind(catsavedata.account.indoorscene);
		query.Step();
		query.Release();
		db.Close();
	}

	/// <summary>
	/// Stores the house name in the cached account and in the HouseName column.
	/// </summary>
	public void SetHouseName(string name)
	{
		catsavedata.account.housename = name;
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET HouseName=(?)");
		query.Bind(catsavedata.account.housename);
		query.Step();
		query.Release();
		db.Close();
	}

	public int GetIndoorScene()
	{
		return catsavedata.account.indoorscene;
	}

	/// <summary>
	/// Despite its name, this adds exp to the stored garden experience and writes the new total.
	/// </summary>
	public void GetGardenExp(int exp)
	{

		catsavedata.account.gardenExp += exp;
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET GardenExp=(?)");
		query.Bind(catsavedata.account.gardenExp);
		query.Step();
		query.Release();
		db.Close();
	}
	

	/// <summary>
	/// id is 1-based, so gardener 1 is slot 0. All levels are rejoined with commas and the trailing
	/// comma is trimmed, so [1,0,2] is stored as "1,0,2".
	/// </summary>
	public void SetGardenerLv(int id,int level)
	{
		catsavedata.account.gardenerList[id-1]=level;
		string gardenerlvs = string.Empty;
		
		for(int i=0;i<catsavedata.account.gardenerList.Count;i++)
		{
			gardenerlvs = gardenerlvs+catsavedata.account.gardenerList[i]+",";
		}
		
		gardenerlvs = gardenerlvs.Remove(gardenerlvs.Length-1,1);
		
		
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET GardenerLV=(?)");
		query.Bind(gardenerlvs);
		query.Step();
		query.Release();
		db.Close();

        JiangliPanel.GetInstance().RefRedInfo();
	}
	
	/// <summary>
	/// Same 1-based update and comma-joined rewrite as SetGardenerLv, for the fisher levels.
	/// </summary>
	public void SetFisherLv(int id,int level)
	{
		catsavedata.account.fisherList[id-1]=level;
		string fisherlvs = string.Empty;
		
		for(int i=0;i<catsavedata.account.fisherList.Count;i++)
		{
			fisherlvs = fisherlvs+catsavedata.account.fisherList[i]+",";
		}
		
		fisherlvs = fisherlvs.Remove(fisherlvs.Length-1,1);
		
		
		
		db.Open(saveData);
		SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FisherLV=(?)");
		query.Bind(fisherlvs);
		query.Step();
		query.Release();
		db.Close();

        JiangliPanel.GetInstance().RefRedInfo();
	}


	/// <summary>
	/// Raises the cat's friendship level by one. The type-12 daily mission is credited and the
	/// panel refreshed even when no cat has this id, because the second loop runs regardless.
	/// </summary>
	public void AddCatFriendLevel(int id)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{
			if(catsave.id == id)
			{
				catsave.friendshiplevel++;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET FriendshipLevel=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.friendshiplevel);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				break;
			}
		}

		foreach(DailyBagSave dailybagsave in catsavedata.dailybagssave)
		{
			DailyMission dailymission = GetDailyMission(dailybagsave.id);
			if(dailymission.type == 12)
			{
				DailyCount(dailymission.id);
				break;
			}
		}

        JiangliPanel.GetInstance().RefRedInfo();
	}


	/// <summary>
	/// Sets friendship to an absolute level without crediting any mission.
	/// </summary>
	public void SetCatFriendLevel(int id,int lv)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{
			if(catsave.id == id)
			{
				catsave.friendshiplevel = lv;
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET FriendshipLevel=(?)"+" WHERE ID=(?)");
				query.Bind(catsave.friendshiplevel);
				query.Bind(id);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}

	}

	/// <summary>
	/// skillid is 1-based. The whole skill level list is rewritten as one comma-joined string after
	/// the increment.
	/// </summary>
	public void AddCatSkillLevel(int id,int skillid)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{

			if(catsave.id == id)
			{
				catsave.skillslevel[skillid-1]++;

				string skilllvs = string.Empty;

				for(int i=0;i<catsave.skillslevel.Count;i++)
				{
					skilllvs = skilllvs+catsave.skillslevel[i]+",";
				}

				skilllvs = skilllvs.Remove(skilllvs.Length-1,1);

				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET SkillLevel=(?)"+" WHERE ID=(?)");
				query.Bind(skilllvs);
				query.Bind(id);

				query.Step();
				query.Release();

				db.Close();
				break;
			}
		}


	}

	/// <summary>
	/// Sets one 1-based skill slot to lv and rewrites the comma-joined skill list.
	/// </summary>
	public void SetCatSkillLevel(int id,int skillid,int lv)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{
			if(catsave.id == id)
			{
				catsave.skillslevel[skillid-1] = lv;
				
				string skilllvs = string.Empty;
				
				for(int i=0;i<catsave.skillslevel.Count;i++)
				{
					skilllvs = skilllvs+catsave.skillslevel[i]+",";
				}
				
				skilllvs = skilllvs.Remove(skilllvs.Length-1,1);
				
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET SkillLevel=(?)"+" WHERE ID=(?)");
				query.Bind(skilllvs);
				query.Bind(id);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}
	}

	/// <summary>
	/// Adds value to one add slot without the catmaxadd cap that AddNutToCat applies, and stores
	/// the slots joined with commas, built here rather than taken from getAddTotal.
	/// </summary>
	public void AddCatAdd(int id,Personality personality,int value)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{
			
			if(catsave.id == id)
			{
				// Personality values are one more than their add slot, as in AddNutToCat.
				catsave.add[(int)personality-1] +=value;
				
				string addtotals = string.Empty;
				
				for(int i=0;i<catsave.add.Count;i++)
				{
					addtotals = addtotals+catsave.add[i]+",";
				}
				
				addtotals = addtotals.Remove(addtotals.Length-1,1);
				
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET AddTotal=(?)"+" WHERE ID=(?)");
				query.Bind(addtotals);
				query.Bind(id);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}
		
		
	}


	/// <summary>
	/// Zeroes every skill level in memory and stores the fixed string of five zeros, not a string
	/// built from the list.
	/// </summary>
	public void ResetCatSkill(int id)
	{
		foreach(CatSave catsave  in catsavedata.catssave)
		{
			if(catsave.id == id)
			{
				for(int i=0;i<catsave.skillslevel.Count;i++)
				{
					catsave.skillslevel[i] =0;
				}
				
				db.Open(saveData);
				SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET SkillLevel=(?)"+" WHERE ID=(?)");
				query.Bind("0,0,0,0,0");
				query.Bind(id);
				
				query.Step();
				query.Release();
				
				db.Close();
				break;
			}
		}	
	}



		
}
