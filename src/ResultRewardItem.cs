/*
 * Sets a reward slot's icon and count label. When change_icon is on, display ids 0 and 2 swap and
 * other ids stay the same.
 */
using UnityEngine;

public class ResultRewardItem : MonoBehaviour
{
	[SerializeField]
	private AutoSetSpriteAction spriteRewardItem;

	public UILabel labelRewardItemCount;

	public void Init(int id, string text)
	{
		int num = id;
		if (GiftRefreshConfig.Single.change_icon)
		{
			if (num == 0)
			{
				num = 2;
			}
			else if (num == 2)
			{
				num = 0;
			}
		}
		spriteRewardItem.action = num;
		labelRewardItemCount.text = text;
	}
}
