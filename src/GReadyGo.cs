/*
 * Plays a "ready" banner and then a "go" banner, one after the other, and then starts the stage.
 * Awake caches the alpha and scale tweens of both sprites. ShowReady starts ReadShow, which plays
 * each banner forward, waits, plays it in reverse and waits again before it calls GameStart.
 */
using UnityEngine;
using System.Collections;

public class GReadyGo : MonoBehaviour {

	public GameObject gMng;
	public GameObject sp_Ready;
	public GameObject sp_Go;

	private TweenAlpha readyAlphaComp;
	private TweenAlpha goAlphaComp;
	private TweenScale readyScaleComp;
	private TweenScale goScaleComp;


	private void Awake()
	{
		if( readyAlphaComp == null )
		{
			readyAlphaComp = sp_Ready.GetComponent<TweenAlpha>();
		}

		if( goAlphaComp == null )
		{
			goAlphaComp = sp_Go.GetComponent<TweenAlpha>();
		}

		if( readyScaleComp == null )
		{
			readyScaleComp = sp_Ready.GetComponent<TweenScale>();
		}

		if( goScaleComp == null )
		{
			goScaleComp = sp_Go.GetComponent<TweenScale>();
		}
	}


	// 레디문구가 등장했다가 사라지고 0.8초가 지나면 고문구가 등장했다가 사라지고
	// 다시 0.8초가 지나면 스테이지가 시작.
	public void ShowReady()
	{
		// The coroutine is started by its string name, so StopCoroutine with the same string can
		// halt it.
		StartCoroutine( "ReadShow" );
	}


	private IEnumerator ReadShow()
	{
		readyAlphaComp.PlayForward();
		readyScaleComp.PlayForward();

		yield return new WaitForSeconds( 1f );


		readyAlphaComp.PlayReverse();
		readyScaleComp.PlayReverse();
		
		yield return new WaitForSeconds( 0.8f );


		goScaleComp.PlayForward();
		goAlphaComp.PlayForward();

		yield return new WaitForSeconds( 1f );


		goScaleComp.PlayReverse();
		goAlphaComp.PlayReverse();

		yield return new WaitForSeconds( 0.8f );


		// This runs 1 + 0.8 + 1 + 0.8 = 3.6 seconds after ShowReady.
		gMng.GetComponent<GGameManager>().GameStart();
	}

	// Update is called once per frame
	private void Update () {
	
	}
}
