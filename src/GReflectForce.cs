using UnityEngine;

public class GReflectForce : MonoBehaviour {

	public Vector2	direction;
	public float	distance;

	public AudioSource sound;

	public GDrag gDragCmp;

	private float xPower;
	private float yPower;
	private float zPower;



	// Use this for initialization
	private void Start () {
		sound = gameObject.AddComponent<AudioSource>();
		sound.clip = (AudioClip)Resources.Load ("Sound/Snd_TennisBallHit");
	}
	
	// Update is called once per frame
	private void Update () {
	
	}


	public void Reset()
	{
		direction = Vector2.zero;
		distance = 0f;
	}
	

	// 클릭으로는 강도조절이 힘들어서 충돌하는 순간에만 드래그하면 그 정보가 넘어가서
	// 그 정보에 의해서 쏘는 형태로 바꿈, 끌어질리가 없도록 강력한 부력을 표시.
	// 벽 안에 공이 갖히지 않게.
	private void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.name == "ball") {
			if (direction.y <= 0.3f) {
				direction.y = 0.3f;
			}

			// A drag under 0.1 on both axes counts as a tap and gets the fixed force (0, 300,
			// 1000).
			if(-0.1f<gDragCmp.touch_DeltaPos.x  && gDragCmp.touch_DeltaPos.x<0.1f && gDragCmp.touch_DeltaPos.y>-0.1f && gDragCmp.touch_DeltaPos.y<0.1f)
			{
				distance = 300f;
				xPower = 0f;
				yPower = 300f;
				zPower = 1000f;
			}
			else
			{
				// Drag is scaled by 100 and clamped to -800..800 for x and 100..700 for y. For
				// example, a drag of (12, 2) gives (800, 200, 1000).
				xPower = gDragCmp.touch_DeltaPos.x * 100f;

				if( xPower > 800f )
				{
					xPower = 800f;
				}

				if( xPower < -800f )
				{
					xPower = -800f;
				}

				yPower = gDragCmp.touch_DeltaPos.y * 100f;
				
				if(yPower < 100f)
				{
					yPower = 100f;
				}

				if( yPower > 700f )
				{
					yPower = 700f;
				}

				zPower = 1000f;
			}
			
			collision.gameObject.GetComponent<Rigidbody> ().AddForce(xPower, yPower, zPower);

			string soundCheck = PlayerPrefs.GetString("SoundOnOff");
			// Sound plays only when the saved setting is exactly "On".
			if(soundCheck == "On")
			sound.Play ();
		}
	}
}
