/*
 * Shows a random tip on the title screen and swaps in another random pick every 10 seconds.
 * tips_text is a 13 by 2 table: a heading, then a three-line body. Each pick copies both columns
 * into text_text, so that array needs at least two entries. The coroutine restarts itself after
 * each change, so it runs for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class Tips : MonoBehaviour {

	/// <summary>
	/// Must equal the number of rows in tips_text; Random.Range with int bounds leaves out the
	/// upper value, so 13 picks rows 0 to 12.
	/// </summary>
	private int TipsNum = 13;
	
	string[,] tips_text = { { "Tips その1",
							  "チョークは使いすぎるとなく" + System.Environment.NewLine
							+ "なっちゃうぞ。" + System.Environment.NewLine 
							+ "慎重に使おう！" }, 
							{ "Tips その2",
							  "星をたくさん集めるとスコ" + System.Environment.NewLine 
							+ "アが高くなるぞ！出来るだ" + System.Environment.NewLine 
							+ "け集めよう！" }, 
							{ "Tips その3",
							  "スコアは入手ポイントに" + System.Environment.NewLine 
							+ "影響するぞ！" + System.Environment.NewLine 
							+ ""},
							{ "Tips その4",
							  "特殊な能力を持つキャラ" + System.Environment.NewLine 
							+ "もいるぞ！" + System.Environment.NewLine 
							+ "使ってみよう！" },
							{ "Tips その5",
							  "大砲を使うと一気に距離" + System.Environment.NewLine 
							+ "を稼げるぞ。見つけたら入" + System.Environment.NewLine 
							+ "ってみよう！" },
							{ "Tips その6",
							  "大砲か羽根を使った後は" + System.Environment.NewLine 
							+ "少しの時間だけ無敵にな" + System.Environment.NewLine 
							+ "るぞ！駆け抜けろ！" },
							{ "Tips その7",
							  "マグネットを使うと取れな" + System.Environment.NewLine 
							+ "い位置の星も集められる" + System.Environment.NewLine 
							+ "ぞ！活用しよう！" },
							{ "Tips その8",
							  "エンドレスモードにチャレン" + System.Environment.NewLine 
							+ "ジしてみよう！" + System.Environment.NewLine 
							+ "ポイントも入るぞ！" },
							{ "Tips その9",
							  "上のサウンドボタンから" + System.Environment.NewLine 
							+ "オン/オフを切り替えられ" + System.Environment.NewLine 
							+ "るぞ！"},
							{ "Tips その10",
							  "わからない事はヘルプを" + System.Environment.NewLine 
							+ "確認しよう！" + System.Environment.NewLine 
							+ "ヘルプボタンから確認！"},
							{ "Tips その11",
							  "チョークゲージはスコアに" + System.Environment.NewLine 
							+ "影響するぞ" + System.Environment.NewLine 
							+ "できるだけ節約しよう！"},
							{ "Tips その12",
							  "ワールドランキングが見ら" + System.Environment.NewLine 
							+ "れるぞ！チョークを極めて" + System.Environment.NewLine 
							+ "世界の頂点を目指せ！"},
							{ "Tips その13",
							  "キャラ毎に能力が違うぞ！" + System.Environment.NewLine 
							+ "お気に入りのキャラを見つ" + System.Environment.NewLine 
							+ "けよう！"}};

	//表示テキスト
	public TextMesh[] text_text;
	//ランダム用
	public int random;
	
	public SoundManager sound_manager;
	public TitleBase title_base;
	
	void Start() {
		// A pick may repeat the tip already shown, since nothing rules out the current row.
		random = Random.Range(0, TipsNum);
			
		for(int i = 0; i < tips_text.GetLength(1); i++) {
			text_text[i].text = tips_text[random, i];			
		}
		StartCoroutine(_UpdateTips());
	}
	
	private IEnumerator _UpdateTips() {
		yield return new WaitForSeconds(10.0f);
		
		random = Random.Range(0, TipsNum);
		for(int i = 0; i < tips_text.GetLength(1); i++) {
			text_text[i].text = tips_text[random, i];
		}
		
		// Each run starts a fresh coroutine instead of looping, and the earlier one ends right
		// after this call.
		StartCoroutine(_UpdateTips());
	}


}
