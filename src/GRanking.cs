using UnityEngine;
using System.Collections;

/// <summary>
/// Ranking window that uploads a score with a name and lists the server's scores. isShow keeps
/// repeated open or close clicks from replaying the tweens.
/// </summary>
public class GRanking : MonoBehaviour {

	public string		strTxt;
	public char[]		sp = new char[]{','};
	public char[]		sp1 = new char[]{'\n'};
	public string[]		splitTextArray;
	private string[,]	db;

	public GameObject rankGrid;			// 수량만큼 생성되는 Prefab

	public GameObject			p_Ranking;		// Prefab : Ranking
	public GameObject			scrollView;		// ScrollView

	private TweenAlpha			tweenAlphaComp;	// Ranking Alpha값을 정해주는 컴포넌트
	private TweenScale			tweenScaleComp;	// Ranking Scale 값을 정해주는 컴포넌트
	private bool				isShow;			// 랭킹 윈도우 등장 유무

	public GameObject panel_GameOver;
	
	private void Awake()
	{
		if( tweenAlphaComp == null )
		{
			tweenAlphaComp = p_Ranking.GetComponent<TweenAlpha>();
		}

		if( tweenScaleComp == null )
		{
			tweenScaleComp = p_Ranking.GetComponent<TweenScale>();
		}
	}

	// UI - 버튼 - 랭킹 - 보여주기 (윈도우 쇼)
	public void ShowWindow()
	{
		if( isShow == false )
		{
			scrollView.GetComponent<UIScrollView>().SetDragAmount (0, 0, false);
			panel_GameOver.GetComponent<GGameOver>().label_Message.text = string.Empty;
			tweenScaleComp.PlayForward();		// 열리는 애니메이션 플레이
			tweenAlphaComp.PlayForward();

			isShow = true;						// 열린 상황 체크를 트루로
			
			// Get score하고 있단 로딩화면
			p_Ranking.transform.FindChild ("sp_loading").gameObject.SetActive(true);
			// GetData is invoked by name 0.8 seconds later. This gives the opening tween time to
			// play before the request starts.
			Invoke ("GetData", 0.8f);
		}
	}

	// UI - 버튼 - 랭킹 - 닫기 (윈도우 클로즈)
	public void CloseWindow()
	{
		if( isShow == true )
		{
			tweenScaleComp.PlayReverse();		// 작아지는 애니메이션 역재생
			tweenAlphaComp.PlayReverse();
			
			isShow = false;						// 열린 상황 체크를 폴스으로
			
			// 추가했던 오브젝트들을 은퇴시키기
			rankGrid.GetComponent<AddRankingItem>().DeleteItem();
		}
	}
    // 서버에 score값과 이름 저장하기.
	public void UploadData(int data, string username)
	{
		StartCoroutine(send(data, username));
	}
    
    // 서버에서 점수 가져오기.
	public void GetData()
	{
		StartCoroutine(GetScore());
	}

	// Data 가져와서 RankingItem 생성하는 함수
	public void ReturnData()
	{
		// The last split entry is skipped, so the reply must end with a trailing comma. Each other
		// entry needs a second '/' part that parses as an integer, or the index or int.Parse
		// throws.
		for(int i=0; i<splitTextArray.Length-1; i++)
		{
			string[] scoreAndName = splitTextArray[i].Split('/');
			rankGrid.GetComponent<AddRankingItem>().AddItem(i,scoreAndName[0], int.Parse (scoreAndName[1]));
		}
	}

	private IEnumerator send(int data, string username)
	{
		WWWForm form = new WWWForm();
		form.AddField("action","send");
		form.AddField("score",data);
		form.AddField ("name", username);
		
		string url = "http://www.game-server.example/SmashBall/dbverify.php";
		WWW w = new WWW( url, form );
		
		yield return w;
		// Only these three exact replies change the message and isUploadOK. Any other reply,
		// including a failed request, leaves both unchanged.
		if(w.text ==  "CreatData")
		{
			panel_GameOver.GetComponent<GGameOver>().label_Message.text = "Success : Score Upload OK!";
			panel_GameOver.GetComponent<GGameOver>().isUploadOK = true;
		}
		else if(w.text == "UpdateData")
		{
			panel_GameOver.GetComponent<GGameOver>().label_Message.text = " Success : Score Update OK!";
			panel_GameOver.GetComponent<GGameOver>().isUploadOK = true;
		}
		else if(w.text == "NoUpdateData")
		{
			panel_GameOver.GetComponent<GGameOver>().label_Message.text = " Fail : The higher the score exists in your ID!";
			panel_GameOver.GetComponent<GGameOver>().isUploadOK = false;
		}
	}
	
	private IEnumerator GetScore()
	{
		WWWForm form = new WWWForm();
		form.AddField("action","GetScore");
		
		string url = "http://www.game-server.example/SmashBall/dbverify.php";
		WWW w = new WWW( url, form );
		
		yield return w;

		strTxt = w.text;
		// The whole reply is split on commas into entries, and ReturnData splits each entry on
		// '/'.
		splitTextArray = strTxt.Split(sp);

		// Get score했을 때 RankingItem이 생성되오니 로딩화면 올려주기
		p_Ranking.transform.FindChild ("sp_loading").gameObject.SetActive(false);
		ReturnData();// 점수 끌어온 직후에 화면 뿌려주기
	}


	// Update is called once per frame
	private void Update () {
	
	}
}
