/*
 * Computes, once on Awake, the unit vector from this object toward posEnd.
 */
using UnityEngine;

public class DirectionAddForce : MonoBehaviour {

	public Transform posEnd;

	[HideInInspector]
	public Vector3 Direction;

	public Transform PosStart;

	public float power;

	void Awake () {
		Vector3 delta = posEnd.position - transform.position;
		// Normalizing keeps only the heading; a zero-length delta gives Vector3.zero.
		Direction = delta.normalized;
	
	}

}
