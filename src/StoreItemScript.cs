/*
 * Sits under one store list button and ties it to a product through inAppType. On start and on
 * Refresh it checks the matching Game flag and, if the product is owned, collapses the button's
 * collider so it can no longer be tapped and switches the buy icon to frame 1. A click sends the
 * matching identifier to InAppController.PurchaseProduct.
 */
using UnityEngine;

public class StoreItemScript : MonoBehaviour 
{
    UIListButton myButton;
	PackedSprite buyIcon;
	
	public InAppType inAppType;
	
	BoxCollider boxColl;

    void Awake()
    {
        // The parent must carry a UIListButton, a BoxCollider and a child named "Buy" with a
        // PackedSprite; otherwise the later calls fail.
        myButton = transform.parent.GetComponent<UIListButton>();
        boxColl = transform.parent.GetComponent<BoxCollider>();
        buyIcon = transform.parent.FindChild("Buy").GetComponent<PackedSprite>();
    }

	void Start ()
	{
        FigureSkatingIAPSetting();
	}
	
	


    void FigureSkatingIAPSetting()
    {
		
		// Each enum value is checked against its own flag. Better landing reads FSPerfectBalance,
		// and skating tricks reads FSTricks.
		bool disableButton = false;
        // bought already
        if(inAppType == InAppType.ThemeOlympics && Game.isOlympicsRinkUnlocked == 1)
        {
			disableButton = true;
        }
        else if(inAppType == InAppType.ThemePixieGarden && Game.isPixieGardensRinkUnlocked == 1)
        {
			disableButton = true;
        }
        else if(inAppType == InAppType.ThemePrincessCastle && Game.isPrincessCastleRinkUnlocked == 1)
        {
			disableButton = true;
        }
        else if(inAppType == InAppType.ThemeRock50 && Game.isRock50RinkUnlocked == 1)
        {
			disableButton = true;
        }
        else if(inAppType == InAppType.ThemeSalsaDance && Game.isSalsaDanceRinkUnlocked == 1)
        {
			disableButton = true;
        }
        else if(inAppType == InAppType.ThemeHighSchoolDays && Game.isHighSchoolDaysRinkUnlocked == 1)
        {
			disableButton = true;
        }
		else if(inAppType == InAppType.FSDanceMoves && Game.FSDanceMoves == 1)
        {
			disableButton = true;
        }
		else if(inAppType == InAppType.FSSkatingTricks && Game.FSTricks == 1)
        {
			disableButton = true;
        }
		else if(inAppType == InAppType.FSBoostJump && Game.FSBoostJump == 1)
        {
			disableButton = true;
        }
		else if(inAppType == InAppType.FSBetterLanding && Game.FSPerfectBalance == 1)
        {
			disableButton = true;
        }
		else if(inAppType == InAppType.FSFreeSkates && Game.isFreeSkatesUnlocked == 1)
        {
			disableButton = true;
        }
        
		if(disableButton == true)
		{
			print(inAppType);
			// A zero-size collider receives no taps. Nothing here restores the size, so once
			// disabled a button stays disabled for this object's life.
			boxColl.size = Vector3.zero;
			
			//should be disabled
			buyIcon.PlayAnim(1);
		}
    }
	
	
	
	// when item button is clicked
	void ItemClicked()
	{
		// Separate if statements, but since inAppType holds one value, at most one purchase is
		// requested per click.
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f,0.1f,0.1f), 1.0f);
		
		if(inAppType == InAppType.ThemeOlympics)
		{
			InAppController.instance.PurchaseProduct(InAppController.olympicRinkIAP);
		}
		if(inAppType == InAppType.ThemePixieGarden)
		{
			InAppController.instance.PurchaseProduct(InAppController.pixieGardenRinkIAP);
		}
		if(inAppType == InAppType.ThemePrincessCastle)
		{
			InAppController.instance.PurchaseProduct(InAppController.princessCastleRinkIAP);
		}
		if(inAppType == InAppType.ThemeRock50)
		{
			InAppController.instance.PurchaseProduct(InAppController.rock50RinkIAP);
		}
		if(inAppType == InAppType.ThemeSalsaDance)
		{
			InAppController.instance.PurchaseProduct(InAppController.salsaRinkIAP);
		}
		if(inAppType == InAppType.ThemeHighSchoolDays)
		{
			InAppController.instance.PurchaseProduct(InAppController.highSchoolRinkIAP);
		}
		
		// Better landing buys the balance product, and skating tricks buys the all-tricks product.
		if(inAppType == InAppType.FSBetterLanding)
		{
			InAppController.instance.PurchaseProduct(InAppController.betterBalanceIAP);
		}
		if(inAppType == InAppType.FSBoostJump)
		{
			InAppController.instance.PurchaseProduct(InAppController.boostJumpIAP);
		}
		if(inAppType == InAppType.FSDanceMoves)
		{
			InAppController.instance.PurchaseProduct(InAppController.danceMovesIAP);
		}
		if(inAppType == InAppType.FSFreeSkates)
		{
			InAppController.instance.PurchaseProduct(InAppController.freeSkatesIAP);
		}
		if(inAppType == InAppType.FSSkatingTricks)
		{
			InAppController.instance.PurchaseProduct(InAppController.allTricksIAP);
		}
	}

    /// <summary>
    /// Called for every item by StoreScreenScript.RefreshStore after a purchase completes.
    /// </summary>
    internal void Refresh()
    {
        FigureSkatingIAPSetting();
    }
}
