/*
 * Handles a launched ball's collisions by tag. Hitting a box or the racket spawns a hit effect at
 * the first contact point, turned to face along the contact normal, and the first box hit adds a
 * combo. Hitting an apple hands the apple to physics, adds 200 bonus and 2 experience on the game
 * manager, and shows a bonus label over the apple for one second.
 */
using UnityEngine;

public class GBall : MonoBehaviour {
	public Transform hitEffect;
	public Transform hitEffect2;
	public GGameManager gMng;
	public GameObject label_Bonus;
	private bool isTouch;
	
	void Start () {

		if(gMng == null) {
			gMng = GameObject.Find("GameManager").GetComponent<GGameManager>();
		}

		if(label_Bonus == null) {
			label_Bonus = Resources.Load("Label_Bonus") as GameObject;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Box")
		{
			ContactPoint contact = collision.contacts[0];
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			Instantiate(hitEffect, pos, rot);

			// isTouch is never cleared, so each ball adds at most one combo.
			if(!isTouch) {
				gMng.AddCombo();
				isTouch = true;
			}
		}

		if(collision.gameObject.tag == "Racket")
		{
			ContactPoint contact = collision.contacts[0];
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			Instantiate(hitEffect2, pos, rot);
		}

		if(collision.gameObject.tag == "Apple")
		{
			collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gMng.bonus += 200;
			gMng.AddExp(2);

			GameObject text = Instantiate(label_Bonus) as GameObject;
			text.GetComponent<GHudText>().target = collision.gameObject;

			Destroy(text, 1.0f);
		}
	}
}
