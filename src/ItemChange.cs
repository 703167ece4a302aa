/*
 * Turns wrap-content item updates into scroll-direction calls by comparing each item's row with
 * the row from the previous update.
 */
using UnityEngine;

public class ItemChange : UIWrapContent
{
	int beforItemIndex = 0;
	Transform Item;
	
	protected override void UpdateItem(Transform item, int index)
	{
		// Rows run down the negative y axis, so y -200 with itemSize 100 gives row 2.
		int itemIndex = Mathf.RoundToInt(item.localPosition.y / itemSize);
		itemIndex = -itemIndex;
		
		if(beforItemIndex > itemIndex){
			ScrollUp(item,index,itemIndex);
		}
		if(beforItemIndex < itemIndex){
			ScrollDown(item,index,itemIndex);
		}
		
		beforItemIndex = itemIndex;
	}

	void ScrollUp(Transform item, int index, int realIndex)
	{
	}
	
	void ScrollDown(Transform item, int index, int realIndex)
	{
	}
}
