using UnityEngine;

public class GGame : MonoBehaviour {
	//플레이어의 게임난이도 (1~5)
	public int level;

	//한번에 성공할 수 있는 퍼센트 확률. 예를 들어 40이라면 5번에 2번이상
	//60이라면 5번에 3번이상 해야 한다는 것이다.
	public int sucessRate;

	//게임명
	public string gameName;

	//게임을 진행하는 준반사 이름
	public string therapistName;
}
