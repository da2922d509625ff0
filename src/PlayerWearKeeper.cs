/*
 * Splits three flat sprite lists into fixed-size sets and stores each under a string key for
 * PlayerWear to fetch by index. Awake cuts the shirt list into runs of 10, the head list into runs
 * of 16 and the shorts list into runs of 9, numbering the sets from 1. The getters add one to the
 * index and rebuild the same key, returning null when no set has it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerWearKeeper : MonoBehaviourSingleton<PlayerWearKeeper>
{
	public List<Sprite> List_AllTShirt = new List<Sprite>();
	public List<Sprite> List_AllHead = new List<Sprite>();
	public List<Sprite> List_AllShorts = new List<Sprite>();

	public Hashtable Hash_TShirt = new Hashtable();
	public Hashtable Hash_Head = new Hashtable();
	public Hashtable Hash_Shorts = new Hashtable();

	void Awake(){

		//*****************************************
		//******            T-SHIRT 	      *****
		//*****************************************
		int i = 1;
		// The list length must be a multiple of the run size; a partial final run reads past the
		// end, and the list indexer throws and stops Awake.
		for(int k=0;k<List_AllTShirt.Count;k+=10){

			Sprite[] sprs = new Sprite[10];

			int n = 0;
			for(int j=k;j<k+10;j++){
				sprs [n] = List_AllTShirt [j];
				n++;
			}

			string id = string.Empty;

			// Sets 1 to 7 are keyed "1" to "7" and later sets get an A prefix, so the eighth run
			// of shirts, entries 70 to 79, is keyed "A8".
			if (i <= 7) {
				id = i.ToString ();
			} else {
				id = "A"+i.ToString ();
			}

			Hash_TShirt.Add (id, sprs);

			i++;
		}

		//*****************************************
		//******            SKIN	              *****
		//*****************************************

		i = 1;
		for(int k=0;k<List_AllHead.Count;k+=16){

			Sprite[] sprs = new Sprite[16];

			int n = 0;
			for(int j=k;j<k+16;j++){
				sprs [n] = List_AllHead [j];
				n++;
			}

			string id = string.Empty;

			if (i <= 7) {
				id = i.ToString ();
			} else {
				id = "A"+i.ToString ();
			}

			Hash_Head.Add (id, sprs);

			i++;
		}

		//*****************************************
		//******            SHORTS	          *****
		//*****************************************

		i = 1;
		for(int k=0;k<List_AllShorts.Count;k+=9){

			Sprite[] sprs = new Sprite[9];

			int n = 0;
			for(int j=k;j<k+9;j++){
				sprs [n] = List_AllShorts [j];
				n++;
			}

			string id = string.Empty;

			if (i <= 7) {
				id = i.ToString ();
			} else {
				id = "A"+i.ToString ();
			}

			Hash_Shorts.Add (id, sprs);

			i++;
		}
	}

	public Sprite[] GetTShirt(int index){
		// Shifts the zero-based index to the one-based set number: index 0 reads "1" and index 8
		// reads "A9".
		index++;
		string id = string.Empty;
		if (index <= 7) {
			id = index.ToString ();
		} else {
			id = "A"+index.ToString ();
		}
		return (Sprite[])Hash_TShirt [id];
	}

	public Sprite[] GetSkin(int index){
		index++;
		string id = string.Empty;
		if (index <= 7) {
			id = index.ToString ();
		} else {
			id = "A"+index.ToString ();
		}
		return (Sprite[])Hash_Head [id];
	}

	public Sprite[] GetShorts(int index){
		index++;
		string id = string.Empty;
		if (index <= 7) {
			id = index.ToString ();
		} else {
			id = "A"+index.ToString ();
		}
		return (Sprite[])Hash_Shorts [id];
	}
}
