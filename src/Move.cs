using UnityEngine;

/// <summary>
/// One recorded step: type 0 is a position, any other a unitActions value, and 20 a rotation kept in position.
/// </summary>
public class Move   {

	public int type;//0-position, else unitActions
	public float time;
	public Vector3 position;
	/// <summary>
	/// Stays 0 unless the four-argument constructor is used.
	/// </summary>
	public float flt;

	public Move (int tp, float tm,Vector3 pos){
		type = tp;
		time = tm;
		position = pos;
	}
	public Move (int tp, float tm,Vector3 pos, float flot){
		type = tp;
		time = tm;
		position = pos;
		flt = flot;
	}
}
