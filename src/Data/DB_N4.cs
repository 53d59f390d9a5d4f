/*
 * A ScriptableObject holding a list of rows, each with three strings and three ints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_N4 : ScriptableObject {
	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param {
		public string name;
		public string kai;
		public string kai2;
		public int rank;
		public int syubetu;
		public int kouka;
	}
}
