/// <summary>
/// Resource path tables in a singleton built once through Instance. The constructor fills
/// fixed-size arrays by index: 8 enemies "enemy/e1" to "enemy/e8", one boss, 4 bullets with
/// two-digit numbers "buttle/sky_eb01" to "04", 4 items from 1, and 13 effects numbered from 0,
/// "effect/efc0" to "efc12", so an effect id indexes its array directly.
/// </summary>
public class SkyConfig {
	public static readonly SkyConfig Instance = new SkyConfig();
	public string[] enemys_perfab;
	public string[] boss_perfab;
	public string[] enemy_buttle_perfab;
	public string[] item_perfab;
	public string[] effect_perfab;
	public string bg_source_name_dir = "Element/Bg/Bg_Sky";
	public string dash_effect_perfab = "effect/efc0";	
	public string enemy_hp_bar_perfab = "ui/enemy_hp";	
	public string enemy_flash_trace = "traces/sky_emeny_t1";
	
	private SkyConfig(){
		int es = 8;
		enemys_perfab = new string[es];
		for (int i = 0; i < es; i++){
			enemys_perfab[i] = "enemy/e"+(i+1);
		}
		int ebs = 1;
		boss_perfab = new string[ebs];
		for (int i = 0; i < ebs; i++){
			boss_perfab[i] = "enemy/boss"+(i+1);
		}
		int ebs2 = 4;	
		enemy_buttle_perfab = new string[ebs2];
		for (int i = 0; i < ebs2; i++){
			enemy_buttle_perfab[i] = "buttle/sky_eb"+(i+1).ToString("00");
		}
		int is0 = 4;
		item_perfab = new string[is0];
		for (int i = 0; i < is0; i++){
			item_perfab[i] = "item/i"+(i+1);
		}
		int efc = 13;
		effect_perfab = new string[efc];
		for (int i = 0; i < efc; i++){
			effect_perfab[i] = "effect/efc"+i;
		}
	}
}
