/*
 * A ScriptableObject holding a list of rows, each a name, a long, two ints and a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_N1 : ScriptableObject {
	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param {
		public string name;
		public long num;
		public int bai;
		public int kailv;
		public string kai;
	}
}
