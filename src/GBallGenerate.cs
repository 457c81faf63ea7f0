/*
 * Launches balls in a loop. The BallCreate coroutine spawns a ball at this launcher, aims the
 * launcher at random, waits one second, pushes the ball along the launcher's forward axis, then
 * waits and restarts itself while isPlaying is set. GameStart and GameStop start and stop that
 * coroutine by name. Each shot turns combo sensing on and resets the racket, and the next cycle
 * turns sensing off.
 */
using UnityEngine;
using System.Collections;

public class GBallGenerate : MonoBehaviour {

	//발사공
	public GameObject ball;
	public float power;

	private GameObject newBall;

	public GameObject racket;
	//tank 가 움직일 방향
	private int randX;
	public GGameManager gMng;
	public bool isPowerUp;
	public int ballCnt;
	private bool isPlaying;
	private int stage;

	public bool isSpeedUp;

	IEnumerator BallCreate()
	{
		RotateTank();
		yield return new WaitForSeconds(1.0f);
		Shoot();

		if(isSpeedUp) {
			yield return new WaitForSeconds(0.5f);
		}
		else yield return new WaitForSeconds(2.5f);
		
		if(isPlaying) {
			gMng.ComboSensing(false);
			StartCoroutine("BallCreate");
			ballCnt--;
		}
	}

	public void GameStart(int curStage) {

		stage = curStage;

		if(isPlaying) {
			return;
		}

		StartCoroutine("BallCreate");
		isPlaying = true;

	}

	public void GameStop() {

		StopCoroutine("BallCreate");
		isPlaying = false;
	}

	public void GameEnd() {
		
	}
	
	//공을 있는대로 만들어 주는 함수
	void RotateTank()
	{		
		newBall = Instantiate(ball) as GameObject;
		newBall.name = "ball";
		newBall.transform.position = gameObject.transform.position;

		if (isPowerUp)
		{
			newBall.transform.GetChild(0).gameObject.SetActive(true);

			float randScale = UnityEngine.Random.Range(4.0f, 6.5f);
			newBall.transform.localScale = new Vector3(randScale, randScale, randScale);
		}

		// The integer Range excludes 4, so 1 and 2 (two chances in three) aim to the negative side
		// and 3 to the positive side; stage/2 is integer division, so stage 5 widens the range to
		// -182.
		int randNumber = UnityEngine.Random.Range(1, 4);

		float randZ;
		
		if (randNumber == 1|| randNumber == 2)
		{
			randZ = UnityEngine.Random.Range(-175.0f, -180.0f - stage / 2);
			randX = UnityEngine.Random.Range(320, 330);
		}
		else
		{
			randZ = UnityEngine.Random.Range(175.0f, 180.0f + stage / 2);
			randX = UnityEngine.Random.Range(320, 330);
		}
				
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(randX,randZ,0));
		Destroy(newBall, 6.0f);
			
	}

	//공을 슛하는 함수
	void Shoot()
	{

		gMng.ComboSensing(true);

		racket.GetComponent<GReflectForce>().Reset();
		// rand runs from -20 to 49, so the upper power bound runs from 560 to 629.
		int rand = UnityEngine.Random.Range(-20, 50);
		power = UnityEngine.Random.Range(570.0f, 580.0f + rand);
		//슛!!!
		newBall.GetComponent<Rigidbody>().AddForce(gameObject.transform.forward * power);
	}
	void FixedUpdate()
	{
	}
}
