/*
 * Holds one unit's recorded run: its moves in the order recorded, a replay cursor, its unit type
 * and a start offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovmentRecord {
	public List<Move> moves=new List<Move>();
	public int currentMove;
	public int unitType;
	public float offset;


	public MovmentRecord (int type){
		unitType = type;
	}

	public void addMove (Move mv){
		moves.Add (mv);
	}
}
