/*
 * Drives the daily login reward UI through DailyLoginPlugin. Start begins a check that repeats
 * every two seconds until internet time is available and InitPanel is showing. It then hands the
 * plugin the item keys, the layout positions and the PlayerPrefs key names. The other public
 * Invoke_ methods read reward strings, one character per item id, where '-' joins the next digit
 * into a negative id. Ids 1–7 map to gold amounts, items or pictures.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public int m_temp;
	public int	m_randomId;

	// daily login 
	Vector3[]	dailyPicFirstPosition;		
	public Vector3  m_checkItemFirstPosition;
	public Vector3	m_checkItemNumberFirstPosition;
	public float	m_checkItemOffsetY ;
	public float	m_dailyItemOffset ;
	public float 	m_checkItemOffset ;

	void	Start () {
        CheckDailySystem();
	}
    

    public void CheckDailySystem()
    {
        // Invoke finds the method by its name as a string, so renaming
        // Invoke_CheckCanShowDailyReward stops the check without any error.
        Invoke("Invoke_CheckCanShowDailyReward", 2);
    }


	public void Invoke_CheckCanShowDailyReward ()
	{
		// If either condition fails, the else branch schedules this method again, so polling
		// continues every 2 s with no limit.
		if (DailyTime.m_pIns.m_getInternetTimeResult == 1 && GameUIController.m_pIns.m_PanelManager.CurrentPanel.name == "InitPanel") {
			m_temp = 0 ;

			string[] dailyItemKey = new string[5];
			
			for (int i = 0; i < dailyItemKey.Length; i++)
            {
				// Gives the keys DailyItem1 to DailyItem5, the same keys that debug removes from
				// PlayerPrefs.
				dailyItemKey[i] = "DailyItem" + (i + 1);
			}
			m_dailyItemOffset = 59.5f ;
			// daily login
			dailyPicFirstPosition = new Vector3[dailyItemKey.Length];
			// There is one start position per day, so this array has to stay the same length as
			// dailyItemKey.
			dailyPicFirstPosition [0] = new Vector3 (28.8f, 1128.62f, -30);
			dailyPicFirstPosition [1] = new Vector3 (-38, 1066.3f, -30);
			dailyPicFirstPosition [2] = new Vector3 (-18, 1004.8f, -30);
			dailyPicFirstPosition [3] = new Vector3 (-56.6f, 934.8f, -30);
			dailyPicFirstPosition [4] = new Vector3 (-34.6f, 865, -30);


			//checkmark
			m_checkItemFirstPosition = new Vector3 (-71,  1093, -10);
			m_checkItemNumberFirstPosition = new Vector3 (67, 1088, -30);
			m_checkItemOffsetY = 104;

		
			// The three strings are PlayerPrefs key names; debug deletes the same keys to reset
			// the saved login state.
			DailyLoginPlugin.m_pIns.InitInUIController (this.gameObject,
			                                                                             "LastLoginDateTime",
			                                                                             "bExchange",
			                                                                             "ContinueLoginNumber",
			                                                                              true,
			                                                                              dailyItemKey,
			                                                                              dailyPicFirstPosition,
			                                                                              true,
			                                                                              m_dailyItemOffset, 
			                                                                              m_checkItemFirstPosition ,
			                                                                              m_checkItemOffsetY,
			                                                                              m_checkItemNumberFirstPosition
			                                                                              );
		} else {
			Invoke("Invoke_CheckCanShowDailyReward",2);
		}
	}



	public void Invoke_DailyExchange ()
	{
		Debug.Log ("Invoke_DailyExchange Function");
		// m_continueLoginNumber is 1-based here: day 1 reads m_dailyItem[0], and a value of 0
		// would index -1 and throw.
		string items = DailyLoginPlugin.m_pIns.m_dailyItem [DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1];


		for (int i = 0; i < items.Length; i++)
        {
			// Each character is one id. For example, "15" grants 300 gold and then one
			// DoubleCoins, and "-13" gives ids -1 and 3; a '-' must be followed by a digit.
			string idString = char.ToString (items [i]);
			if(idString == "-"){
				idString = "-" + items [i+1];
				i++;
			}

			// int.Parse throws on any character that is not a digit.
			int	id = int.Parse(idString) ;
			// Ids 0, negative ids and ids above 7 fall through GetItemEffect with no effect.
			GetItemEffect(id);
        }	
	}



	/// <summary>
	/// Deletes every PlayerPrefs key the daily login flow uses, so the next check starts from no
	/// saved state.
	/// </summary>
	private void debug (){
		PlayerPrefs.DeleteKey ("DailyItem1");
		PlayerPrefs.DeleteKey ("DailyItem2");
		PlayerPrefs.DeleteKey ("DailyItem3");
		PlayerPrefs.DeleteKey ("DailyItem4");
		PlayerPrefs.DeleteKey ("DailyItem5");
		PlayerPrefs.DeleteKey ("LastLoginDateTime");
		PlayerPrefs.DeleteKey ("bExchange");
		PlayerPrefs.DeleteKey ("ContinueLoginNumber");
	}



	public void Invoke_RandomDailyItem ()
	{
		// day one

		m_randomId = Random.Range(0,1);
		// Random.Range with ints excludes the upper bound, so Range(0,1) always returns 0 and this
		// branch always runs.
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(0 , "Pic_Gold_01");
		}

		// day two

		m_randomId = Random.Range(0,1);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(1 , "Pic_Gold_02");
		}

		// day three

		m_randomId = Random.Range(0,1);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(2 , "Pic_Gold_01");
		}
		
		//------------
		m_randomId = Random.Range(0,3);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(2 , "Pic_Item_03_Dash");
		}else if(m_randomId == 1){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(2 , "Pic_Item_01_DoubleCoins");
		}else if(m_randomId == 2){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(2 , "Pic_Item_02_DoubleSoul");
		}


		// day four

		m_randomId = Random.Range(0,2);
		// Range(0,2) yields 0 or 1, so Gold_02 and Gold_03 are equally likely.
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(3 , "Pic_Gold_02");
		}else{
			DailyLoginPlugin.m_pIns.GetDailyItemPic(3 , "Pic_Gold_03");
		}


		//------------
		m_randomId = Random.Range(0,3);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(3 , "Pic_Item_03_Dash");
		}else if(m_randomId == 1){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(3 , "Pic_Item_01_DoubleCoins");
		}else if(m_randomId == 2){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(3 , "Pic_Item_02_DoubleSoul");
		}

		// day five

		m_randomId = Random.Range(0,1);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Gold_01");
		}

		//------------
		m_randomId = Random.Range(0,3);

		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Gold_02");
		}else if(m_randomId ==1){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Gold_03");
		}else if(m_randomId ==2){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Gold_04");
		}

		//------------
		m_randomId = Random.Range(0,3);
		if(m_randomId == 0 ){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Item_01_DoubleCoins");
		}else if(m_randomId == 1){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Item_02_DoubleSoul");
		}else if(m_randomId == 2){
			DailyLoginPlugin.m_pIns.GetDailyItemPic(4 , "Pic_Item_03_Dash");
		}
	}



    private void GetItemEffect(int id)
    {
		// Ids 1 to 4 add 300, 500, 800 or 1000 money and refresh the display. Ids 5 to 7 add
		// DoubleCoins ×1, DoubleSoul ×2 or BoostAhead ×3. Any other id does nothing.
		if(id == 1){
			GameUIController.m_pIns.TotalMoney += 300;
			GameUIController.m_pIns.UpdateMoneyDisplay();
		}else if(id == 2){
			GameUIController.m_pIns.TotalMoney += 500;
			GameUIController.m_pIns.UpdateMoneyDisplay();
		}else if(id == 3){
			GameUIController.m_pIns.TotalMoney += 800;
			GameUIController.m_pIns.UpdateMoneyDisplay();
		}else if(id == 4){
			GameUIController.m_pIns.TotalMoney += 1000;
			GameUIController.m_pIns.UpdateMoneyDisplay();
		}else if(id == 5){
			GameUIController.m_pIns.AddItem(Item_Type.Item_DoubleCoins,1);
		}else if(id == 6){
			GameUIController.m_pIns.AddItem(Item_Type.Item_DoubleSoul,2);
		}else if(id == 7){
			GameUIController.m_pIns.AddItem(Item_Type.Item_BoostAhead,3);
		}
    }



    public void Invoke_GetItemPic(string dayAndId)
    {
		// The first character is the day and the rest are ids. For example, "215" becomes day 2
		// with Gold_01 and then DoubleCoins, so the day can only be one digit.
		int	   day = int.Parse(dayAndId.Substring (0 , 1));
		string ids =  dayAndId.Substring (1 , dayAndId.Length -1) ;
		
		for(int i = 0; i < ids.Length; i ++){
			string idString = ids.Substring(i , 1);
			
			if(idString == "-"){
				idString = "-" + ids.Substring (i + 1 , 1);
				i ++;
			}
			
			int	id = int.Parse(idString);

			Debug.Log ("IdString:  "+ idString + " Int:  " + id);
			
			// Id 0 only logs an error; negative ids and ids above 7 are skipped without a message.
			if( id == 0){
				Debug.Log ("Get Item Pic Error , pic Id == 0");
			}else if( id == 1){
				DailyLoginPlugin.m_pIns.GetDailyItemPic(day , "Pic_Gold_01");
			}else if( id == 2){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_02");
			}else if( id == 3){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_03");
			}else if( id == 4){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_04");
			}else if( id == 5){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Item_01_DoubleCoins");
			}else if( id == 6){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Item_02_DoubleSoul");
			}else if( id == 7){
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Item_03_Dash");
			}
		}
	}





	/// <summary>
	/// The names carry the "Exchange" suffix. Each gold picture sets its amount, and every other
	/// name sets 1.
	/// </summary>
	private void GetExchangeItemNumber (string itemName)
	{
		string suffix =  "Exchange";

		if(itemName == "Pic_Gold_01"+ suffix){
			DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 300 ;
		}else if(itemName == "Pic_Gold_02"+ suffix){
			DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 500 ;
		}else if(itemName == "Pic_Gold_03"+ suffix){
			DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 800 ;
		}else if(itemName == "Pic_Gold_04"+ suffix){
			DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 1000 ;
		}else {
			DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 1 ;
        }
	}

    


    /// <summary>
    /// Maps a picture name to its item type; any name not listed returns Daily_Login_Item_None.
    /// </summary>
    private DAILY_LOGIN_ITEM_TYPE StringToType(string itemName)
    {
		if(itemName == "Pic_Gold_01"){
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_01;
		}else if(itemName == "Pic_Gold_02"){
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_02;
        }else if(itemName == "Pic_Gold_03")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_03;
        }else if(itemName == "Pic_Gold_04")
        {
            return  DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_04;
        }else if(itemName == "Pic_Item_01_DoubleCoins")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_01_DoubleCoins;
        }else if(itemName == "Pic_Item_02_DoubleSoul")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_02_DoubleSoul;
        }else if (itemName == "Pic_Item_03_Dash")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_03_Dash;
		}else {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_None ;
        }
    }

    public void Invoke_DailyItemStringToInt(string itemName)
    {
        // Appends the type's integer value as text to the reward string for m_tempDay.
        // Invoke_DailyExchange and Invoke_GetItemPic read one character per id, so they only read
        // the value back correctly when it is a single digit, or '-' and one digit.
        DailyLoginPlugin.m_pIns.m_dailyItem[DailyLoginPlugin.m_pIns.m_tempDay] += ((int)StringToType(itemName)).ToString();
    }
}
