/*
 * Holds the coin count loaded from PlayerPrefs, showing it and saving it back every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{	
	public Text coinsText;

	public int coins;
    private void Start()
    {
		coins = PlayerPrefs.GetInt("coins");
    }

    private void Update()
    {
		coinsText.text = " " + coins;
		PlayerPrefs.SetInt("coins", coins);
     }
}
