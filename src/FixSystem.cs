/*
 * On Start, sets each listed particle renderer's sorting order to 200.
 */
using UnityEngine;

public class FixSystem : MonoBehaviour {

	public ParticleRenderer[] renderer;

	void Start () {

		foreach(ParticleRenderer particle in renderer)
		{
			particle.sortingOrder = 200;
		}
	}
}
