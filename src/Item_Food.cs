/*
 * Food item whose sprite and base colour switch by a food type index; AddScore adds its score and
 * energy to game data.
 */
using UnityEngine;

public class Item_Food : ItemBase
{
    public FoodData[] foods;
    /// <summary>
    /// Starts at -1 so the first SetFoodType call always applies; calling again with the same type
    /// skips the update.
    /// </summary>
    int currentLevel = -1;
    public void SetFoodType(int type)
    {
        if (currentLevel != type)
        {
            currentLevel = type;
            if (!spriteRender)
                spriteRender = renderer as SpriteRenderer;
            spriteRender.sprite = foods[type].sprite;
            this.itemBaseColor = foods[type].foodBaseColor;

            SetSize();
        }
    }

    protected void AddScore()
    {
        GameData.GetInstance().Once_score += GetItemScore();
        gameData.BonusEnergyValue += energyValue;
    }

    public override int GetItemScore()
    {
        return base.GetItemScore();
    }

    public int GetFoodTypeCount()
    {
        return foods.Length;
    }
}

[System.Serializable]
public class FoodData
{
    public Sprite sprite;
    public Color foodBaseColor;
}
