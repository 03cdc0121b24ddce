using UnityEngine;

/// <summary>
/// The six floor kinds repeat in the same order for the thick and air groups, so each group is
/// offset by six from the matching floor kind.
/// </summary>
public enum ThemeElementType{
    /// 常规底
	floor_Normal,
    /// 加速底
	floor_Double,
    /// 倾斜Left底
	floor_Left,
    /// 倾斜Right底
	floor_Right,
    //常规底
    floor_Normal_2,
    //常规底
    floor_Normal_3,


    /// floor_Normal 的厚版.
    thick_Normal,
    /// <summary>
    /// Thick versions of the matching floor kinds, in the same order.
    /// </summary>
    thick_Double,
    thick_Left,
    thick_Right,
    thick_Normal_2,
    thick_Normal_3,

    /// floor_Normal 的透明版.
    air_Normal,
    /// <summary>
    /// Transparent versions of the matching floor kinds, in the same order.
    /// </summary>
    air_Double,
    air_Left,
    air_Right,
    air_Normal_2,
    air_Normal_3,
}

/// <summary>
/// One sprite per ThemeElementType value, in the same group order: floor, thick, then air.
/// </summary>
[System.Serializable]
public struct StageThemeSprites{
    /// 主题名称.
    public string name;

    /*地板*/
    /// 常规底
    public Sprite floorNormal;
    /// 加速底
    public Sprite floorDouble;
    /// 倾斜Left底
    public Sprite floorLeft;
    /// 倾斜Right底
    public Sprite floorRight;
    //常规底
    public Sprite floorNormal2;
    //常规底
    public Sprite floorNormal3;
    /*厚底底*/
    public Sprite thickfloorNormal;
    /// 加速底
    public Sprite thickfloorDouble;
    /// 倾斜Left底
    public Sprite thickfloorLeft;
    /// 倾斜Right底
    public Sprite thickfloorRight;
    //常规底
    public Sprite thickfloorNormal2;
    //常规底
    public Sprite thickfloorNormal3;

    /*半透明底*/
    public Sprite airfloorNormal;
    /// 加速底
    public Sprite airfloorDouble;
    /// 倾斜Left底
    public Sprite airfloorLeft;
    /// 倾斜Right底
    public Sprite airfloorRight;
    //常规底
    public Sprite airfloorNormal2;
    //常规底
    public Sprite airfloorNormal3;
}
