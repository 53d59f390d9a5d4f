/*
 * Keeps the second field of each input row in a string list, read back through a 1-based indexer;
 * rows with fewer than two fields or a null second field are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class DB_B003 : DB_BattleData {
	
	public List<string> list = new List<string>();
	public DB_B003(){
		list = new List<string>();
	}
	
	public string this[int index]
	{
		get {
			return list[index - 1];
		}
	}
	
	public override void Add(string[] data)
	{
		if (data == null) {
			return;
		}

		if (data.Length < 2 || data [1] == null) {
			return;
		}

		list.Add (data [1]);
	}
	
	public override void Clear() {
		list.Clear();
	}
}
