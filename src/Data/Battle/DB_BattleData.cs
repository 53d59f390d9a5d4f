/*
 * Base asset type whose Add and Clear do nothing until a table subclass overrides them to load and
 * reset rows.
 */
using UnityEngine;

public class DB_BattleData : ScriptableObject {
	public DB_BattleData(){}
	
	public virtual void Add( string[] data ){}
	public virtual void Clear() {}
}
