/*
 * Builds the in-game shop for paid purchases: a fixed table of items, a channel-dependent choice
 * of which items the shop shows, and the granting of goods after a payment succeeds. Init must run
 * first, because it sets the static channel flags, patches two rows for one channel, builds
 * myShopList through GetShopList and registers returnCheckOrder with the SDK. onpay fills the
 * shared payinfo through getpayinfo and starts the SDK payment. On success it calls BuySuccess,
 * which reads the same prop table to add goldfish, update totals and VIP level, and refresh
 * panels. The prop rows and payinfo are shared state that later calls read back.
 */
using UnityEngine;
using GSDKUnityLib.Pay;
using GSDKUnityLib.TalkingingData;
using GSDKUnityLib;
using System.Collections.Generic;
using System;

public class GSDKpay
{
	/// <summary>
	/// One-shot listener for the next payment result. onpay calls it once and then clears it, so it
	/// must be set again with setpayCallback before each purchase that needs it.
	/// </summary>
	public System.Action<PayResultInfo> payCallback;

	private static GSDKpay _instance = new GSDKpay ();

	/// <summary>
	/// Set to true by Init when the channel name exactly matches an entry of its list, and false
	/// otherwise.
	/// </summary>
	public static bool IsCheckOrder = false;

	public bool hasGetShopList=false;

	static bool openTestPay = false;

	public static GSDKpay GetInstance ()
	{
		return _instance;
	}

	public void Init ()
	{
		Debug.Log ("GSDKChannelName:" + GSDK.Instance.GSDKChannelName);

		string[] checkOrderList = new string[] {
			"sharpTV",
			"daldemexTV",
			"a17TV",
			"xiaoyTV",
			"hisenseTV",
			"coocaaTV",
			"PPTV",
			"tclTV",
			"sfTV",
			"zhixiangTV",
			"hwTV",
			"citicTV",
			"putaoTV",
			"dawanTV",
			"canTV",
			"dbTV",
			"eGameTV",
			"cwszTV",
			"meizuTV",
			"wjTV",
			"domyTV",
			"netctrTV",
			"miTV",
			"leTV",
			"tykjTV",
			"aliTV",
		};
		int len = checkOrderList.Length;
		for (int i = 0; i < len; i++) {
			if (checkOrderList [i] == GSDK.Instance.GSDKChannelName) {
				IsCheckOrder = true;
				break;
			}
		}

		// Order matters: isOperator and isJSDX must be set before GetShopList below, because
		// GetPropList and the bonus zeroing both read them.
		if (GameManager.IsInternalNetworkPlatform) {
			isOperator = true;
		}
		if (GSDK.Instance.GSDKChannelName == "jsdxTV") {
			isJSDX = true;
			GameManager.IsInternalNetworkPlatform = true;
			isOperator = true;
			// Indices 18 and 19 hold ids 019 and 020, so this channel gets weekly cards with its
			// own prices and rewards. The rows are replaced whole, not edited.
			prop [18] = new string[] {
				"019",							//propId
				"500",							//resPrice
				"周卡",							//propName
				"购买后立即获得50金鱼干\n连续7天每天登录领取20金鱼干",//PropDesc
				"50",							//propGoldfish
				"0",
				"0",
				""
			};
			prop [19] = new string[] {
				"020",								//propId
				"1000",								//resPrice
				"尊贵周卡",							//propName
				"购买后立即获得120金鱼干\n连续7天每天登录领取50金鱼干",	//PropDesc
				"120",								//propGoldfish
				"0",
				"0",
				""
			};
		}
		GetShopList ();

		// The SDK hands an order string back through this callback, and it is recorded against
		// whatever payinfo holds at that moment.
		GSDK.Instance.SetReturnCheckOrder (returnCheckOrder);
	}

	/// <summary>
	/// Null or empty strings are ignored. payinfo is the shared object last filled by getpayinfo,
	/// so the record describes the most recently started purchase.
	/// </summary>
	public void returnCheckOrder (string checkorder)
	{
		Debug.Log ("gsdkpay returnCheckOrder:" + checkorder);
		if (!string.IsNullOrEmpty (checkorder)) {
			PayResultInfo result = new PayResultInfo ();
			result.OrderIDStr = checkorder;

			GameManager.RecordPayStr (payinfo, result);
		}
	}

	/// <summary>
	/// rmb is in hundredths of the currency unit, and the result is {unit, amount, label}. With the
	/// "Currency" exchange, 600 gives "RMB", "6" and "6元RMB"; otherwise the SDK supplies the unit
	/// name and converts the amount.
	/// </summary>
	public string[] GetGsdkPrice (int rmb)
	{
		string[] gsdkPrice = new string[3] {
			string.Empty,
			string.Empty,
			string.Empty
		};
		if (GSDK.Instance.GetExchangeName () == "Currency") {
			gsdkPrice [0] = "RMB";
			gsdkPrice [1] = (rmb / 100f).ToString ();
			gsdkPrice [2] = gsdkPrice [1] + "元" + gsdkPrice [0];
		} else {
			gsdkPrice [0] = GSDK.Instance.GetExchangeName ();
			gsdkPrice [1] = GSDK.Instance.GetExchangePrice (rmb).ToString ();
			gsdkPrice [2] = gsdkPrice [1] + gsdkPrice [0];
		}
		return gsdkPrice;
	}

	/// <summary>
	/// isOperator makes GetPropList pick propIDList2 and changes which bonuses survive in
	/// GetShopList. isJSDX overrides both with propIDList4.
	/// </summary>
	public static bool isOperator = false;
	public static bool isJSDX = false;
	public static bool isSELNEVIA = false;
	/// <summary>
	/// Each list holds 1-based row numbers into prop (id n is prop[n-1]) in shop display order.
	/// Every list starts with the two card items, which IsFirstChargeID and GetIdInMyShopList skip
	/// by starting at position 2.
	/// </summary>
	int[] propIDList1 = new int[] {
		1,								//月卡
		2,								//尊贵月卡
		3,								//金鱼干60
		4,								//金鱼干300
		14,								//限时礼包
		5,								//金鱼干980
		6,								//金鱼干1980
		7,								//金鱼干3280
	};

	int[] propIDList3 = new int[] {
		19,								//周卡
		20,								//尊贵周卡
		3,								//金鱼干60
		4,								//金鱼干300
		14,								//限时礼包
		5,								//金鱼干980
		6,								//金鱼干1980
		7,								//金鱼干3280
	};

	int[] propIDList2 = new int[] {
		19,								//周卡						
		20,								//尊贵周卡
		3,								//金鱼干60
		9,								//金鱼干100
		18,								//金鱼干150
		10,								//金鱼干200
	};

	int[] propIDList4 = new int[] {
		19,								//周卡	
		20,								//尊贵周卡
		13,								//金鱼干10
		21,								//金鱼干50
		22,								//金鱼干100
	};

	/// <summary>
	/// Each row holds id, price in hundredths, name, description, base goldfish, bonus label, bonus
	/// goldfish and discount label. Row i must hold id i+1, since every lookup uses prop[id - 1],
	/// so new items go at the end in order. GetShopList writes into fields 5 and 6 in place.
	/// </summary>
	public string[][] prop = new string[][] {
        new string[] {
			"001",							//propId
			"2500",							//resPrice
			"月卡",							//propName
			"购买后立即获得150金鱼干\n连续30天每天登录领取50金鱼干",//PropDesc
			"150",							//propGoldfish
			"0",
			"0",
			""
		},
        new string[] {
			"002",								//propId
			"5000",								//resPrice
			"尊贵月卡",							//propName
			"购买后立即获得300金鱼干\n连续30天每天登录领取100金鱼干",	//PropDesc
			"300",								//propGoldfish
			"0",
			"0",
			""
		},
        
		new string[] {
			"003",								//propId
			"600",								//resPrice
			"金鱼干x60",						//propName
			"60金鱼干",							//PropDesc
			"60",								//propGoldfish
			"0",
			"0",
			"10%"
		},
        new string[] {
			"004",								//propId
			"3000",								//resPrice
			"金鱼干x300",						//propName
			"300金鱼干",							//PropDesc
			"300",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[] {
			"005",								//propId
			"9800",								//resPrice
			"金鱼干x980",						//propName
			"980金鱼干",							//PropDesc
			"980",								//propGoldfish
			"80金鱼干",							//get
			"80",
			"8%"
		},
		new string[] {
			"006",								//propId
			"19800",							//resPrice
			"金鱼干x1980",						//propName
			"1980金鱼干",						//PropDesc
			"1980",								//propGoldfish
			"200金鱼干",						//get
			"200",
			"10%"
		},
		new string[] {
			"007",								//propId
			"32800",							//resPrice
			"金鱼干x3280",						//propName
			"3280金鱼干",						//PropDesc
			"3280",								//propGoldfish
			"500金鱼干",						//get
			"500",
			"15%"
		},
		new string[] {
			"008",								//propId
			"64800",							//resPrice
			"金鱼干x6480",						//propName
			"6480金鱼干",						//PropDesc
			"6480",								//propGoldfish
			"1300金鱼干",						//get
			"1300",
			"10%"
		},
		new string[] {
			"009",								//propId
			"1000",								//resPrice
			"金鱼干x100",						//propName
			"100金鱼干",							//PropDesc
			"100",								//propGoldfish
			"0",
			"0",
			"10%"
		},
		new string[] {
			"010",								//propId
			"2000",								//resPrice
			"金鱼干x200",						//propName
			"200金鱼干",							//PropDesc
			"200",								//propGoldfish
			"30金鱼干",							//get
			"30",
			"15%"
		},
		new string[] {
			"011",								//propId
			"3000",								//resPrice
			"金鱼干x300",							//propName
			"300金鱼干",							//PropDesc
			"300",								//propGoldfish
			"0",
			"0",
			"10%"
		},
		new string[] {
			"012",								//propId
			"5000",								//resPrice
			"金鱼干x500",							//propName
			"500金鱼干",							//PropDesc
			"500",								//propGoldfish
			"0",
			"0",
			"10%"
		},
		new string[] {
			"013",								//propId
			"100",								//resPrice
			"金鱼干x10",						//propName
			"10金鱼干",							//PropDesc
			"10",								//propGoldfish
			"0",
			"0",
			"10%"
		},
		new string[] {
			"014",								//propId
			"6800",								//resPrice
			"金鱼干x680",						//propName
			"680金鱼干",							//PropDesc
			"680",								//propGoldfish
			"35金鱼干",							//get
			"35",
			"5%"
		},
		new string[] {
			"015",								//propId
			"500",								//resPrice
			"每日礼包",							//propName
			"每日礼包一份",							//PropDesc
			"0",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[] {
			"016",								//propId
			"5800",								//resPrice
			"S猫咪大礼包",							//propName
			"S猫咪大礼包一份",							//PropDesc
			"0",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[]{
			"017",							//propId
			"200",							//resPrice
			"超值礼包",						//propName
			"超超值限时礼包一份",				//PropDesc
			"0",							//propGoldfish
			"0",
			"0",
			""
		},
		new string[]{
			"018",							//propId
			"1500",							//resPrice
			"金鱼干X150",					//propName
			"150金鱼干",					//PropDesc
			"150",							//propGoldfish
			"15金鱼干",						//get
			"15",
			"10%"
		},
		new string[] {
			"019",							//propId
			"800",							//resPrice
			"周卡",							//propName
			"购买后立即获得50金鱼干\n连续7天每天登录领取40金鱼干",//PropDesc
			"50",							//propGoldfish
			"0",
			"0",
			""
		},
		new string[] {
			"020",								//propId
			"1500",								//resPrice
			"尊贵周卡",						//propName
			"购买后立即获得100金鱼干\n连续30天每天登录领取80金鱼干",	//PropDesc
			"100",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[] {
			"021",								//propId
			"500",								//resPrice
			"金鱼干x50",						//propName
			"50金鱼干",							//PropDesc
			"50",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[] {
			"022",								//propId
			"1000",								//resPrice
			"金鱼干x100",						//propName
			"100金鱼干",							//PropDesc
			"100",								//propGoldfish
			"0",
			"0",
			""
		},
		new string[]{
			"023",							//propId
			"100",							//resPrice
			"超值礼包",						//propName
			"超超值限时礼包一份",				//PropDesc
			"0",							//propGoldfish
			"0",
			"0",
			""
		},
	};

	/// <summary>
	/// A single instance reused for every purchase. getpayinfo overwrites it, and returnCheckOrder
	/// and the pay callback read it.
	/// </summary>
	PayInfo payinfo = new PayInfo ();

	/// <summary>
	/// These are defaults until onpay replaces UserID and UserAccount with the user id from the
	/// save data.
	/// </summary>
	public static string UserID = "1212";
	public static string ServerID = "1";
	public static string UserAccount = "1212";

	/// <summary>
	/// Cleared when a payment starts and set back in the SDK callback or in BuySuccess, so a second
	/// request is ignored while the first payment is pending.
	/// </summary>
	private bool cancontrol = true;

	/// <summary>
	/// The rows here are the same arrays as in prop, not copies. GetShopList replaces this array
	/// with one sized to the chosen list.
	/// </summary>
	public string[][] myShopList = new string[8][];

	/// <summary>
	/// For each listed item, zeroes fields 5 and 6 unless the item keeps its bonus: 005, 006, 007
	/// and 014 off the operator platform, or 010 and 018 on it. Because the writes go into prop,
	/// the zeroed bonus also reaches BuySuccess, which reads field 6. For example, with
	/// propIDList1, 003 loses its bonus while 005 keeps 80.
	/// </summary>
	public void GetShopList ()
	{
		int[] proplist = GetPropList ();
		myShopList = new string[proplist.Length][];
		for (int i = 0; i < proplist.Length; i++) {
			if (!isOperator) {
				if (prop [proplist [i] - 1] [0] != "007"
				    && prop [proplist [i] - 1] [0] != "006"
				    && prop [proplist [i] - 1] [0] != "005"
				    && prop [proplist [i] - 1] [0] != "014") {
					prop [proplist [i] - 1] [5] = "0";
					prop [proplist [i] - 1] [6] = "0";
				}
			} else {
				if (prop [proplist [i] - 1] [0] != "010"
				    && prop [proplist [i] - 1] [0] != "018") {
					prop [proplist [i] - 1] [5] = "0";
					prop [proplist [i] - 1] [6] = "0";
				}
			}
			myShopList [i] = prop [proplist [i] - 1];
		}
		hasGetShopList = true;
	}

	/// <summary>
	/// isJSDX is checked last, so it wins over both earlier branches.
	/// </summary>
	public int[] GetPropList ()
	{
		int[] propIDList;
		if (!isOperator) {
			if (GSDK.Instance.GSDKChannelName == "tjltTV") {
				propIDList = propIDList3;
			} else {
				propIDList = propIDList1;
			}
		} else {
			propIDList = propIDList2;
		}
		if (isJSDX) {
			propIDList = propIDList4;
		}
		return propIDList;
	}

	/// <summary>
	/// Returns the 1-based position of the id in myShopList, or 0 when it is absent. Ids compare as
	/// numbers, so "3" and "003" match.
	/// </summary>
	public int getInListIndex (string propid)
	{
		int getid = int.Parse (propid);
		for (int i = 0; i < myShopList.GetLength (0); i++) {
			if (int.Parse (myShopList [i] [0]) == getid) {
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Positions 0 and 1 hold the card items in every list, so only later items count. With
	/// propIDList1, 3 gives true and 1 gives false; ids not in the shop give false.
	/// </summary>
	public bool IsFirstChargeID (int propID)
	{
		bool res = false;
		for (int i = 0; i < myShopList.GetLength (0); i++) {
			if (i > 1 && int.Parse (myShopList [i] [0]) == propID) {
				return true;
			}
		}
		return res;
	}

	/// <summary>
	/// Returns the shared payinfo rather than a new object, so a caller holding an earlier result
	/// sees it change.
	/// </summary>
	public PayInfo getpayinfo (int id)
	{
		payinfo.PropID = prop [id - 1] [0];
		payinfo.PriceInCurrency = long.Parse (prop [id - 1] [1]);
		// Test mode replaces every price with 10.
		if (openTestPay) {
			payinfo.PriceInCurrency = 10;
		}
		payinfo.PropName = prop [id - 1] [2];
		payinfo.PropDesc = prop [id - 1] [3];
		payinfo.UserID = UserID;
		payinfo.ServerID = ServerID;
		payinfo.UserAccount = UserAccount;

		return payinfo;
	}

	/// <summary>
	/// The row's id string, parsed and used again as an index, lands on the same row because row i
	/// holds id i+1. Returns the base goldfish in field 4, without the bonus.
	/// </summary>
	public int getGoldfish (int id)
	{
		string propid = prop [id - 1] [0];
		string[] shopMsg = prop [int.Parse (propid) - 1];
		int goldfish = int.Parse (shopMsg [4]);
		return goldfish;
	}

	/// <summary>
	/// money is in whole units and is compared with the price in hundredths, starting at position 2
	/// to skip the cards. Returns the 1-based position or 0. With propIDList1, 6 matches 600 at
	/// position 2 and returns 3.
	/// </summary>
	public int GetIdInMyShopList (int money)
	{
		int id = 0;
		for (int i = 2; i < myShopList.GetLength (0); i++) {
			if (money * 100 == int.Parse (myShopList [i] [1])) {
				id = i + 1;
				break;
			}
		}
		return id;
	}

	public void setpayCallback (Action<PayResultInfo> Callback)
	{
		payCallback = Callback;
	}

	/// <summary>
	/// propID is the 1-based row number in prop.
	/// </summary>
	public void onpay (int propID)
	{
		if (GameManager.IsInternalNetworkPlatform) {
			LocalActivityData.GetInstance ().GetLocalActivity ();
		}

		// Two channel names pass this check even while a payment is pending.
		if (cancontrol ||
			GSDK.Instance.GSDKChannelName == "leTV" ||
			GSDK.Instance.GSDKChannelName == "miTV") {
			cancontrol = false;
			UserID = DataManager.GetInstance ().catsavedata.account.userid + "";
			UserAccount = DataManager.GetInstance ().catsavedata.account.userid + "";
			getpayinfo (propID);
			// In operator test mode no SDK call happens and the goods are granted at once.
			if (isOperator && openTestPay) {
				BuySuccess (payinfo);
				cancontrol = true;
			} else {
				// On success the goods are granted from the shared payinfo, then the saved order
				// string is deleted by its order id. Cancel and failure only show a notice.
				GSDK.Instance.StartPayAsync (payinfo, (payResult) => {
					cancontrol = true;
					if (payResult.Status == EPayResultStatus.Success) { 
						BuySuccess (payinfo);
						DataManager.GetInstance ().DeletePayStr (payResult.OrderIDStr);
					} else if (payResult.Status == EPayResultStatus.Cancel) {
						NoticePanel.GetInstance ().Notice01 ("支付取消~");
					} else {
						NoticePanel.GetInstance ().Notice01 ("支付失败~");
					}
					// Runs for every status and is then cleared.
					if (payCallback != null) {
						payCallback (payResult);
						payCallback = null;
					}
				});
			}
		}
	}

	/// <summary>
	/// Grants the goods for a paid item. The id string is expected in the three-digit form used by
	/// prop.
	/// </summary>
	public void BuySuccess (PayInfo info)
	{
		cancontrol = true;
		// Ids past the end of the table (over 23) grant nothing and also skip the stats below.
		if (int.Parse (info.PropID) > prop.Length) {
			return;
		}
		string[] shopMsg = prop [int.Parse (info.PropID) - 1];
		// Integer division: 600 gives 6, and a price under 100 would give 0.
		int rmb = int.Parse (shopMsg [1]) / 100;
		int goldfishs = int.Parse (shopMsg [4]);
		int addGoldfishs = int.Parse (shopMsg [6]);
		// A first purchase of a non-card item replaces the bonus with the base amount, doubling
		// it: 003 gives 60 + 60 = 120. Otherwise 005 gives 980 + 80, or 980 + 0 if GetShopList
		// zeroed its bonus.
		if (PayPanel.GetInstance ().CheckIsFirstCharge (int.Parse (info.PropID))
			&& IsFirstChargeID (int.Parse (info.PropID))) {
			addGoldfishs = goldfishs; 
		}
		Debug.Log ("充值成功 PropID = " + info.PropID + " rmb= " + rmb + " goldfishs= " + goldfishs + " addgoldfishs= " + addGoldfishs);
		if (GameManager.openData)
			DCVirtualCurrency.paymentSuccess ("ID", "normal", rmb, "RMB", "only");

		FirstGiftPanel.GetInstance ().Refresh ();
		// Totals and VIP level change before the switch, so they update even for ids that reach
		// the default case. Activity goldfish gets 10 per unit, so 6 gives 60.
		DataManager.GetInstance ().SetTotalMoneyCount (rmb);
		DataManager.GetInstance ().SetTotalGoldFishAct (rmb * 10);
		DataManager.GetInstance ().SetVIPLevel ();
		ActivityPanel.GetInstance ().viplv = DataManager.GetInstance ().GetVIPLevel ();
		ActivityPanel.GetInstance ().RefVipGift ();
		AccountPanel.GetInstance ().RefVipLevel ();
		ActivityPanel.GetInstance ().RefreshActCount ();
		ActivityPanel.GetInstance ().RefActGiftFromdata ();
		DataManager.GetInstance ().BuyTheFirstCharge (int.Parse (info.PropID));

		if (!ActivityPanel.GetInstance ().hasGetActivityTime) {
			JiangliPanel.GetInstance ().activityRedPoint = true;
		}

		// The switch matches the exact string, so an id like "3" passes the range check but lands
		// in default with no goldfish. Every case adds base plus bonus. Cards set an end time;
		// other items pass a slot number to BuyCanTakeSingleGoldFish that is not the id (021 uses
		// 19); gift items also hand out a reward list.
		switch (info.PropID) {
		default:
			break;
		case "001":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().SetMouthCardEndTime ();
				PayPanel.GetInstance ().RefYuekeTime ();
				AccountPanel.GetInstance ().RefYueKa ();
			}
			break;
		case "002":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().SetSuperMonthCardEndTime ();
				PayPanel.GetInstance ().RefSuperYueKaTime ();
				AccountPanel.GetInstance ().RefYueKa ();
			}
			break;
		case "003":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (1);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "004":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (2);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "005":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (3);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "006":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (4);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "007":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (5);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "008":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (6);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "009":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (7);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "010":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (8);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "011":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (9);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "012":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (10);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "013":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (11);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "014":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (12);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "015":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (13);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
				DataManager.GetInstance ().SetGift01 (true);
				List<rewardInfo> gift01Awards = FirstGiftPanel.GetInstance ().GetGift01Award ();
				NoticeRewardPanel.GetInstance ().refresh (gift01Awards, "每日礼包");
				foreach (rewardInfo item in gift01Awards) {
					DataManager.GetInstance ().GetReward (item.type, item.targetid, item.count);
				}
				FirstGiftPanel.GetInstance ().Refresh ();
			}
			break;
		// 016 grants its rewards through GetRewardGift, while the other gifts use GetReward.
		case "016":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (14);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
				DataManager.GetInstance ().SetGift02 (true);
				List<rewardInfo> gift02Awards = FirstGiftPanel.GetInstance ().GetGift02Award ();
				NoticeRewardPanel.GetInstance ().refresh (gift02Awards, "豪华猫咪礼包");
				foreach (rewardInfo item in gift02Awards) {
					DataManager.GetInstance ().GetRewardGift (item.type, item.targetid, item.count);
				}
				FirstGiftPanel.GetInstance ().Refresh ();
			}
			break;
		// 017 and 023 both use the internal gift list and set the same flag as 015.
		case "017":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (15);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
				DataManager.GetInstance ().SetGift01 (true);
				List<rewardInfo> gift01Awards = FirstGiftPanel.GetInstance ().GetGift01AwardForInternal ();
				NoticeRewardPanel.GetInstance ().refresh (gift01Awards, "每日礼包");
				foreach (rewardInfo item in gift01Awards) {
					DataManager.GetInstance ().GetReward (item.type, item.targetid, item.count);
				}
				FirstGiftPanel.GetInstance ().Refresh ();
			}
			break;
		case "018":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (16);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;
		case "019":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().SetWeekCardEndTime ();
				PayPanel.GetInstance ().RefWeekCardTime ();
				AccountPanel.GetInstance ().RefYueKa ();
			}
			break;
		case "020":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().SetSuperWeekCardEndTime ();
				PayPanel.GetInstance ().RefSuperWeekCard ();
				AccountPanel.GetInstance ().RefYueKa ();
			}
			break;	
		case "021":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (19);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;	
		case "022":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (20);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
			}
			break;	
		case "023":
			{
				DataManager.GetInstance ().AddGoldFish (goldfishs + addGoldfishs);
				DataManager.GetInstance ().BuyCanTakeSingleGoldFish (21);
				ActivityPanel.GetInstance ().RefOnceRewardFromData ();
				DataManager.GetInstance ().SetGift01 (true);
				List<rewardInfo> gift01Awards = FirstGiftPanel.GetInstance ().GetGift01AwardForInternal ();
				NoticeRewardPanel.GetInstance ().refresh (gift01Awards, "每日礼包");
				foreach (rewardInfo item in gift01Awards) {
					DataManager.GetInstance ().GetReward (item.type, item.targetid, item.count);
				}
				FirstGiftPanel.GetInstance ().Refresh ();
			}
			break;	
		}
		JiangliPanel.GetInstance ().RefRedInfo ();

		PayPanel.GetInstance ().RefreshGoldFishLabel ();
		PayPanel.GetInstance ().RefreshVipInfo ();
		// Full item refresh happens only while the pay panel is active.
		if (PayPanel.GetInstance ().transform.gameObject.activeSelf) {
			PayPanel.GetInstance ().RefreshAllItem ();
		}

		NoticePanel.GetInstance ().Notice02 ("购买成功");
		// Rank saving is skipped on the internal network platform.
		if (!GameManager.IsInternalNetworkPlatform) {
			requestFunction.GetInstance ().saveSelfRank ();
		}
	}
}
