/*
 * Shows the daily reward for membership cards and pays it out when the OK button is clicked.
 * Show(true) calls Init once to cache the four card groups, hide them and hook up the button.
 * Refresh then picks the month or week layout from the first code in GSDKpay's shop list, writes
 * each card's remaining time and sets normalcard and supercard. OnClick reads those two flags, so
 * it depends on Refresh having run: it sums the goldfish, lowers the stored counts, grants the
 * reward, opens the notice panel and closes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// VIP界面
/// </summary>
public class VIPRewardPanel : PanelBase {
	/// <summary>
	/// Set by the first Init. Refresh does nothing until it is true, and Show uses it to run Init
	/// only once.
	/// </summary>
	public bool hasInit = false;
	
	/// <summary>
	/// Set by Refresh when the lower card of the current layout is active; OnClick pays that card's
	/// share only when this is true.
	/// </summary>
	bool normalcard = false;
	/// <summary>
	/// Set by Refresh for the higher card in the same way.
	/// </summary>
	bool supercard = false;
	
	/// <summary>
	/// Card groups cached by Init: the month pair is shown for code "001", the week pair for "019".
	/// </summary>
	GameObject normalObject;
	GameObject superObject;

	GameObject weeknormalObject;
	GameObject weeksuperObject;
	
	public VIPRewardPanel () { 
		 
	}  
	/// <summary>
	/// This instance is created with new rather than added to a GameObject; the game's start gives it
	/// the transform of its view.
	/// </summary>
	static VIPRewardPanel _instance = new VIPRewardPanel ();
	public static VIPRewardPanel GetInstance ()
	{	
		return _instance;
	}
	/// <summary>
	/// Runs once, and later calls return at once. It finds children by name, so transform must
	/// already be set.
	/// </summary>
	public void Init(){
		if (hasInit == false) {
			hasInit=true;
		} else {
			return;
		}
		normalObject=transform.FindChild("normal").gameObject;
		superObject=transform.FindChild("super").gameObject;
		
		weeknormalObject=transform.FindChild("weeknormal").gameObject;
		weeksuperObject=transform.FindChild("weeksuper").gameObject;

		// All four groups start hidden, and Refresh turns on only the pair that matches the shop
		// code.
		normalObject.SetActive(false);
		superObject.SetActive(false);
		weeknormalObject.SetActive(false);
		weeksuperObject.SetActive(false);

		// Hooks OnClick to the OK button's listener. The hasInit guard keeps the handler from
		// being added twice.
		transform.FindChild("OkBtn").GetComponent<UIButton>().GetComponent<UIEventListener> ().onClick += OnClick;
	}
	/// <summary>
	/// Rebuilds the card labels from the stored expiry times and the server time.
	/// </summary>
	public void Refresh(){
		if (hasInit == false) {
			return;
		}
		Transform item1 = transform.FindChild ("normal");
		Transform item2 = transform.FindChild ("super");


		// For any code other than "001" or "019", neither branch runs, so the cards stay hidden
		// and the flags keep their old values.
		if (GSDKpay.GetInstance().myShopList[0][0] == "001") {
			transform.FindChild("Label_des").GetComponent<UILabel> ().text = "月卡会员每天登录可以领取金鱼干哦！";
			transform.FindChild("Background/Sprite (1)/Label (17)").GetComponent<UILabel> ().text = "月卡特权";
			
			normalObject.SetActive(true);
			superObject.SetActive(true);
			// A card counts as active only if its expiry is not before the server time and its
			// remaining count is above zero.
			if (DataManager.GetInstance ().GetMouthCardTime () >= GetSeverTime.GetInstance ().GetTime () && DataManager.GetInstance ().catsavedata.account.monthcount > 0)
			{
				normalcard = true;
				item1.FindChild ("lock").gameObject.SetActive (false);
				TimeSpan time = DataManager.GetInstance ().GetMouthCardTime () - GetSeverTime.GetInstance ().GetTime ();
				// Example: 2 days 5 hours left shows 2 days; 0 days 7.9 hours shows 7 hours,
				// because the cast drops the fraction of TotalHours.
				if (time.Days > 0) {
					item1.FindChild("lasttime").GetComponent<UILabel>().text = "剩余"+time.Days+"天";
				}else{
					item1.FindChild("lasttime").GetComponent<UILabel>().text ="剩余" + (int)(time.TotalHours)+"小时";
				}
				// Green marks an active card. The locked branch leaves the colour as it was.
				item1.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40/255f, 167/255f, 37/255f);
			} else {
				normalcard = false;
				item1.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
				item1.FindChild ("lock").gameObject.SetActive (true);
			}
			if (DataManager.GetInstance ().GetSuperMonthCatdTime () >= GetSeverTime.GetInstance ().GetTime () && DataManager.GetInstance ().catsavedata.account.supermonthcount > 0)
			{
				supercard = true;
				item2.FindChild ("lock").gameObject.SetActive (false);
				TimeSpan time = DataManager.GetInstance ().GetSuperMonthCatdTime () - GetSeverTime.GetInstance ().GetTime ();
				if (time.Days > 0) {
					item2.FindChild("lasttime").GetComponent<UILabel>().text = "剩余"+time.Days+"天";
				}else{
					item2.FindChild("lasttime").GetComponent<UILabel>().text ="剩余" + (int)(time.TotalHours)+"小时";
				}
				item2.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40/255f, 167/255f, 37/255f);
			}else{
				supercard = false;
				item2.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
				item2.FindChild ("lock").gameObject.SetActive (true);
			}
		} else if (GSDKpay.GetInstance().myShopList[0][0] == "019") {
			transform.FindChild("Label_des").GetComponent<UILabel> ().text = "周卡会员每天登录可以领取金鱼干哦！";
			transform.FindChild("Background/Sprite (1)/Label (17)").GetComponent<UILabel> ().text = "周卡特权";
			
			weeknormalObject.SetActive(true);
			weeksuperObject.SetActive(true);
			
			
			
			Transform item3 = transform.FindChild ("weeknormal");
			Transform item4 = transform.FindChild ("weeksuper");
			// The week cards also use monthcount and supermonthcount, the same counters that
			// OnClick lowers.
			if (DataManager.GetInstance ().GetWeekCardTime () >= GetSeverTime.GetInstance ().GetTime () && DataManager.GetInstance ().catsavedata.account.monthcount > 0)
			{
				normalcard = true;
				item3.FindChild ("lock").gameObject.SetActive (false);
				TimeSpan time = DataManager.GetInstance ().GetWeekCardTime () - GetSeverTime.GetInstance ().GetTime ();
				if (time.Days > 0) {
					item3.FindChild("lasttime").GetComponent<UILabel>().text = "剩余"+time.Days+"天";
				}else{
					item3.FindChild("lasttime").GetComponent<UILabel>().text ="剩余" + (int)(time.TotalHours)+"小时";
				}
				item3.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40/255f, 167/255f, 37/255f);
			} else {
				normalcard = false;
				item3.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
				item3.FindChild ("lock").gameObject.SetActive (true);
			}
			if (DataManager.GetInstance ().GetSuperWeekCardTime () >= GetSeverTime.GetInstance ().GetTime () && DataManager.GetInstance ().catsavedata.account.supermonthcount > 0)
			{
				supercard = true;
				item4.FindChild ("lock").gameObject.SetActive (false);
				TimeSpan time = DataManager.GetInstance ().GetSuperWeekCardTime () - GetSeverTime.GetInstance ().GetTime ();
				if (time.Days > 0) {
					item4.FindChild("lasttime").GetComponent<UILabel>().text = "剩余"+time.Days+"天";
				}else{
					item4.FindChild("lasttime").GetComponent<UILabel>().text ="剩余" + (int)(time.TotalHours)+"小时";
				}
				item4.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40/255f, 167/255f, 37/255f);
			}else{
				supercard = false;
				item4.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
				item4.FindChild ("lock").gameObject.SetActive (true);
			}

			// With isJSDX set, these labels show 20 and 50, the same amounts OnClick pays for the
			// week layout in that case.
			if (GSDKpay.isJSDX) {
				item3.FindChild("Spritenum/Label").GetComponent<UILabel>().text = "[5F412A]X[C1133C]20";
				item4.FindChild("Spritenum/Label").GetComponent<UILabel>().text = "[5F412A]X[C1133C]50";
			}


		}
	}
	/// <summary>
	/// Init runs before base.Show so the children are cached first. Refresh runs afterwards, and
	/// only when opening.
	/// </summary>
	public override void Show(bool  b)
	{
		if( b && hasInit==false ) { 
			Init();
		}
		base.Show(b);
		if (b) {
			Refresh();
		}
	}
	void OnClick(GameObject obj){
		// Reacts only to a click on the object named OkBtn.
		if (obj.name == "OkBtn") {
			List<rewardInfo> listreward = new List<rewardInfo>();
			// Goldfish total. The month layout gives 50 + 100 = 150 with both cards; the week
			// layout gives 40 + 80, or 20 + 50 with isJSDX. With no active card the total stays 0,
			// and that reward is still granted.
			int temp = 0;
			if(normalcard)
			{
				if (GSDKpay.GetInstance().myShopList[0][0] == "001") {
					temp+=50;
				} else if (GSDKpay.GetInstance().myShopList[0][0] == "019") {
					if(GSDKpay.isJSDX)
					{
						temp+=20;
					}else{
						temp+=40;
					}
				}
				// Each claim uses up one of the card's remaining count, and the count never goes
				// below zero.
				if(DataManager.GetInstance ().catsavedata.account.monthcount>0)
				{
					DataManager.GetInstance ().SetmonthCount(DataManager.GetInstance ().catsavedata.account.monthcount-1);
				}
			}
			if(supercard)
			{
				if (GSDKpay.GetInstance().myShopList[0][0] == "001") {
					temp+=100;
				} else if (GSDKpay.GetInstance().myShopList[0][0] == "019") {
					if(GSDKpay.isJSDX)
					{
						temp+=50;
					}else{
						temp+=80;
					}
				}
				if(DataManager.GetInstance ().catsavedata.account.supermonthcount>0)
				{
					DataManager.GetInstance ().SetsupermonthCount(DataManager.GetInstance ().catsavedata.account.supermonthcount-1);
				}
			}
			rewardInfo rw = new rewardInfo ();
			rw.type = RewardType.GOLDFISH;
			rw.count = temp;
			listreward.Add (rw);

			// Grants each listed reward through DataManager; here the list holds one entry.
			foreach (rewardInfo temp2 in listreward) {
				DataManager.GetInstance ().GetReward (temp2.type, temp2.targetid, temp2.count);	
			}

			// The notice panel gets the same list, with a title for each layout.
			if (GSDKpay.GetInstance().myShopList[0][0] == "001") {
				NoticeRewardPanel.GetInstance().refresh(listreward, "月卡特权");
			} else if (GSDKpay.GetInstance().myShopList[0][0] == "019") {
				NoticeRewardPanel.GetInstance().refresh(listreward, "周卡特权");
			}

			// Hides the panel, then closes it through UIControl.
			Show(false);
			UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
		}
	}
}
