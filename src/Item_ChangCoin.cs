/*
 * On pickup, turns each obstacle whose x lies between 0 and 1136 into a grid of coins. The grid
 * tiles the obstacle's size with the coin sprite size and centers the columns horizontally. Each
 * coin is added to the move list, and then the obstacle is damaged.
 */
using UnityEngine;


public class Item_ChangCoin : ItemBase
{
	public int coinID;
	
	protected override void ActivateFunction ()
	{
	MGameMain main=MGameMain.GetInstance();
	MGameFlow gameFlow=main.gameFlow;
		
	ItemBase coinItemPrefab=main.resourcesLoader.GetItemPrefab(coinID);
	
	Rect rect= (coinItemPrefab.renderer	as SpriteRenderer).sprite.rect;
	float spriteWidth=rect.width;
	float spriteHeight=rect.height;

	
		
    var obsList=gameFlow.GetOnSceneObstacleList();
	for(int i=(obsList.Count-1);i>=0;i--)
	{
		if(obsList[i].CacheTranform.localPosition.x>0)
		{
			if(obsList[i].CacheTranform.localPosition.x<1136)
			{
				
					Vector2 center=obsList[i].CacheTranform.localPosition;
					float obsWidth=obsList[i].size.x;
					float obsHeight=obsList[i].size.y;
					
					// For example, a 250 by 100 obstacle with 50 by 50 coins gives 5 × 2 = 10
					// coins and xStart 0; a width of 260 still gives 5 columns, with xStart 5.
					int xNum = Mathf.FloorToInt(obsWidth/spriteWidth);
					int yNum = Mathf.FloorToInt(obsHeight/spriteHeight);
					
					int itemNum = xNum*yNum;
					float xStart=(obsWidth-spriteWidth*xNum)*0.5f;
					for(int j=0;j<itemNum;j++)
					{
						var coin=ObjectFactory.CreateObject(coinItemPrefab,main.elementLayer)as ItemBase;
						Transform coinTrans=coin.transform;
						
						// j%xNum picks the column and j/xNum the row, so rows stack upward from
						// the obstacle's position.
						coinTrans.localPosition=center+new Vector2(xStart+j%xNum*spriteWidth+spriteWidth*0.5f,j/xNum*spriteHeight+spriteHeight*0.5f);
						coinTrans.localScale=Vector3.one;
						gameFlow.AddElementOnMoveList(coin);
					}
					
					obsList[i].Damage(false);
				
			}
		}
	}		
	
	}

}
