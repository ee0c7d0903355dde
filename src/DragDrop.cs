/*
 * Makes an object that adds Value coins each second and can be dragged with the mouse, tagged
 * BlueTag while held and RedTag otherwise. Touching a RedTag object destroys it, and touching a
 * BlueTag object replaces it with ovo at its position.
 */
using UnityEngine;

public class DragDrop : MonoBehaviour
{	
	private bool selected = false;

	public GameObject ovo;
	
	public string RedTag;
	public string BlueTag;

	public int Value;

	public void AddValue()
	{

		GameObject.Find("Coins").GetComponent<Coins>().coins += Value;
		if (!selected)
			gameObject.tag = RedTag;

	}

    private void Start()
    {
		InvokeRepeating("AddValue", 1f, 1f);
    }

    private void Update()
	{
		if (selected)
		{
			// Casting to Vector2 drops the camera's z, so the dragged object stays on the 2D
			// plane.
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = mousePos;

			gameObject.tag = BlueTag;

			if (Input.GetMouseButtonUp(0))
			{
				selected = false;
				gameObject.tag = RedTag;
			}
		}
	}

	private void OnMouseOver()
	{
		if (Input.GetMouseButtonDown(0))
		{
			selected = true;
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(RedTag))
		{
			Destroy(gameObject);
		}
		
		if(other.CompareTag(BlueTag))
		{
			Destroy(gameObject);
			Instantiate(ovo, transform.position, Quaternion.identity);
		}
	}

}
