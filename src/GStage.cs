using UnityEngine;

public class GStage : MonoBehaviour {

	/// <summary>
	/// Set per stage in the inspector; no code here reads it.
	/// </summary>
	public int boxTotalCnt; // 각 스테이지별로 필요한 박스 개수가 정해짐.

}
