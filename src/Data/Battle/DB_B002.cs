/*
 * Holds a table of integer rows, one per input line. Each Add call parses the numeric fields after
 * the first into an array and appends it, and the 1-based indexer reads rows back in insertion
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DB_B002 : DB_BattleData {
	[Serializable]
	public struct Xlsdata {
		public int[] enemies;

		public Xlsdata(int[] enemies) {
            // Cloning means later changes to the caller's array do not reach the stored row.
            this.enemies = (int[])enemies.Clone();
        }

		public int this[int index] {
			get {
				return enemies[index];
			}
		}

		public int GetCount() {
			return enemies.Length;
		}
	}
	
	public List<Xlsdata> list = new List<Xlsdata>();
	public DB_B002(){
		list = new List<Xlsdata>();
	}

	/// <summary>
	/// Index 1 returns the first row added, so an index of 0 is out of range.
	/// </summary>
	public Xlsdata this[int index] {
		get {
			return list[index - 1];
		}
	}

	public override void Add(string[] data) {
		if (data == null) {
			return;
		}

		try {
            List<int> tmpList = new List<int>();
            // Field 0 is skipped and parsing stops at the first field that is not an integer, so
            // ["x","3","7","","9"] stores the row [3, 7].
            for( int i = 1; i < data.Length; ++i ) {
                int value;
                if( int.TryParse( data[i], out value ) == false ) {
                    break;
                }
                tmpList.Add( value );
            }

            // A line with no leading integer adds no row, so indexer numbers count only the
            // accepted lines.
            if( tmpList.Count == 0 ) {
                return;
            }

            Xlsdata d = new Xlsdata( tmpList.ToArray() );

            list.Add( d );
        }
        catch ( Exception e ) {
			Debug.Log(e.ToString());
		}
	}

	public override void Clear() {
		list.Clear();
	}
}
