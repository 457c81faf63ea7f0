using UnityEngine;
using System.Collections;

public class Ranking : MonoBehaviour {

	public GameObject			p_Ranking;		// Prefab : Ranking
	public GameObject			scrollView;		// ScrollView
	public GameObject			rankGrid;		// 수량만큼 생성되는 Prefab

	private TweenAlpha			tweenAlphaComp;	// Ranking Alpha값을 정해주는 컴포넌트
	private TweenScale			tweenScaleComp;	// Ranking Scale 값을 정해주는 컴포넌트
	private bool				isShow;			// 랭킹 윈도우 등장 유무
	private string				strTxt;			// RText를 가져오는 문자열 변수
	public string[] 			splitTextArray;
	private string[,]			db;
	private System.Collections.SortedList 	sorter;
	private System.Collections.Hashtable	obj;
	public char[] 				sp = new char[]{'\n'};	// nextLine을 구분하는 예약어
	public char[] 				sp1 = new char[]{'&'};	// 닉네임과 점수를 구분하는 예약어
		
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

			tweenScaleComp.PlayForward();		// 열리는 애니메이션 플레이
			tweenAlphaComp.PlayForward();

			isShow = true;						// 열린 상황 체크를 트루로

			// Get score하고 있단 로딩화면
			p_Ranking.transform.FindChild ("sp_loading").gameObject.SetActive(true);
			// GetScore is invoked by name 0.8 seconds later, after the opening tween, and must
			// stay public under this name.
			Invoke ("GetScore", 0.8f);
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

	// 공을 쳤다가 죽었을 때 자료 (점수값/닉네임)
	public void Send_To_DB(string id, string score)
	{
		Debug.Log (id + "/" + score);
		// Id and score are appended to the query, joined by '&'. Only the id is escaped, so the
		// score must already be URL-safe.
		WWW www = new WWW("http://game-server.example/Smashball3D/web_cb.php?" + WWW.EscapeURL(id) +"&" + score);
		StartCoroutine(WaitWWW (www));
	}
	
	// 랭킹 윈도우 클릭해서 열릴 때 자료
	public void GetScore()
	{
		StartCoroutine("Get_From_DB");
	}


	// 정보를 RText에서 끌어오고 데이터를 도출해서 UI를 생성하도록 함.
	private IEnumerator Get_From_DB()
	{
		WWW www = new WWW("http://game-server.example/Smashball3D/score_cb.txt");
		yield return www;

		if(www.isDone)
		{
			strTxt = www.text;
			splitTextArray = strTxt.Split (sp);
			SeperateWord();
			
			p_Ranking.transform.FindChild ("sp_loading").gameObject.SetActive(false);
		}
	}
	
	// 끌어온 정보를 분할하기
	private void SeperateWord()
	{
		obj = new System.Collections.Hashtable ();

		db = new string[splitTextArray.Length, 2];
		// The last line is skipped, so the file must end with a newline. Each line is name&score,
		// and a third '&' part would overrun the second array dimension.
		for(int i=0; i<(splitTextArray.Length - 1); ++i)
		{
			string[] scoreAndName = splitTextArray[i].Split (sp1);
			
			for(int j=0;j<scoreAndName.Length;++j)
			{
				db[i,j] = scoreAndName[j].ToString();
			}
		}
		
		for (int i = 0; i < splitTextArray.Length-1; ++i) {
			// Names are Hashtable keys, so a repeated name makes Add throw. A non-numeric score
			// makes float.Parse throw.
			obj.Add (db [i, 0], float.Parse(db [i, 1]));
		}

		Sort (obj);
	}
	
	// Hashtable value 정렬해서 List에 담고 정렬해서 다시 Hashtable에 담기
	private void Sort(System.Collections.Hashtable obj)
	{
		// SortedList orders the entries by name. The scores are sorted separately into descending
		// order, so 40, 75, 12 becomes 75, 40, 12, and both go to CreateRankingItem.
		sorter = new System.Collections.SortedList(obj);
		
		System.Collections.ArrayList arrVal = new System.Collections.ArrayList(obj.Values);
		arrVal.Sort();
		arrVal.Reverse ();
		
		Display (arrVal, sorter);
	}
	
	// 정렬한 순서대로 UI를 생성하기위해 GameObject[] RankGrid를 상속받은
	// GameObject를 생성하고 GRank에 있는 Q(순위값)에 val(점수값)과
	// 거꾸로 참조해 key(닉네임)를 찾아내 display값에 들어가도록 함.
	private void Display(System.Collections.ArrayList sort, System.Collections.SortedList sorter)
	{
		rankGrid.GetComponent<AddRankingItem>().CreateRankingItem(sort, sorter);
	}

	private IEnumerator WaitWWW(WWW www)
	{
		yield return www;
	}

}
