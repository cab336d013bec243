/*
 * On Awake, gives every listed 2D fixed joint the same break force, breakForceARM.
 */
using UnityEngine;

public class RigidbodyContact : MonoBehaviour {

	public FixedJoint2D[] fixedJoint2DARM;

	public float breakForceARM;

	void Awake () {

		foreach(FixedJoint2D fixAR in fixedJoint2DARM)
		{
			fixAR.breakForce = breakForceARM;
		}	
	}
}
