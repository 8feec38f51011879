/*
 * Builds the recharge activities of types 2 and 3 from one of two built-in row tables, saves them
 * through DataManager and pushes changes to ActivityPanel. GetLocalActivity is the entry point. On
 * its first call it loads the saved table into ActivityLists and renews expired types through
 * UpdateOneActivityInfo, or rebuilds everything with CreateNewActivityInfo when loading fails.
 * Both builders merge rows of one type into a single entry whose conditions and rewardList are
 * parallel lists, which sortActivityLists keeps in ascending order. Windows run Monday 00:00:00 to
 * Sunday 23:59:59, or one calendar month for type 3 on the tjltINTV channel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalActivityData 
{
	/// <summary>
	/// Keys are expected to run from 0 to Count-1 with no gaps, because the loops below index the
	/// dictionary by position; each key holds one merged activity.
	/// </summary>
	public Dictionary<int, ActivityList> ActivityLists = new Dictionary<int, ActivityList> ();


	/// <summary>
	/// Each row is {name, type, id, condition, rewards}. The rewards are ';'-separated
	/// 'rewardType,targetId,count' triples, so '11,0,30;15,0,3' gives two rewards: type 11 with
	/// count 30 and type 15 with count 3, both with target 0.
	/// </summary>
	public string[][] activityData = new string[][] {
		new string[] { "单笔充值", "2", "1", "6", "11,0,30;15,0,3" },
		new string[] { "单笔充值", "2", "2", "10", "12,0,50;2,0,3;10,0,3" },
		new string[] { "单笔充值", "2", "3", "15", "3,1,35;3,19,35;11,0,50" },
		new string[] { "单笔充值", "2", "4", "20", "3,1,50;3,22,50;12,0,100" },
		new string[] { "累计充值", "3", "5", "20", "0,0,50;12,0,50;2,0,3" },
		new string[] { "累计充值", "3", "6", "50", "0,0,100;11,0,50;15,0,5" },
		new string[] { "累计充值", "3", "7", "100", "0,0,200;4,0,1;3,22,70" },
		new string[] { "累计充值", "3", "8", "200", "0,0,300;4,0,1;3,1,150" }
	};

	/// <summary>
	/// Alternate table, returned by GetLocalActivityDatas when GSDKpay.isSELNEVIA is set; its rows
	/// use the same layout as activityData.
	/// </summary>
	public string[][] activityDataForSELNEVIA = new string[][] {
		new string[] { "单笔充值", "2", "1", "1", "12,0,30;2,0,2;10,0,2" },
		new string[] { "单笔充值", "2", "2", "5", "3,1,15;3,19,15;11,0,25" },
		new string[] { "单笔充值", "2", "3", "10", "3,1,30;3,22,30;12,0,50" },
		new string[] { "累计充值", "3", "4", "10", "0,0,30;12,0,30;2,0,2" },
		new string[] { "累计充值", "3", "5", "25", "0,0,75;11,0,30;15,0,3" },
		new string[] { "累计充值", "3", "6", "50", "0,0,150;4,0,1;3,22,35" },
		new string[] { "累计充值", "3", "7", "100", "0,0,300;4,0,1;3,1,70" }
	};

	//	以下是获取本地活动的方法
	private static LocalActivityData _instance = new LocalActivityData ();
	/// <summary>
	/// Static, so once any call has loaded or built the data, later GetLocalActivity calls only
	/// check for expiry.
	/// </summary>
	private static bool hasGetData = false;



	/// <summary>
	/// Returns the single instance created by the static field initializer.
	/// </summary>
	public static LocalActivityData GetInstance ()
	{
		return _instance;
	}

	/// <summary>
	/// Both builders read their rows through this, so the flag decides which thresholds and rewards
	/// exist.
	/// </summary>
	public string[][] GetLocalActivityDatas ()
	{
		if (GSDKpay.isSELNEVIA)
			return activityDataForSELNEVIA;
		return activityData;
	}



	/// <summary>
	/// Makes sure ActivityPanel is initialised before any of the refresh calls below reach it.
	/// </summary>
	public void GetLocalActivity ()
	{
		if (!ActivityPanel.GetInstance ().hasInit) {
			ActivityPanel.GetInstance ().Init ();
			ActivityPanel.GetInstance ().AfterInit ();
		}

		// First call: make sure the LocalActivity table exists, then try to load it into
		// ActivityLists.
		if (!hasGetData) {
			bool isCreate = DataManager.GetInstance ().isHaveTableInTheSaveData ("LocalActivity");
			if (!isCreate) {
				DataManager.GetInstance ().CreatLocalActivityTable ();
			}
			if (DataManager.GetInstance ().TryLoadLocalActivityTable (ActivityLists)) {
				bool isChangeAct = false;
				//判断是否需要更新新的活动
				if (ActivityHasEnd (2)) {
					Debug.Log ("单笔充值活动结束");
					//如果过期了 就刪除原來的信息，重新創建新的信息
					UpdateOneActivityInfo (2);
					ActivityPanel.GetInstance ().refreshActivityItems ();
					ActivityPanel.GetInstance ().RefOnceRewardFromData ();
					isChangeAct = true;
				}
				if (ActivityHasEnd (3)) {
					Debug.Log ("累计充值活动结束");
					//如果过期了 就刪除原來的信息，重新創建新的信息
					UpdateOneActivityInfo (3);
					ActivityPanel.GetInstance ().refreshActivityItems ();
					ActivityPanel.GetInstance ().RefActGiftFromdata ();
					isChangeAct = true;
				}
				// UpdateOneActivityInfo sorts after adding rows, so only data that was loaded and
				// left unchanged needs sorting here.
				if (!isChangeAct) {
					sortActivityLists ();
				}
			} else {
				// When loading fails, the saved table is dropped and every activity is regenerated
				// from the built-in rows.
				DataManager.GetInstance ().DeleteTableInTheSaveData ("LocalActivity");
				CreateNewActivityInfo ();
			}
			hasGetData = true;
			// Runs after both paths, so the panel reads and redraws the final state.
			ActivityPanel.GetInstance ().GetLocalActivityInfo ();
			ActivityPanel.GetInstance ().refreshActivityItems ();
			ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			ActivityPanel.GetInstance ().RefActGiftFromdata ();
		} else {
			// Later calls skip loading and only renew a type whose window has passed, refreshing
			// just the panel parts for that type.
			if (ActivityHasEnd (2)) {
				Debug.Log ("单笔充值活动结束");
				//如果过期了 就刪除原來的信息，重新創建新的信息
				UpdateOneActivityInfo (2);
				ActivityPanel.GetInstance ().refreshActivityItems ();
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}

			if (ActivityHasEnd (3)) {
				Debug.Log ("累计充值活动结束");
				//如果过期了 就刪除原來的信息，重新創建新的信息
				UpdateOneActivityInfo (3);
				ActivityPanel.GetInstance ().refreshActivityItems ();
				ActivityPanel.GetInstance ().RefActGiftFromdata ();
			}
		}
	}

	//判断活动是否过期了 单日充值还是累计充值
	private bool ActivityHasEnd (int Type)
	{
		int type = Type;

		// An empty list counts as ended, so the caller regenerates the type.
		if (ActivityLists.Count == 0)
			return true;

		// Server time as an int, compared with each entry's end_time converted the same way. A
		// type has ended once the current time is past its end_time, for example after Sunday
		// 23:59:59 of its week. The result is false when no entry has the type.
		int serverTime = GetSeverTime.ConvertDateTimeInt (GetSeverTime.GetInstance ().GetTime ());    

		for (int i = 0; i < ActivityLists.Count; i++) {
			if (ActivityLists [i].type == type) {
				// The builders store these times with DateTime.ToString(), and they are parsed
				// back here.
				DateTime start_time = DateTime.Parse (ActivityLists [i].start_time);
				DateTime end_time = DateTime.Parse (ActivityLists [i].end_time);
				int sssTime = GetSeverTime.ConvertDateTimeInt(start_time);
				int eeeTime = GetSeverTime.ConvertDateTimeInt(end_time);
				if (serverTime > eeeTime) {
					return true;
				}
			}
		}
		return false;
	}


	//刪除現有活動 更新本地信息
	private void UpdateOneActivityInfo (int ActivityType)
	{
		// Nothing to renew when no activities are held.
		if (ActivityLists.Count == 0)
			return;

		// Drops in-memory entries of this type and deletes their saved rows from the local table.
		for (int i = 0; i < ActivityLists.Count; i++) {
			if (ActivityLists [i].type == ActivityType) {
				ActivityLists.Remove (i);
				DataManager.GetInstance ().DeleteLocalActivityTable (ActivityType);


			}
		}
		// Rebuilds the dictionary with keys renumbered from 0, so positional indexing stays
		// contiguous after the removal.
		Dictionary<int, ActivityList> tempActivityLists = new Dictionary<int, ActivityList> ();
		foreach (ActivityList tempAct in ActivityLists.Values) {
			if (tempAct.type > 0) {
				tempActivityLists.Add (tempActivityLists.Count, tempAct);
			}
		}
		ActivityLists = tempActivityLists;

		// The default window is the current server week; on the tjltINTV channel, type 3 uses the
		// calendar month instead.
		DateTime start_time = GetWeekFirstDayMon(GetSeverTime.GetInstance ().GetTime ());    
		DateTime end_time = GetWeekLastDaySun(GetSeverTime.GetInstance ().GetTime ());
		if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" &&
		    ActivityType == 3) {
			start_time = FirstDayOfMonth (GetSeverTime.GetInstance ().GetTime ());
			end_time = LastDayOfMonth (GetSeverTime.GetInstance ().GetTime ());
		}

		// Only rows of the renewed type are rebuilt; the other rows are skipped once their
		// condition has been parsed.
		for (int i = 0; i < GetLocalActivityDatas().GetLength(0); i++) {
			ActivityList activity = new ActivityList ();
			string[] data = GetLocalActivityDatas () [i];
			activity.name = data [0];
			activity.type = int.Parse (data [1]);
			activity.id = int.Parse (data [2]);
			activity.status = 1;
			activity.conditions = new List<int> ();
			activity.rewardList = new List<List<rewardInfo>> ();

			activity.conditions.Add (int.Parse (data [3]));

			if (activity.type != ActivityType) {
				continue;
			}
			// A type 2 row is kept only when GetIdInMyShopList returns a nonzero value for its
			// amount.
			if (activity.type == 2 && GSDKpay.GetInstance ().GetIdInMyShopList (activity.conditions [0]) == 0) {
				continue;
			}
			// On tjltINTV, type 3 rows with thresholds above 300 are dropped.
			if (activity.type == 3 && GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" &&
			    activity.conditions [0] > 300) {
				continue;
			}
			List<rewardInfo> rewardList = new List<rewardInfo> ();
			string rewardStr = data [4];

			string[] rewardData = rewardStr.Split (';');
			foreach (string reward in rewardData) {
				string[] re = reward.Split (',');
				// Entries without exactly three fields are ignored.
				if (re.Length == 3) {
					rewardInfo tempReward = new rewardInfo ();
					tempReward.type = (RewardType)int.Parse (re [0]);
					int toId = int.Parse (re [1]);
					// A cat reward with target 0 gets a random cat whose quality depends on the
					// table and the threshold. A combination not listed logs a message and skips
					// only this reward. On the non-SELNEVIA table, a type 2 threshold of 328 keeps
					// target 0.
					if (tempReward.type == RewardType.CAT && toId == 0) {
						if (GSDKpay.isSELNEVIA) {
							if (activity.type == 3 && activity.conditions [0] == 50) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.A, false, true);
							} else if (activity.type == 3 && activity.conditions [0] == 100) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.S, false, true);
							} else {
								Debug.Log ("猫咪奖励未设置id！！！！！！！ ");
								continue;
							}
						} else {
							if (activity.type == 2 && activity.conditions [0] == 328) {
							} else if (activity.type == 3 && activity.conditions [0] == 100) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.A, false, true);
							} else if (activity.type == 3 && activity.conditions [0] == 200) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.S, false, true);
							} else {
								Debug.Log ("猫咪奖励未设置id！！！！！！！ ");
								continue;
							}
						}

						tempReward.targetid = toId;
					} else {
						tempReward.targetid = toId;
					}
					tempReward.count = int.Parse (re [2]);
					// A cat reward's count is multiplied by that cat's favor, so a count of 35
					// with favor 2 becomes 70.
					if (tempReward.type == RewardType.CAT) {
						CatInfo cat = DataManager.GetInstance ().GetCat (tempReward.targetid);
						tempReward.count = tempReward.count * cat.favor;
					}
					rewardList.Add (tempReward);                  
				}	
			}
			//以此判断是活动还是连续登陆
			activity.rewardList.Add (rewardList);
			// Every row rebuilt in this call gets the same window, computed above.
			activity.start_time = start_time.ToString ();
			activity.end_time = end_time.ToString ();

			//活动保存在本地数据库
			DataManager.GetInstance ().InsertLocalActivityTable (activity);

			// Merge step: a row joins the existing entry of its type, and type 1 also needs a
			// matching name. It appends its condition and its reward list in parallel and raises
			// the entry's id to the larger value. Otherwise it takes the next key, Count.
			if (ActivityLists.Count == 0) {
				ActivityLists.Add (0, activity);
			} else {
				bool isExisting = false;
				for (int j = 0; j < ActivityLists.Count; j++) {
					if (activity.type != 1 && ActivityLists [j].type != activity.type) {
						continue;
					} else
					if (activity.type == 1 && ActivityLists [j].type != 1) {
						continue;
					} else if (activity.type == 1 && activity.name != ActivityLists [j].name) {
						continue;
					}

					ActivityList ac = new ActivityList ();
					if (ActivityLists.TryGetValue (j, out ac)) {
						if (activity.id > ac.id) {
							ac.id = activity.id;
						}
						ac.conditions.Add (activity.conditions [0]);
						ac.rewardList.Add (activity.rewardList [0]);

						// Stores the updated entry back under the same key j.
						ActivityLists.Remove (j);
						ActivityLists.Add (j, ac);
					}
					isExisting = true;
					break;
				}

				if (!isExisting) {
					ActivityLists.Add (ActivityLists.Count, activity);
				}
			}

			// Here, sorting and the reset of the type's records run once for each added row, not
			// once per call.
			sortActivityLists ();

			//刪除刪除已添加的記錄
			deleteRecordByType (ActivityType);
		}

	}


	/// <summary>
	/// Starts from an empty list and builds every row of the active table. It applies the same
	/// filters, cat handling and merging as UpdateOneActivityInfo, but to all types at once.
	/// </summary>
	private void CreateNewActivityInfo ()
	{
		ActivityLists.Clear ();

        // Week window for every row except tjltINTV type 3: Monday 00:00:00 to Sunday 23:59:59 of
        // the server week.
        DateTime start_time = GetWeekFirstDayMon(GetSeverTime.GetInstance ().GetTime ());    
		DateTime end_time = GetWeekLastDaySun(GetSeverTime.GetInstance ().GetTime ());    

		Debug.Log ("start_time!!!!!!!" + start_time);
		Debug.Log ("end_time!!!!!!!" + end_time);

		for (int i = 0; i < GetLocalActivityDatas().GetLength(0); i++) {
			ActivityList activity = new ActivityList ();
			string[] data = GetLocalActivityDatas () [i];
			activity.name = data [0];
			activity.type = int.Parse (data [1]);
			activity.id = int.Parse (data [2]);
			activity.status = 1;
			activity.conditions = new List<int> ();
			activity.rewardList = new List<List<rewardInfo>> ();

			activity.conditions.Add (int.Parse (data [3]));
			if (activity.type == 2 && GSDKpay.GetInstance ().GetIdInMyShopList (activity.conditions [0]) == 0) {
				continue;
			}
			if (activity.type == 3 && GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" &&
			    activity.conditions [0] > 300) {
				continue;
			}
			List<rewardInfo> rewardList = new List<rewardInfo> ();
			string rewardStr = data [4];

			string[] rewardData = rewardStr.Split (';');
			foreach (string reward in rewardData) {
				string[] re = reward.Split (',');
				if (re.Length == 3) {
					rewardInfo tempReward = new rewardInfo ();
					tempReward.type = (RewardType)int.Parse (re [0]);
					int toId = int.Parse (re [1]);
					if (tempReward.type == RewardType.CAT && toId == 0) {
						if (GSDKpay.isSELNEVIA) {
							if (activity.type == 3 && activity.conditions [0] == 50) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.A, false, true);
							} else if (activity.type == 3 && activity.conditions [0] == 100) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.S, false, true);
							} else {
								Debug.Log ("猫咪奖励未设置id！！！！！！！ ");
								continue;
							}
						} else {
							if (activity.type == 2 && activity.conditions [0] == 328) {
							} else if (activity.type == 3 && activity.conditions [0] == 100) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.A, false, true);
							} else if (activity.type == 3 && activity.conditions [0] == 200) {
								toId = DataManager.GetInstance ().randomCatByQuality (CatQuality.S, false, true);
							} else {
								Debug.Log ("猫咪奖励未设置id！！！！！！！ ");
								continue;
							}
						}

						tempReward.targetid = toId;
					} else {
						tempReward.targetid = toId;
					}
					tempReward.count = int.Parse (re [2]);
					if (tempReward.type == RewardType.CAT) {
						CatInfo cat = DataManager.GetInstance ().GetCat (tempReward.targetid);
						tempReward.count = tempReward.count * cat.favor;
					}
					rewardList.Add (tempReward);                  
				}
			}
			//以此判断是活动还是连续登陆
			activity.rewardList.Add (rewardList);
			// On tjltINTV, type 3 rows span the calendar month instead.
			if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" &&
			    activity.type == 3) {
				activity.start_time = FirstDayOfMonth (GetSeverTime.GetInstance ().GetTime ()).ToString ();
				activity.end_time = LastDayOfMonth (GetSeverTime.GetInstance ().GetTime ()).ToString ();
			} else {
				activity.start_time = start_time.ToString ();
				activity.end_time = end_time.ToString ();

			}

			//活动保存在本地数据库
			DataManager.GetInstance ().InsertLocalActivityTable (activity);

			// With activityData, and all four type 2 amounts found in the shop list, rows 1 to 4
			// merge into one type 2 entry with conditions [6,10,15,20] and id 4.
			if (ActivityLists.Count == 0) {
				ActivityLists.Add (0, activity);
			} else {
				bool isExisting = false;
				for (int j = 0; j < ActivityLists.Count; j++) {
					if (activity.type != 1 && ActivityLists [j].type != activity.type) {
						continue;
					} else if (activity.type == 1 && ActivityLists [j].type != 1) {
						continue;
					} else if (activity.type == 1 && activity.name != ActivityLists [j].name) {
						continue;
					}

					ActivityList ac = new ActivityList ();
					if (ActivityLists.TryGetValue (j, out ac)) {
						if (activity.id > ac.id) {
							ac.id = activity.id;
						}

						ac.conditions.Add (activity.conditions [0]);
						ac.rewardList.Add (activity.rewardList [0]);

						ActivityLists.Remove (j);
						ActivityLists.Add (j, ac);
					}
					isExisting = true;
					break;
				}

				if (!isExisting) {
					ActivityLists.Add (ActivityLists.Count, activity);
				}
			}


		}

		// Sorting, and the reset of both types' records, happen once, after all rows are merged.
		sortActivityLists ();

		//刪除刪除已添加的記錄

		deleteRecordByType (2);
		deleteRecordByType (3);
	}


	/// <summary>
	/// Resets the saved progress tied to a renewed type. Type 2 goes through the single gold fish
	/// setters; type 3 zeroes the total and writes the gift purchase string.
	/// </summary>
	private void deleteRecordByType (int ActivityType)
	{
		if (ActivityType == 2) {
			DataManager.GetInstance ().SetCanTakeSingleGoldFish ();
			DataManager.GetInstance ().SetTakeSingleGoldFishGift ();
		} else if (ActivityType == 3) {
			DataManager.GetInstance ().SetTotalGoldFishActZero ();
			string giftBuy = string.Empty;
			// Builds '0,0,...,0', with 15 zeros joined by 14 commas.
			for(int k = 0 ; k < 15 ; k++){
				if(k == 0){
					giftBuy += "0";
				}else{
					giftBuy = giftBuy + "," + "0";
				}
			}
			DataManager.GetInstance ().SetActGiftBuy (giftBuy);
		}
	}

	/// <summary>
	/// Logs every entry, then bubble-sorts the conditions of type 2 and type 3 entries in ascending
	/// order. It swaps rewardList items in step, so each reward list stays with its threshold:
	/// [10,6] with rewards [R10,R6] becomes [6,10] with [R6,R10].
	/// </summary>
	private void sortActivityLists ()
	{
		for (int i = 0; i < ActivityLists.Count; i++) {
			WriteDebugLog.debuglog ("活动 " + i + " name=  " + ActivityLists [i].name + "  id =   " + ActivityLists [i].id + " type =  " + ActivityLists [i].type);
			WriteDebugLog.debuglog ("活动项目数 = " + ActivityLists [i].conditions.Count);
			WriteDebugLog.debuglog ("活动时间 =  " + ActivityLists [i].start_time + "         " + ActivityLists [i].end_time);
			if (ActivityLists [i].type != 2 && ActivityLists [i].type != 3) {
				continue;
			}

			if (ActivityLists [i].conditions.Count > 1) {
				for (int j = 0; j < ActivityLists [i].conditions.Count - 1; j++) {
					for (int k = 0; k < ActivityLists [i].conditions.Count - 1 - j; k++) {
						if (ActivityLists [i].conditions [k] > ActivityLists [i].conditions [k + 1]) {
							int tempCondition = ActivityLists [i].conditions [k + 1];
							ActivityLists [i].conditions [k + 1] = ActivityLists [i].conditions [k];
							ActivityLists [i].conditions [k] = tempCondition;


							List<rewardInfo> tempRewards = ActivityLists [i].rewardList [k + 1];
							ActivityLists [i].rewardList [k + 1] = ActivityLists [i].rewardList [k];
							ActivityLists [i].rewardList [k] = tempRewards;
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// DayOfWeek counts Sunday as 0, so Wednesday (3) goes back 2 days and Sunday (0) goes back 6
	/// to the previous Monday. Formatting the date and parsing it again resets the time to
	/// 00:00:00.
	/// </summary>
	public DateTime GetWeekFirstDayMon (DateTime datetime)
	{
		//星期一为第一天  weekday为0时要-6
		int weeknow = Convert.ToInt32 (datetime.DayOfWeek);
		//因为是以星期一为第一天，所以要判断weeknow等于0时，要向前推6天。
		weeknow = (weeknow == 0 ? (7 - 1) : (weeknow - 1));
		int daydiff = (-1) * weeknow;
		//本周第一天
		string FirstDay = datetime.AddDays (daydiff).ToString ("yyyy-MM-dd");
		FirstDay += " 00:00:00";
		return Convert.ToDateTime (FirstDay);
	}

	/// <summary>
	/// Sunday is treated as 7, so Wednesday (3) moves forward 4 days and Sunday stays on the same
	/// day; the result is that Sunday at 23:59:59.
	/// </summary>
	public DateTime GetWeekLastDaySun (DateTime datetime)
	{
		int weeknow = Convert.ToInt32 (datetime.DayOfWeek);
		weeknow = (weeknow == 0 ? 7 : weeknow);
		int daydiff = (7 - weeknow);
		//本周最后一天
		string LastDay = datetime.AddDays (daydiff).ToString ("yyyy-MM-dd");
		LastDay += " 23:59:59";
		return Convert.ToDateTime (LastDay);
	}

	/// <summary>
	/// Day 17 moves back 16 days to day 1, at 00:00:00.
	/// </summary>
	System.DateTime FirstDayOfMonth (System.DateTime datetime)
	{
		string FirstDay = datetime.AddDays (1 - datetime.Day).ToString ("yyyy-MM-dd");
		FirstDay += " 00:00:00";
		return Convert.ToDateTime (FirstDay);
	}

	/// <summary>
	/// Goes to day 1, adds a month and steps back one day, so any date in a 30-day month yields day
	/// 30 at 23:59:59.
	/// </summary>
	System.DateTime LastDayOfMonth (System.DateTime datetime)
	{
		//本月的最后一天
		string FirstDay = datetime.AddDays (1 - datetime.Day).AddMonths (1).AddDays (-1).ToString ("yyyy-MM-dd");
		FirstDay += " 23:59:59";
		return Convert.ToDateTime (FirstDay);
	}
}
