/*
 * Spawns one prefab from Packs at this position on start, picked by the saved BackNumber and
 * clamped to the array's last entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackSpawner : MonoBehaviour
{
	public GameObject[] Packs;
	
	public int BackNumber;

	private void Start()
	{
		BackNumber = PlayerPrefs.GetInt("BackNumber");
		
		Instantiate(Packs[System.Math.Min(BackNumber, Packs.Length - 1)], transform.position, Quaternion.identity);
	}
}
