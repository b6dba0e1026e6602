/*
 * Sets up one map segment and removes it after it has scrolled past. SetBackGround skins the
 * ground, background, clip and edge sprites from the given collection and adjusts colliders for
 * desert and volcano. It shows at most one rival-path object for maps 1 to 5, then copies the
 * anchor lists so the per-map SetObjectMap methods can place random decoration prefabs from
 * Resources, each anchor used at most once. FixedUpdate destroys the segment once the player, and
 * the rival if one is set, are past its width, unless the player is dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapParts : MonoBehaviour
{
	/// <summary>
	/// Candidate prefab paths for SetObjectMap1; it appends to this list on each call and never
	/// clears it.
	/// </summary>
	private List<string> InsName = new List<string>();

	public Player player;
	public Rival rival;
	/// <summary>
	/// Width of one segment, added to its x to find where it ends.
	/// </summary>
	private const float MAP_WIDTH = 133.3f;
	public bool rightPitfallFlg = true;
	public bool leftPitfallFlg = true;

	public GameObject edgeLeft; 

	//揺れるやつ
	public List<tk2dSprite> groundList;
	public List<tk2dSprite> groundBackList;
	public List<tk2dClippedSprite> groundClipList;
	public List<GameObject> objectTopList;
	public List<GameObject> objectDownList_1;
	public List<GameObject> objectDownList_2;
	public List<tk2dSprite> edgeList;

	//RivalMapころころ
	public GameObject rivalObject_Map1;
	public GameObject rivalObject_Map2;
	public GameObject rivalObject_Map3;
	public GameObject rivalObject_Map4;
	public GameObject rivalObject_Map5;

	//マップオブジェクト
	private const string MAP_PATH = "MapObject/Map_";
	/// <summary>
	/// Working copies of the anchor lists, made in SetBackGround; the SetObjectMap methods remove
	/// anchors from these as they use them, leaving the public lists intact.
	/// </summary>
	private List<GameObject> objectTopListc;
	private List<GameObject> objectDownList_1c;
	private List<GameObject> objectDownList_2c;
	/// <summary>
	/// Whether the left edge sprite is shown. It is false unless SetEdge ran before SetBackGround,
	/// and it is forced off for the bonus area.
	/// </summary>
	private bool EdgeFlg;
	
	private void FixedUpdate () 
	{
		//プレイヤーが1つめの画面サイズ外まで来たら消しちゃう
		if ( ( gameObject.transform.position.x + MAP_WIDTH ) < player.transform.localPosition.x ) 
		{

			// The player's local x is past the segment's x plus 133.3 here, for example above
			// 233.3 for a segment at x 100. With a rival, both must be past before the segment is
			// removed.
			if( rival != null )
			{

				if( ( gameObject.transform.position.x + MAP_WIDTH ) < rival.transform.localPosition.x 
				   && player.PlayerState != Player.PLAYER_ST.STATE_DEAD )
				{
					Destroy( gameObject );
				}

			}
			else if( player.PlayerState != Player.PLAYER_ST.STATE_DEAD )
			{
				// Nothing is destroyed while the player is dead, so the segment stays for as long
				// as that state lasts.
				Destroy( gameObject );
			}
		}
	}

	public void SetEdge (bool b)
	{
		//leftだったら
		if (b == leftPitfallFlg) {
			EdgeFlg = false;
		} else {
			EdgeFlg = true;
		}
	}

	public bool GetEdge()
	{
		// Returns the right-side flag, not EdgeFlg.
		return rightPitfallFlg;
	}

	public void SetBackGround( int MapNo, tk2dSpriteCollectionData MapCollection )
	{
		// Sprite names follow map_<number>_ground, for example map_3_ground for map 3.
		int GroundImageIndex = MapCollection.GetSpriteIdByName( "map_" + MapNo.ToString() + "_ground" );
		int EdgeImageIndex = 0;

		if (MapNo == Define.AREA_Desert) 
		{
			// In the desert, every child collider tagged Floor becomes a trigger, except in
			// segments named StageMap0(Clone) or StageMapG(Clone).
			Collider[] colliders = this.transform.GetComponentsInChildren<Collider>();
			for (int i = 0; i < colliders.Length; i++) 
			{
				if (colliders [i].gameObject.tag == "Floor" && this.name != "StageMap0(Clone)" && this.name != "StageMapG(Clone)") 
				{
					colliders [i].isTrigger = true;
				}
			}
		}

		for (int i = 0; i < groundList.Count; i++ ) 
		{
			groundList[i].SetSprite( MapCollection, GroundImageIndex );
		}

		//ここだけ変える
		for (int i = 0; i < groundBackList.Count; i++ ) 
		{
			// The volcano case is decided by the area saved in PlayerPrefs, not by MapNo.
			if(PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_VOLCANO)
			{
				groundBackList[i].SetSprite( MapCollection, MapCollection.GetSpriteIdByName( "map_" + MapNo.ToString() + "_background" ) );

				groundBackList[i].color = new Color (1f,1f,1f,1f);

				groundBackList[i].tag = "LAVA";

				// Each volcano background turns into an opaque, LAVA-tagged trigger box whose
				// center is lowered to y -5.
				groundBackList[i].gameObject.AddComponent<BoxCollider>();

				BoxCollider col = groundBackList[i].GetComponent<BoxCollider>();

				col.isTrigger = true;

				Vector3 colPos = col.center;

				colPos.y = -5f;

				col.center = colPos;
			}
			else
			{
				groundBackList[i].SetSprite( MapCollection, GroundImageIndex );
			}

		}

		for( int i = 0; i < groundClipList.Count; i++ )
		{
			groundClipList[i].SetSprite( MapCollection, GroundImageIndex );
		}

		//エッジ
		//12だけエッジ持たせない

		if (MapNo != Define.AREA_BONUS) {
			// Only non-bonus maps load map_<number>_edge; the bonus area leaves EdgeImageIndex at
			// 0 but also turns EdgeFlg off, so that index is never applied.
			EdgeImageIndex = MapCollection.GetSpriteIdByName ("map_" + MapNo.ToString () + "_edge" );
			for (int i = 0; i < edgeList.Count; i++) {
				edgeList [i].SetSprite (MapCollection,EdgeImageIndex);
			}
		} else {
			EdgeFlg = false;
		}

		if( edgeLeft != null )
		{
			// edgeLeft is shown or hidden by EdgeFlg and gets the edge sprite only when shown.
			edgeLeft.SetActive( EdgeFlg );

			if (EdgeFlg) {
				edgeLeft.GetComponent<tk2dSprite> (). SetSprite(MapCollection,EdgeImageIndex);
			}
		}

		// All five rival objects are hidden first, so that at most the one chosen by SetRivalMap
		// is active.
		RivalMapInitization();

		//map_1_rival を置きに行く
		if( rival != null )
		{

			//マップごとに見るオブジェクトを決める
			SetRivalMap( MapNo );

		}
		
		//マップオブジェクト
		//リストの中身をコピーする
		if( objectTopList != null )
			objectTopListc = new List<GameObject>( objectTopList );
		
		if( objectDownList_1 != null )
			objectDownList_1c = new List<GameObject>( objectDownList_1 );
		
		if( objectDownList_2 != null )
			objectDownList_2c = new List<GameObject>( objectDownList_2 );
		
		//マップ番号によってオブジェクトを生成する場所とオブジェクトを決める
		switch( MapNo )
		{
			
		case 1:
			SetObjectMap1();
			break;
		case 2:
			SetObjectMap2();
			break;
		case 3:
			SetObjectMap3();
			break;
		// Map 4, and any number without a case such as 8, places no decoration.
		case 4:
			break;
		case 5:
			SetObjectMap5();
			break;
		case 6:
			SetObjectMap6();
			break;
		case 7:
			SetObjectMap7();
			break;
		case 9:
			SetObjectMap9();
			break;
		case 10:
			SetObjectMap10();
			break;
			
		}
	}

	//1-1,1-2,1-3,1-4,1-5,1-8のとき
	private void SetObjectMap1()
	{
		//生成するオブジェクトを決めるための配列
		int _SelectStage = PlayerPrefs.GetInt( "SELECT_STAGE" );

		//0:すべてのステージ 1:1-6 ~ 1-8
		int _FlagStage = 0;

		//1-6 ~ 1-8をやっていたら
		if( _SelectStage >= 6 )
		{
			// This value becomes the lower bound of Random.Range(_FlagStage, 2), whose int max is
			// excluded. Stages 6 and up therefore always roll 1 and take the second branch, while
			// earlier stages roll 0 or 1.
			_FlagStage = 1;

		}

		//まわるやつ
		switch( _SelectStage )
		{
		// Stages 1 to 5 offer prefabs 1 and 2, and stages 4 and 5 add prefab 5; stages 6, 7 and 8
		// each offer one prefab.
		case 1:
		case 2:
		case 3:
			InsName.Add("1/DownObject_2_" + 1);
			InsName.Add("1/DownObject_2_" + 2);
			break;

		case 4:
		case 5:
			InsName.Add("1/DownObject_2_" + 1);
			InsName.Add("1/DownObject_2_" + 2);
			InsName.Add("1/DownObject_2_" + 5);
			
			break;
		case 6:
			InsName.Add("1/DownObject_2_" + 4);
			break;
		case 7:
			InsName.Add("1/DownObject_2_" + 6);
			break;
		case 8:
			InsName.Add("1/DownObject_2_" + 3);
			break;
		default:
			break;
		}

		// Every spawned prefab sits at this offset under its anchor, 0.1 along z.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f );

		if( Random.Range( _FlagStage, 2 ) == 0 ) 
		{
			//		生成する量を決める
			for( int i = Random.Range ( 1 , 3 ); objectDownList_1c.Count > 0 && i > 0; i-- )
			{
				//オブジェクトを生成するリストのランダムナンバー
				int RandNum = Random.Range( 0, objectDownList_1c.Count );
				
				//小さくしたり、大きくしたりする
				float scale = Random.Range( 0.8f, 1.1f );

				//プレハブの取得(一本の木)
				GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "1/DownObject_1_" + 1 ) );
				
				// The loop runs 1 or 2 times, since Random.Range(1, 3) excludes 3, and stops early
				// when anchors run out; each used anchor is removed, so no two trees share one.
				InsOb.transform.parent = objectDownList_1c[RandNum].transform;
				InsOb.transform.localPosition = InsPos;
				// The float Random.Range gives a scale from 0.8 to 1.1, applied to x and y only.
				InsOb.transform.localScale = new Vector3( scale, scale, 1f );

				
				objectDownList_1c.RemoveAt( RandNum );
			}
		} 
		else 
		{
			//		生成する量を決める
			for( int i = Random.Range ( 1 , 4 ); objectDownList_2c.Count > 0 && i > 0; i-- )
			{
				//オブジェクトを生成するリストのランダムナンバー
				int RandNum = Random.Range( 0, objectDownList_2c.Count );
				
				//小さくしたり、大きくしたりする
				float scale = Random.Range( 0.8f, 1.1f );
				
				//プレハブの取得
				GameObject InsOb = (GameObject)Instantiate (Resources.Load ( 
					MAP_PATH + InsName[Random.Range(0,InsName.Count)] ) );
				
				// When the anchor entry is null, the object stays a root object, so its local
				// position is its world position.
				if (objectDownList_2c[RandNum] != null) {
					InsOb.transform.parent = objectDownList_2c [RandNum].transform;
				}
				InsOb.transform.localPosition = InsPos;
				InsOb.transform.localScale = new Vector3( scale, scale, 1f );
				
				// The entry is removed even when it is null, so the loop still moves toward an
				// empty list.
				objectDownList_2c.RemoveAt( RandNum );
			}
		}
	}

	//1-6, 1-7のとき
	private void SetObjectMap2()
	{
		// Places 1 to 3 copies of map 2's single prefab on distinct random anchors, each with a
		// random scale; with only 2 anchors and a roll of 3, just 2 are placed.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f );
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_2c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_2c.Count );
			
			//小さくしたり、大きくしたりする
			float scale = Random.Range( 0.8f, 1.1f );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "2/DownObject_2_" + 1 ) );
			
			InsOb.transform.parent = objectDownList_2c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			InsOb.transform.localScale = new Vector3( scale, scale, 1f );
			
			objectDownList_2c.RemoveAt( RandNum );
		}
	}
	
	//1-9, 1-10のとき
	private void SetObjectMap3()
	{
		// Works like SetObjectMap2 but loads map 3's prefab.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f );
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_2c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_2c.Count );
			
			//小さくしたり、大きくしたりする
			float scale = Random.Range( 0.8f, 1.1f );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "3/DownObject_2_" + 1 ) );
			
			InsOb.transform.parent = objectDownList_2c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			InsOb.transform.localScale = new Vector3( scale, scale, 1f );
			
			objectDownList_2c.RemoveAt( RandNum );
		}
	}


	//1-9, 1-10のとき
	private void SetObjectMap5()
	{
		// Places 1 to 3 prefabs on distinct down-list-1 anchors, each picked from numbers 2 to 5
		// because the int max 6 is excluded; no scale is applied.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f );  
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_1c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_1c.Count );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "5/DownObject_1_" + Random.Range( 2 , 6 ) ) );
			
			InsOb.transform.parent = objectDownList_1c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			
			objectDownList_1c.RemoveAt( RandNum );
		}
	}
	
	//1-9, 1-10のとき
	private void SetObjectMap6()
	{
		// The same pattern, with prefab numbers 1 to 8.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f );          
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_1c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_1c.Count );

			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "6/DownObject_1_" + Random.Range( 1 , 9 )  ) );
			
			InsOb.transform.parent = objectDownList_1c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			
			objectDownList_1c.RemoveAt( RandNum );
		}
	}
	
	//1-9, 1-10のとき
	private void SetObjectMap7()
	{
		// The same pattern, with prefab numbers 1 or 2.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f ); 
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_1c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_1c.Count );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "7/DownObject_1_" + Random.Range( 1 , 3 ) ) );
			
			InsOb.transform.parent = objectDownList_1c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			
			objectDownList_1c.RemoveAt( RandNum );
		}
	}
	
	//1-9, 1-10のとき
	private void SetObjectMap9()
	{
		// The same pattern, with prefab numbers 1 to 3.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f ); 
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 4 ); objectDownList_1c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_1c.Count );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "9/DownObject_1_" + Random.Range( 1 , 4 ) ) );
			
			InsOb.transform.parent = objectDownList_1c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			
			objectDownList_1c.RemoveAt( RandNum );
		}
	}

	//ハザード前宣言
	private void SetObjectMap10()
	{
		// Random.Range(1, 2) always returns 1, so exactly one prefab 1 is placed if an anchor
		// exists.
		Vector3 InsPos = new Vector3( 0.0f, 0.0f, 0.1f ); 
		
		//		生成する量を決める
		for( int i = Random.Range ( 1 , 2 ); objectDownList_1c.Count > 0 && i > 0; i-- )
		{
			//オブジェクトを生成するリストのランダムナンバー
			int RandNum = Random.Range( 0, objectDownList_1c.Count );
			
			//プレハブの取得
			GameObject InsOb = (GameObject)Instantiate (Resources.Load ( MAP_PATH + "10/DownObject_1_" + 1 ) );
			
			InsOb.transform.parent = objectDownList_1c[RandNum].transform;
			InsOb.transform.localPosition = InsPos;
			
			objectDownList_1c.RemoveAt( RandNum );
		}

		//ハザード後のオブジェクト
		int RandMax = 4;

		//1～max-1のランダムな数列
		List<int> list = new List<int>{2,3,4,5,6,7};

		int RandValue, RandObjectNum;

		GameObject _Ins;

		//1レイヤー上
		while(objectDownList_2c.Count > 0)
		{
			// Every remaining down-list-2 anchor gets a prefab numbered 2 to 7; each drawn number
			// is removed from list, so no number repeats within one call.
			RandValue = Random.Range(0, objectDownList_2c.Count);
			RandObjectNum = Random.Range(0, list.Count);

			//デバッグ出力
			Debug.Log("生成するオブジェクトナンバー" + RandObjectNum);

			_Ins = (GameObject)Instantiate(
				Resources.Load ( MAP_PATH + "10/DownObject_1_" + list[RandObjectNum]));

			list.RemoveAt(RandObjectNum);

			_Ins.transform.parent = objectDownList_2c[RandValue].transform;
			_Ins.transform.localPosition = InsPos;
			
			objectDownList_2c.RemoveAt(RandValue);

			Debug.Log("下のオブジェクトを生成しました");
		}
	}

	//RivalMap使わないやつ全部初期化
	private void RivalMapInitization()
	{
		// Each rival object may be unassigned, so each one is checked before it is hidden.
		if (rivalObject_Map1 != null) {
			rivalObject_Map1.SetActive (false);
		}
		
		if (rivalObject_Map2 != null) {
			rivalObject_Map2.SetActive (false);
		}
		
		if (rivalObject_Map3 != null) {
			rivalObject_Map3.SetActive (false);
		}
		
		if (rivalObject_Map4 != null) {
			rivalObject_Map4.SetActive (false);
		}
		
		if (rivalObject_Map5 != null) {
			rivalObject_Map5.SetActive (false);
		}
	}

	private void SetRivalMap(int MapNo)
	{
		//rivalのマップを変えるやつ
		switch ( MapNo ) 
		{
		case 1:
			if (rivalObject_Map1 != null) {
				//map_1_rival を置きに行く
				rivalObject_Map1.SetActive (true);
			}
			break;
		case 2:
			if (rivalObject_Map2 != null) {
				//map_2_rival を置きに行く
				rivalObject_Map2.SetActive (true);
			}
			break;
		// Map 3 activates the fourth rival object and map 4 the third; numbers other than 1 to 5
		// activate none.
		case 3:
			if (rivalObject_Map4 != null) {
				//map_3_rival を置きに行く
				rivalObject_Map4.SetActive (true);
			}
			break;
		case 4:
			if (rivalObject_Map3 != null) {
				//map_4_rival を置きに行く
				rivalObject_Map3.SetActive (true);
			}
			break;
		case 5:
			if (rivalObject_Map5 != null) {
				//map_5_rival を置きに行く
				rivalObject_Map5.SetActive (true);
			}
			break;
		}
	}
}
