/*
 * Represents one entry in the rink selection scroll list. ApplySettings fills in its name, images
 * and name-graphic size from its index and type, then SetButtonStates shows or hides the lock.
 * Lock state is held as the lock image's scale: zero means unlocked and the scale captured in
 * Awake means locked. RinkClicked reads that scale to either select the rink, updating the program
 * screen header, or start the matching purchase. guiCamera is static, so one lookup is shared by
 * every item.
 */
using UnityEngine;

public class RinkItem : MonoBehaviour
{
	public RinkType rinkType;
	public int itemIndex;
	public static Camera guiCamera;
	
	public GameObject lockImage;
	/// <summary>
	/// Captured in Awake, before any SetButtonStates call, so a locked item can return to its
	/// original size.
	/// </summary>
	private Vector3 lockInitialScale;
		
	public PackedSprite rinkImage;
	
	public PackedSprite rinkNameGfx;
	public TextMesh rinkName;
	public Vector2[] nameGfxSize;
	
	void Awake()
	{
		lockInitialScale = lockImage.transform.localScale;
	}

	void Start ()
	{
		// Found by name only the first time; later items reuse the static value.
		if(guiCamera == null)
			guiCamera = GameObject.Find("GUI Camera").camera;
		GetComponent<UIListItem>().renderCamera = guiCamera;
		
		AudioSource buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		GetComponent<UIListButton>().soundOnClick = buttonAudio;
	}
	
	internal void ApplySettings(int _itemIndex, RinkType _rinkType, string _rinkName)
	{
		itemIndex = _itemIndex;
		rinkName.text = _rinkName;
		rinkType = _rinkType;
		rinkImage.PlayAnim(_rinkType.ToString());
		rinkNameGfx.PlayAnim(_rinkType.ToString());
		// nameGfxSize needs an entry for every item index; the z scale is fixed at 0.1.
		rinkNameGfx.transform.localScale = new Vector3(nameGfxSize[_itemIndex].x, nameGfxSize[_itemIndex].y, 0.1f);
		SetButtonStates();
	}
		
	internal void SetButtonStates()
	{
		// RockLimited is always unlocked; each other listed type is unlocked when its Game flag
		// equals 1, and everything else falls to the locked branch.
		if(rinkType == RinkType.RockLimited)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.Olympics && Game.isOlympicsRinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.PixieGardens && Game.isPixieGardensRinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.PrincessCastle && Game.isPrincessCastleRinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.Rock50 && Game.isRock50RinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.SalsaDance && Game.isSalsaDanceRinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else if(rinkType == RinkType.HighSchoolDays && Game.isHighSchoolDaysRinkUnlocked == 1)
		{
			lockImage.transform.localScale = new Vector3(0,0,0);
		}
		else
		{
			lockImage.transform.localScale = lockInitialScale;
		}
	}
	
	void RinkClicked()
	{
		iTween.PunchScale(gameObject , new Vector3(0.1f, 0.1f, 0.1f), 0.8f);
		
		// The exact zero scale written by SetButtonStates marks an unlocked rink.
		if(lockImage.transform.localScale == Vector3.zero)
		{					
			print(nameGfxSize[itemIndex]);
			// The header graphic is chosen by item index, while the list item's own graphics use
			// the type name.
			ProgramSelectionScreenScript.instance.currentRinkNameGfx.PlayAnim(itemIndex);
			ProgramSelectionScreenScript.instance.currentRinkName.text = rinkName.text;
			RinkSelectionScreenScript.instance.RinkSelected(rinkType);
		}
		else if(rinkType == RinkType.Olympics)
		{
			InAppController.instance.PurchaseProduct(InAppController.olympicRinkIAP);
		}
		else if(rinkType == RinkType.PixieGardens)
		{
			InAppController.instance.PurchaseProduct(InAppController.pixieGardenRinkIAP);
		}
		else if(rinkType == RinkType.PrincessCastle)
		{
			InAppController.instance.PurchaseProduct(InAppController.princessCastleRinkIAP);
		}
		else if(rinkType == RinkType.Rock50)
		{
			InAppController.instance.PurchaseProduct(InAppController.rock50RinkIAP);
		}
		else if(rinkType == RinkType.SalsaDance)
		{
			InAppController.instance.PurchaseProduct(InAppController.salsaRinkIAP);
		}
		else if(rinkType == RinkType.HighSchoolDays)
		{
			InAppController.instance.PurchaseProduct(InAppController.highSchoolRinkIAP);
		}
	}

}
