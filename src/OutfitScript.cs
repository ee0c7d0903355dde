/*
 * Lets the Left and Right buttons step SpriteNum through images from 0 to Count-1, showing the
 * chosen sprite every frame. Each successful step adds to SwapNumber, and at four steps an ad is
 * shown if one is ready and the count resets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class OutfitScript : MonoBehaviour
{
    public Button Left;
    public Button Right;

    public List<Sprite> images;
    public int SpriteNum = 0;

    private SpriteRenderer spriteRenderer;

	public int SwapNumber;

	public int Count;

    public void RightVoid()
    {
        // With Count 3, a step is allowed only from 0 or 1, so SpriteNum tops out at 2.
        if (SpriteNum >= 0 && SpriteNum <= Count - 2)
        {
			SpriteNum += 1;
			SwapNumber += 1;
		}
    }


    public void LeftVoid()
    {
        if (SpriteNum <= Count && SpriteNum >= 1)
        {
			SpriteNum -= 1;
			SwapNumber += 1;
		}
    }



    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Left.onClick.AddListener(LeftVoid);
        Right.onClick.AddListener(RightVoid);
    }

    private void Update()
    {
		spriteRenderer.sprite = images[SpriteNum];

        if (SwapNumber >= 4)
        {
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			SwapNumber = 0;
		}
    }
}
