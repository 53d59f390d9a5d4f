/*
 * A ScriptableObject holding a list of rows, each with three string fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_N3 : ScriptableObject {
	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param {
		public string name;
		public string kai;
		public string ko;
	}
}
