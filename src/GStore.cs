/*
 * Runs the shop window and sells three items for coins, with counts and coins kept in PlayerPrefs.
 * ShowWindow plays the open tweens, loads the counts into the itemNum fields and draws the labels.
 * BtnBuyClicked maps a button's name to an item and checks the price. BuyItem then enforces the
 * cap, stores the new count, takes the coins and redraws the labels. isShow stops repeated open or
 * close calls from replaying the tweens.
 */
using UnityEngine;

public class GStore : MonoBehaviour {

	private TweenAlpha			tweenAlphaComp;			// Alpha값을 정해주는 컴포넌트
	private TweenScale			tweenScaleComp;			// Scale 값을 정해주는 컴포넌트
	private bool				isShow;					// 상점 윈도우 등장 유무

	public UILabel label_Item_01;
	public UILabel label_Item_02;
	public UILabel label_Item_03;
	public UILabel label_coin;

	/// <summary>
	/// BuyItem checks the cap and writes each new count from these cached values, so SetItemNum
	/// needs to have loaded them first.
	/// </summary>
	private int	itemNum01;
	private int itemNum02;
	private int	itemNum03;

	private void Awake()
	{
		if( tweenAlphaComp == null )
		{
			tweenAlphaComp = gameObject.GetComponent<TweenAlpha>();
		}
		
		if( tweenScaleComp == null )
		{
			tweenScaleComp = gameObject.GetComponent<TweenScale>();
		}
	}

	// UI - 버튼 - 상점 - 보여주기 (윈도우 쇼)
	public void ShowWindow()
	{		
		if( isShow == true )
		{
			return;
		}

		tweenScaleComp.PlayForward();		// 열리는 애니메이션 플레이
		tweenAlphaComp.PlayForward();
		
		isShow = true;						// 열린 상황 체크를 트루로

		// 아이템 개수 불러와서 표시
		SetItemNum ();
		Display ();
	}

	// UI - 버튼 - 상점 - 닫기 (윈도우 클로즈)
	public void CloseWindow()
	{
		if( isShow == false )
		{
			return;
		}

		tweenScaleComp.PlayReverse();		// 작아지는 애니메이션 역재생
		tweenAlphaComp.PlayReverse();
		
		isShow = false;						// 열린 상황 체크를 폴스으로
	}

	public void BtnBuyClicked(GameObject item)
	{
		// The button's GameObject name picks the item; any other name falls through and nothing
		// happens.
		if (item.name == "btn_Buy_Item01") {
			// BuyItem takes off the same price, so 3500 coins buys item 1 and leaves 500.
			if(GetCoin () < 3000)
				return;

			BuyItem (1);
		}

		else if (item.name == "btn_Buy_Item02") {
			if(GetCoin () < 1500)
				return;
			
			BuyItem (2);
		}

		else if (item.name == "btn_Buy_Item03") {
			if(GetCoin () < 2000)
				return;

			BuyItem (3);
		}

		else
			return;
	}




	
	
	
	private void BuyItem(int itemIndex)
	{
		if (itemIndex == 1) {
			
			// Each item is capped at 20; at the cap the method returns before any coins are
			// charged.
			if(itemNum01>=20)
				return;
			
			PlayerPrefs.SetInt ("Item01", itemNum01 + 1);

			SetCoin(GetCoin () - 3000);

		} 

		else if (itemIndex == 2) {
			
			if(itemNum02>=20)
				return;


			PlayerPrefs.SetInt ("Item02", itemNum02 + 1);

			SetCoin(GetCoin () - 1500);

		}

		else if (itemIndex == 3) {
			
			if(itemNum03>=20)
				return;

			
			PlayerPrefs.SetInt ("Item03", itemNum03 + 1);

			SetCoin(GetCoin () - 2000);

		}

		else
			return;

		// The reload and redraw happen only after a purchase; each early return leaves the labels
		// unchanged.
		SetItemNum ();
		Display ();
	}

	private void SetItemNum()
	{
		itemNum01 = PlayerPrefs.GetInt ("Item01");
		itemNum02 = PlayerPrefs.GetInt("Item02");
		itemNum03 = PlayerPrefs.GetInt("Item03");
	}

	public int GetCoin()
	{
		return PlayerPrefs.GetInt("Coin");
	}
	
	public void SetCoin(int coin)
	{
		PlayerPrefs.SetInt ("Coin", coin);
	}

	private void Display()
	{
		label_Item_01.text = "x" + itemNum01.ToString ();
		label_Item_02.text = "x" + itemNum02.ToString ();
		label_Item_03.text = "x" + itemNum03.ToString ();
		label_coin.text = GetCoin ().ToString ();
	}
}
