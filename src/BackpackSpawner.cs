using UnityEngine;
using UnityEngine.UI;

public class BackpackSpawner : MonoBehaviour
{
	public GameObject[] Packs;
	
	public int BackNumber;

	private void Start()
	{
		// PlayerPrefs returns 0 when nothing is saved, so Packs[0] is the starting pack.
		BackNumber = PlayerPrefs.GetInt("BackNumber");
		
		Instantiate(Packs[BackNumber], transform.position, Quaternion.identity);
	}
}
