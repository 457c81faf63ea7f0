/*
 * Builds ranking rows for an NGUI grid by cloning the Item prefab, either one at a time with
 * AddItem or all at once from sorted scores with CreateRankingItem, and then asks UIGrid to lay
 * them out. Each row is parented here and tracked in the objects list. DeleteItem destroys the
 * rows and empties that list; the fill methods index the list from the start, so it should be
 * empty before a full rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddRankingItem : MonoBehaviour {

	public GameObject Item;

	private List<GameObject> objects = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The new row is read back at index rank, so rank must equal the number of rows already held;
	/// the label shows rank+1.
	/// </summary>
	public void AddItem(int rank, string id, int score) {

		objects.Add(Instantiate(Item, Vector3.zero, Quaternion.identity) as GameObject);
		objects[rank].transform.parent = this.transform;
		objects[rank].transform.localScale = Vector3.one;
		objects[rank].transform.GetChild(1).GetComponent<UILabel>().text = id;
		objects[rank].transform.GetChild(2).GetComponent<UILabel>().text = (rank+1).ToString();
		objects[rank].transform.GetChild(0).GetComponent<UILabel>().text = score.ToString();

		this.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Scores in sort are taken in display order, and each one must be a value in sorter, or GetKey
	/// throws.
	/// </summary>
	public void CreateRankingItem(ArrayList sort, SortedList sorter){
	
		int rank = 1;
		int count = 0;
		SortedList left = new SortedList(sorter);

		foreach(float i in sort){
			
			objects.Add(Instantiate(Item, Vector3.zero, Quaternion.identity) as GameObject);
			objects[count].transform.parent = this.transform;
			objects[count].transform.localScale = Vector3.one;
			
			// Finds the key by value and takes it out of the copy, so equal scores each show their
			// own key.
			int index = left.IndexOfValue(i);
			string s = left.GetKey(index).ToString();
			left.RemoveAt(index);
			
		
			// Drops the key's last five characters, so a key shorter than five characters throws.
			s = s.Remove(s.Length - 5);
			
			objects[count].transform.GetChild(1).GetComponent<UILabel>().text = s;
			objects[count].transform.GetChild(2).GetComponent<UILabel>().text = rank.ToString();
			// Child 0 holds the score, child 1 the name and child 2 the rank; a score of 12.34
			// shows as "12.3".
			objects[count].transform.GetChild(0).GetComponent<UILabel>().text = i.ToString("0.0");
			
			rank ++;
			count ++;
		}
		
		this.GetComponent<UIGrid>().Reposition();
	}

	public void DeleteItem() {

		foreach(GameObject i in objects) {
			Destroy(i);
		}
		objects.Clear();
	}
}
