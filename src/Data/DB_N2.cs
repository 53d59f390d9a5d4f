/*
 * A ScriptableObject holding a list of rows, each a name, five strings lv1 to lv5 and one more
 * string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_N2 : ScriptableObject {
	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param {
		public string name;
		public string lv1;
		public string lv2;
		public string lv3;
		public string lv4;
		public string lv5;
		public string kai;
	}
}
