/*
 * Only holds a ParticleSystem reference in _test; Start and Update are empty.
 */
using UnityEngine;
public class MyParticleSystem : MonoBehaviour {
    public ParticleSystem _test;
    void Start () {
		
	}
	
	
	void Update () {
		
	}
}
