/*
 * Shows a row of page dots for a scroll list and highlights the one nearest the current scroll
 * position. Start spawns numberOfItems dots dotGap apart and shifts this object left by half the
 * row width to centre them. UpdateDots then polls every 0.1 s.
 */
using UnityEngine;

public class ScrollDots : MonoBehaviour
{
	public UIScrollList targetScrollList;
	public int numberOfItems = 5;
	public GameObject dotsPrefab;
	public float dotGap = 0.2f;
	PackedSprite[] dotsSprite;
	float val;
	
	void Start ()
	{
		dotsSprite = new PackedSprite[numberOfItems];
		// With 5 dots and a gap of 0.2, the row is 0.8 wide, so the object shifts left by 0.4.
		transform.localPosition = new Vector3(transform.localPosition.x - ((numberOfItems-1)* dotGap * 0.5f), transform.localPosition.y, transform.localPosition.z);
		for(int i = 0; i < numberOfItems; i++)
		{
			GameObject obj = (GameObject)Instantiate(dotsPrefab, Vector3.zero, Quaternion.identity);
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(i * dotGap, 0, 0);
			dotsSprite[i] = obj.GetComponent<PackedSprite>();
		}
		InvokeRepeating("UpdateDots", 0.1f, 0.1f);
	}
	
	void UpdateDots()
	{
		// A scroll position of 0.6 with 5 dots gives 2.4, which rounds to dot 2; the clamp keeps
		// the index between 0 and 4.
		val = targetScrollList.ScrollPosition * (numberOfItems -1);
		val = Mathf.Round(val);
		val = Mathf.Clamp(val, 0, numberOfItems -1);
		for(int i = 0; i < dotsSprite.Length; i++)
		{
			dotsSprite[i].PlayAnim(0);
			if(i == (int)val)
			{
				dotsSprite[i].PlayAnim(1);
			}
		}
	}
}
