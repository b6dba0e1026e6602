/*
 * RankData fills one ranking row's texts and its character sprite; Ranking holds the list of rows
 * and the character tables.
 */
using UnityEngine;

public class RankData : MonoBehaviour {
	public TextMesh num_text = null;
	public TextMesh date_text = null;
	public TextMesh score_text= null;
	public tk2dSprite chara_sprite = null;
	private Color color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	public void SetRankData(string num, string date, string score, string texture, float size ) {
		num_text.text = num;
		date_text.text = date;
		score_text.text = score;

		// An empty texture name gives the sprite this field's fully transparent white, which hides
		// it; otherwise the sprite is scaled and switched to the named sprite.
		if(texture != string.Empty){
			chara_sprite.scale = new Vector3(size,size,1.0f);
			chara_sprite.spriteId = chara_sprite.GetSpriteIdByName(texture);	
		}
		else{
			chara_sprite.color = color;
		}
	}
}

public class Ranking : MonoBehaviour {

	public TitleBase title_base;
	public RankData[] rank_data_list;

	string[] chara_name;
	float[] chara_size;

	int[] chara_data;

	string language;
}
