/*
 * Holds a static table of per-character settings that other scripts index by character number.
 * Each row is a CHARA_STATUS value built from positional arguments, so a row's meaning depends on
 * its argument order matching the constructor's parameter order. The selection screen reads name,
 * point and star to label locked frames, and reads speed, economical and weight to fill its three
 * status bars. The remaining fields are per-character sizes and offsets.
 */
using UnityEngine;

public class CharaStatus : MonoBehaviour {
/// <summary>
/// Plain value type: reading StatusTable[i] into a local gives a copy, so changing that local does
/// not alter the table.
/// </summary>
public struct CHARA_STATUS
	{
		public string name;
		// キャラの名前
		public string animation;
		// tk2dで使う
		public int point;
		/// <summary>
		/// star and point are alternative unlock prices: CharaFrame shows star followed by K when
		/// star is above 0, and point followed by P otherwise. In the table, rows 0 to 3 set only
		/// star and rows 5 to 15 set only point.
		/// </summary>
		public int star;
		/// <summary>
		/// speed, economical and weight fill status bars 0, 1 and 2 on the selection screen through
		/// StatusBarController.DateSet.
		/// </summary>
		public int speed;
		public int economical;
		public int weight;
		public Vector2 hit_radius;// hit_radius = 移動時の当たり判定のサイズ
		public Vector2 hit_radius_small;// hit_radius_small = 止まっている時の当たり判定のサイズ
		public float foot_offset_y;
		public Vector2 smoke_offset;
		public float shield_size;
		public Vector2 parachute_offset;
		public float balloon_size;
		public Vector2 drill_offset;
		public float drill_size;
		/// <summary>
		/// When ability_flg is true, the two ability_text strings are the two lines of an ability
		/// description. In the table only rows 0, 14 and 15 set it; the other rows pass empty
		/// strings.
		/// </summary>
		public bool ability_flg;
		public string ability_text_1;
		public string ability_text_2;

		/// <summary>
		/// Assigns each argument to the field of the same name, because a struct constructor must
		/// set every field before it returns.
		/// </summary>
		public CHARA_STATUS (
			string name,
		    string animation,
			int point,
			int star,
		    int speed,
		    int economical,
		    int weight,
		    Vector2 hit_radius,
		    Vector2 hit_radius_small,
		    float foot_offset_y,
		    Vector2 smoke_offset,
			float shield_size,
			Vector2 parachute_offset,
			float balloon_size,
			Vector2 drill_offset,
			float drill_size,
			bool ability_flg,
			string ability_text_1,
			string ability_text_2
		)

		{
			this.name = name;
			this.animation = animation;
			this.point = point;
			this.star = star;
			this.speed = speed;
			this.economical = economical;
			this.weight = weight;
			this.hit_radius = hit_radius;
			this.hit_radius_small = hit_radius_small;
			this.foot_offset_y = foot_offset_y;
			this.smoke_offset = smoke_offset;
			this.shield_size = shield_size;
			this.parachute_offset = parachute_offset;
			this.balloon_size = balloon_size;
			this.drill_offset = drill_offset;
			this.drill_size = drill_size;
			this.ability_flg = ability_flg;
			this.ability_text_1 = ability_text_1;
			this.ability_text_2 = ability_text_2;
		}
	}

	/// <summary>
	/// The index is the character number used by CharaFrame.CharaNo and by the saved
	/// SELECT_CHARA_DATA value; the array has 17 rows, indices 0 to 16. The first row reads as
	/// point 0, star 120, speed 3, economical 5, weight 14, hit_radius (5,21), hit_radius_small
	/// (5,21), foot_offset_y -9.5, smoke_offset (-3,-10), shield_size 1.6, parachute_offset (0,10),
	/// balloon_size 0.6, drill_offset (8,0) and drill_size 1. A locked frame for this row shows
	/// 120K.
	/// </summary>
	public static CHARA_STATUS[] StatusTable = {
	new CHARA_STATUS("ロボさん", "player_robo", 0, 120,3,5,14,
	    new Vector2( 5, 21 ), new Vector2( 5, 21 ), -9.5f,              new Vector2( -3, -10 ), 1.6f, new Vector2( 0, 10 ), 0.6f, new Vector2( 8, 0), 1,
		true, "前方のブロックを", "破壊できる。"
	),

	new CHARA_STATUS("バスさん", "player_bus", 0, 80,7,4,15,
		new Vector2( 32.0f, 7.5f ),	new Vector2( 32.0f, 10 ), -8.8f,			new Vector2( -14, -10.5f ), 2.0f, new Vector2( 0, 11 ), 0.4f, new Vector2( 22.5f, 0), 1.7f,
		false, "", ""
	),

	new CHARA_STATUS("肩車さん", "player_piggyback", 0, 50, 7,5,2,
		new Vector2( 3.7f, 17 ), new Vector2( 3.7f, 17 ), -6.6f,			new Vector2( -2, -8 ), 1.3f, new Vector2( 0, 7.5f ), 0.8f, new Vector2( 12, 0), 1.4f,
		false, "", ""
	),

	new CHARA_STATUS("一輪車さん", "player_unicycle", 0, 30,2,2,2,
		new Vector2( 3, 14 ), new Vector2( 3, 14 ), -5, new Vector2( -1.5f, -7 ), 1.2f, new Vector2( 0, 6.5f ), 0.9f, new Vector2( 10, 0), 1.4f,
		false, "", ""
	),

	new CHARA_STATUS("白棒さん", "player_dash", 0, 0,1,4,1,
		new Vector2( 3, 11 ), new Vector2( 3, 11 ), -3.3f, new Vector2(-1.5f, -5), 1.0f, new Vector2(0, 6.5f ), 1, new Vector2( 8, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("三輪車さん", "player_tricycle", 400, 0,2,5,4,
		new Vector2( 4.5f, 12.5f ), new Vector2( 4.5f, 12.5f ), -3.9f, new Vector2(-3, -5.7f ), 1.1f, new Vector2(-0.5f, 7 ), 1, new Vector2( 9, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("自転車さん", "player_bicycle", 800, 0,5,6,4,
		new Vector2( 15.6f, 5.2f ), new Vector2( 15.6f, 7 ), -5, new Vector2(-4.7f, -6.7f ), 1.3f, new Vector2(-1, 8 ), 1, new Vector2( 11, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("スケボーさん", "player_skate", 1000, 0,5,5,3,
		new Vector2( 4, 12.7f ), new Vector2( 4, 12.7f ), -4.5f, new Vector2(-2.6f, -6.1f ), 1.1f ,new Vector2(-1, 7.5f ), 1, new Vector2( 8, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("ローラーさん", "player_Rskate", 1000, 0,4,7,2,
		new Vector2( 3, 11 ), new Vector2( 3, 11 ), -3.8f, new Vector2(-1.5f, -5.6f ), 1, new Vector2(0, 7.2f ), 1, new Vector2( 8, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("スクーターさん", "player_segway", 2000, 0,7,6,9,
		new Vector2( 4.8f, 15.9f ), new Vector2( 4.8f, 15.9f ), -6, new Vector2(-1.5f, -8 ), 1.3f ,new Vector2(1, 9.5f ), 0.85f, new Vector2( 10, 0), 1.2f,
		false, "", ""
	),

	new CHARA_STATUS("玉乗りさん", "player_ball", 2000, 0,5,4,4,
		new Vector2( 4.8f, 22 ), new Vector2( 4.8f, 22 ), -9, new Vector2(-1.5f, -10.5f ), 1.7f, new Vector2(-1.4f, 12 ), 0.65f, new Vector2( 12, 0), 1.5f,
		false, "", ""
	),

	new CHARA_STATUS("ボールさん", "player_inball", 3000, 0,5,4,3,
		new Vector2( 5.5f, 5.5f ), new Vector2( 7, 7 ), -5, new Vector2(-1.5f, -7 ), 1.2f ,new Vector2(0, 8 ), 1, new Vector2( 11, 0), 1,
		false, "", ""
	),

	new CHARA_STATUS("ポニーさん", "player_horse", 4000, 0,3,6,8,
		new Vector2( 18.0f, 6.2f ), new Vector2( 18.0f, 8 ), -6.2f, new Vector2(-3, -7.8f ), 1.5f ,new Vector2(1, 9 ), 0.9f, new Vector2( 15, 0), 1.2f,
		false, "", ""
	),

	new CHARA_STATUS("カートさん", "player_cart", 6000, 0,14,6,12,
		new Vector2( 19.0f, 5.2f ), new Vector2( 19.0f, 7 ), -5.4f, new Vector2(-6, -6.5f ), 1.5f ,new Vector2(1.8f, 7.5f ), 0.8f, new Vector2( 14, 0), 1.2f,
		false, "", ""
	),

	new CHARA_STATUS("ホバーさん", "player_hover", 10000, 0,10,7,13,
		new Vector2( 21.0f, 5.7f ), new Vector2( 21.0f, 8.5f ), -5.4f, new Vector2(-9, -7.7f ), 1.6f ,new Vector2(1.8f, 7.5f ), 0.8f, new Vector2( 15, 0), 1.2f,
		true, "川エリアで", "川に流されない。"
	),

	new CHARA_STATUS("バギーさん", "player_buggy", 10000, 0,11,5,14,
		new Vector2( 22.0f, 5.8f ), new Vector2( 22.0f, 7.7f ), -7.5f, new Vector2(-9, -7.8f ), 1.7f ,new Vector2(-1, 10 ), 0.7f, new Vector2( 16, 0), 1.5f,
		true, "洞窟エリアで", "見える範囲が大きい。"
	),

	new CHARA_STATUS("", "player_dash", 0, 0,1,1,1,
		new Vector2( 3, 11 ), new Vector2( 3, 11 ), -3.3f, new Vector2(-1.5f, -5), 1.0f, new Vector2(0, 6.5f ), 1, new Vector2( 8, 0), 1,
		false, "", ""
	),
	};
}
