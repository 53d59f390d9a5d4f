/*
 * Parses rows of string cells into battle-stage records and keeps them in a list read through a
 * one-based indexer; Add drops short rows and logs, rather than throws, on bad numbers, and Clear
 * empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_B001 : DB_BattleData {
	[Serializable]
	public struct Xlsdata {
		public int storyNo;
		public int numEnemy;
		public string enemyHP;
		public int bossHPFctor;
		public float timeLimit;
		public int bgID;
		public int enemylistID;
        public int normalBattleBgmID;
		public int bossID;
        public int bossBattleBgmID;
        public bool iBossStage;

		public Xlsdata( int storyNo,int numEnemy,string enemyHP,int bossHPFactor,float timeLimit,int bgID,int enemylistID,int normalBattleBgmID,int bossID,int bossBattleBgmID, bool isBossStage ) {
			this.storyNo = storyNo;
			this.numEnemy = numEnemy;
			this.enemyHP = enemyHP;
			bossHPFctor = bossHPFactor;
			this.timeLimit = timeLimit;
			this.bgID = bgID;
			this.enemylistID = enemylistID;
			this.normalBattleBgmID = normalBattleBgmID;
			this.bossID = bossID;
			this.bossBattleBgmID = bossBattleBgmID;
            this.iBossStage = isBossStage;
        }
	}
	
	public List<Xlsdata> list = new List<Xlsdata>();
	public DB_B001(){
		list = new List<Xlsdata>();
	}
	
	public Xlsdata this[int index]
	{
		get 
		{
			// One-based: index 1 returns the first row added, so index 0 throws an out-of-range
			// exception.
			return list[index - 1];
		}
	}

	public override void Add(string[] data)
	{
		// Cell 0 is never read and cells 1 to 10 are all required, so a row with fewer than 11
		// cells is skipped silently.
		if (data == null || data.Length < 11) {
			return;
		}

		try {
			int storyNo = int.Parse (data [1]);
			int numEnemy = int.Parse (data [2]);
			// The enemy HP cell is stored as raw text, with no parsing.
			string enemyHP = data [3];
			int bossHPFactor = int.Parse (data [4]);
			float timeLimit = float.Parse (data [5]);
			int bgID = int.Parse (data [6]);
			int enemylistID = int.Parse (data [7]);
			int normalBattleBgmID = int.Parse (data [8]);
			int bossID = int.Parse (data [9]);
			int bossBattleBgmID = int.Parse (data [10]);
            // Cell 11 is optional; if it is missing, or holds anything other than exactly "1", the
            // stage is not a boss stage.
            bool isBossStage = data.Length > 11 && data[11].Equals("1");
			
			Xlsdata d = new Xlsdata(storyNo, numEnemy, enemyHP, bossHPFactor, timeLimit, bgID, enemylistID, normalBattleBgmID, bossID, bossBattleBgmID, isBossStage);

			list.Add (d);
		} catch (Exception e) {
			Debug.Log(e.ToString());
		}
	}

	public override void Clear() {
		list.Clear();
	}
}
