/*
 * A ScriptableObject holding a list of rows, each an int flag and a text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_N6 : ScriptableObject {
	public List<Param> list = new List<Param>();

	[Serializable]
	public class Param {
		public int flg;
		public string text;
	}
}
