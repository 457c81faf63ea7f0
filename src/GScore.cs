using UnityEngine;
using System.Collections;

public class GScore : MonoBehaviour {
	public GGameManager	gMng;	// GGameManager
	public int			cnt;	// Nest 오브젝트 박스의 갯수의 변수랑, 갯수를 Hashtable 했던 변수 값을 참조하기.
	
	private void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Box") {
			// gMng의 score에 박스의 point를 추가.
			gMng.score += collision.gameObject.GetComponent<GBox>().point;
			gMng.AddExp (1);
			
			// boxTouchCnt 1번 증가.
			gMng.boxTouchCnt++;

			// END
			Destroy (collision.gameObject);

			// This is an equality test, so the clear fires once when the count reaches stageInfo.
			// The reset to 0 starts the next stage's count.
			if (gMng.stageInfo == gMng.boxTouchCnt)
            {
				gMng.StageClear();
                gMng.boxTouchCnt = 0;
            }
		}
	}
}
