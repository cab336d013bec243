/*
 * Spawns player prefabs at spawn points and holds serializable vehicle data with sprite, name and
 * price.
 */
using UnityEngine;

public class VehiclesCreatePlayer : MonoBehaviour {

	public GameObject[] _PlayerPref;

	public Transform[] posSpawn;
	
	/// <summary>
	/// One index selects both prefab and spawn point, so it must be valid in both arrays.
	/// </summary>
	public GameObject _Player(int index)
	{
		GameObject player = Instantiate(_PlayerPref [index], posSpawn[index].position, _PlayerPref [index].transform.rotation);

		return player;
	}


}

[System.Serializable]
public class ITEM_VEHICLE
{
	public Sprite sprite;
	public string name;
	public int price;
}
