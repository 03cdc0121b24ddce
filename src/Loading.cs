/*
 * Loading screen that shows one random tip from tips_str when it starts and maps a progress value
 * onto the bar sprite's frame.
 */
using System;

using UnityEngine;

public class Loading : MonoBehaviour{
	
	public bool isLoading;
	
	public Transform anima;
	
	public TweenAlpha mask_anima;
	
	public UILabel tips;
	
	public XNSprite bar;
	
	private Vector2 pos;
	
	private string[] tips_str = new string[] {
		"TIPS:用急降踩怪，能让你跳得更高拿更多的金币。",
		"TIPS:如果碰到很难躲避的障碍物，不妨试试急降。",
		"TIPS:可以在大厅-设置-流畅模式中调整游戏流畅度",
		"TIPS:注意，掉坑会立刻死掉！"
	};
	
	void Start(){
		pos = new Vector2();
		tips.text = tips_str[UnityEngine.Random.Range(0,tips_str.Length)];
	}
	
	public void setProgress(int progress){
		// Values outside 0 to 99 are ignored, so a value of 100 keeps whatever frame was set last.
		if(progress >= 0 && progress < 100){
			bar.SequenceFrame = progress;
		}
	}
	
}
