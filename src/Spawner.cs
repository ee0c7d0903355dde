/*
 * Spawns obstaclePatterns[0] every StartTimeBtwSpawn seconds, plus obstaclePatterns[1] while
 * SecondSpawn is on, and drains a cooldown image between spawns. Shop buttons spend coins held by
 * the Coins object: Top raises BackNumber, Mid shortens the interval and doubles its own price,
 * and Bot turns on the second pattern for a while. BackNumber and both prices are saved every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Spawner : MonoBehaviour
{
	public GameObject[] obstaclePatterns;
	
	public float minTime = 0.65f;
	private float timeBtwSpawn;
	
	public float StartTimeBtwSpawn;
	public float decreaseTime;
	public float AdTime;
	
	
	public Button Top;
	public Button Mid;
	public Button Bot;
	
	public Button Esc;
	public Button Policy;

	public Button Shop;
	public GameObject ShopButton;

	public GameObject Spawn2;

	public int BackNumber = 1;

	public int DecreasePrice;
	public Text DecreaseText;

	public int IncreaseTier;
	public Text TierText;

	public bool SecondSpawn;

	public Image Cooldown;

    private void Tier()
    {
		// The comparison is strict, so holding exactly the price is not enough.
		if(GameObject.Find("Coins").GetComponent<Coins>().coins > IncreaseTier)
        {
			BackNumber += 1;
			GameObject.Find("Coins").GetComponent<Coins>().coins -= IncreaseTier;
		}
	}

    private void Decrease()
    {
		if(GameObject.Find("Coins").GetComponent<Coins>().coins > DecreasePrice)
        {
			// For example, an interval of 1.0 becomes 0.95, and a price of 50 becomes 100 for the
			// next purchase.
			StartTimeBtwSpawn -= 0.05f;
			GameObject.Find("Coins").GetComponent<Coins>().coins -= DecreasePrice;
			DecreasePrice *= 2;
		}
    }

	void Spawning()
    {
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo");
		}
		SecondSpawn = true;

		// The second pattern stays on for 22 spawn intervals; a 0.8 s interval gives 17.6 s.
		AdTime = StartTimeBtwSpawn * 22;
	}

	void ShopCloser()
	{
		ShopButton.SetActive(false);
	}

	void PrivacyOpener()
	{
		Application.OpenURL("https://privacy.example/policy");
	}
	void ShopOpener()
	{
		ShopButton.SetActive(true);
	}

	private void Start()
	{
		BackNumber = PlayerPrefs.GetInt("BackNumber");


		Top.onClick.AddListener(Tier);

		Mid.onClick.AddListener(Decrease);

		Bot.onClick.AddListener(Spawning);


		Esc.onClick.AddListener(ShopCloser);

		
		Policy.onClick.AddListener(PrivacyOpener);

		
		Shop.onClick.AddListener(ShopOpener);
	}

	private void Update()
	{
		if(timeBtwSpawn <= 0)
		{
			Instantiate(obstaclePatterns[0]);
			timeBtwSpawn = StartTimeBtwSpawn;

			Cooldown.fillAmount = 1;
			if (SecondSpawn)
			{
				Instantiate(obstaclePatterns[1]);
			}
		}
		else
		{
			timeBtwSpawn -= Time.deltaTime;
			// Drains fillAmount from 1 to about 0 over one interval, matching the reset to 1 on
			// each spawn.
			Cooldown.fillAmount -= (1 / StartTimeBtwSpawn) * Time.deltaTime;
		}
		if(AdTime > 0)
		{
			AdTime -= Time.deltaTime;
		}
        else
        {
			SecondSpawn = false;
        }

		PlayerPrefs.SetInt("BackNumber", BackNumber);

		PlayerPrefs.SetInt("DecreasePrice", DecreasePrice);
		PlayerPrefs.SetInt("IncreaseTier", IncreaseTier);

		DecreaseText.text = " " + DecreasePrice;
		TierText.text = " " + IncreaseTier;

		// The price is cubic: BackNumber 2 costs 800 and 3 costs 2700. It is computed after the
		// text and save above, so both lag one frame.
		IncreaseTier = 100 * BackNumber * BackNumber * BackNumber;
	}
}
