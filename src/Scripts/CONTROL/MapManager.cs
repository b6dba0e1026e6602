/*
 * Builds a side-scrolling course at run time by loading map part prefabs from Resources and
 * placing them one after another along the x axis, under one parent object. Start reads the
 * selected area and stage from PlayerPrefs and picks one of three modes. Endless mode loads four
 * pools of parts and draws from them at random. Bonus mode loads one pool and draws from it
 * without repeats, then ends with a fixed last part. Normal mode loads one fixed sequence. Update
 * watches how far the player and rival have run and calls CreateEndlessMap to add the next part.
 * CreateEndlessMap in turn passes edge state and background art from part to part through
 * SetBackGroundMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapManager : MonoBehaviour
{
	/// <summary>
	/// Horizontal spacing between consecutive parts. It is used both to place a new part (index
	/// times width) and to turn a runner's x position back into a part index in Update.
	/// </summary>
	const	float	MAP_WIDTH = 133.35f;

	private const string GOOLE_G	= "StageMapG";
	private const string GOOLE_GR	= "StageMapGr";
	/// <summary>
	/// Resources folder prefix that every list entry below is appended to before loading.
	/// </summary>
	private const string STAGE_NORMAL_NAME = "StageMapParts/";

	/// <summary>
	/// In normal mode Start overwrites this with the row of StageMapList chosen from the saved area
	/// and stage, so the Inspector value only matters before Start runs.
	/// </summary>
	[SerializeField]
	int StageNum;			//格納するステージ数

	/// <summary>
	/// Holds the loaded prefabs for the normal stage sequence in normal mode, and the easy random
	/// pool in endless mode. Which one depends on the branch taken in Start.
	/// </summary>
	private MapParts[]	MapeasyParsList;				//作成するステージのリスト
	/// <summary>
	/// Hard random pool for endless mode, filled from EndlessHardMapList; it stays null in the
	/// other modes.
	/// </summary>
	private MapParts[]	MaphardParsList;				//エンドレス用

	/// <summary>
	/// Endless pool drawn from on every part index that is a multiple of 5, filled from
	/// EndlessChilkMapList.
	/// </summary>
	private MapParts[]	MapParsList_Chalk;				//エンドレス用チョーク
	/// <summary>
	/// Parts appended in a fixed run after certain endless parts by ComboStage; CreateEndlessMap
	/// reaches this array for any which value other than 0 to 3.
	/// </summary>
	private MapParts[]	MapPartsList_Combo;				//エンドレス用コンボ

	/// <summary>
	/// Bonus mode pool. Entry 0 is the first part, the last entry is placed at part index 10, and
	/// the rest are drawn at random.
	/// </summary>
	private MapParts[]	BonusPartsList;					//ボーナスステージ用リスト
	/// <summary>
	/// Bonus parts already drawn, checked so that the random draw in Update avoids repeating a
	/// part.
	/// </summary>
	private List<MapParts>	usedmap;

	/// <summary>
	/// Both edge arrays are sized to the normal stage's part count in Start.
	/// </summary>
	bool[] EdgeRightCheak;
	bool[] EdgeLeftCheak;

	public GameObject camera_object;
	public Player		player;		//プレイヤー
	public Rival		rival;		//ライバル
	/// <summary>
	/// Index of the part the player currently stands in, recomputed every frame in Update by
	/// truncating x / MAP_WIDTH.
	/// </summary>
	public int PlayerIndexPosition;
	public int RivalIndexPosition;
	/// <summary>
	/// Every created part is parented here, and its world position is the x origin of the course.
	/// </summary>
	public GameObject EndlessMap;			// 親オブジェクト
	/// <summary>
	/// Number of parts created so far; it is also the index of the next part to place. Only
	/// CreateEndlessMap increments it, and it is never reset.
	/// </summary>
	private int	EndlessMapIndex;			//マップ数を数える用
	/// <summary>
	/// Area number passed to each part's SetBackGround. It is also used, minus one, as the index
	/// into collectionData.
	/// </summary>
	private int MapWordNo;				//マップワードの番号ゲット用

	/// <summary>
	/// One entry per area value; SetBackGroundMap reads entry MapWordNo-1, so the list must be at
	/// least as long as the largest MapWordNo in use.
	/// </summary>
	public	List<tk2dSpriteCollectionData>	collectionData;		//スプライトコレクション
	/// <summary>
	/// Most recently instantiated part. CreateEndlessMap sets it and SetBackGroundMap reads it
	/// right away, so the two must run in that order.
	/// </summary>
	private MapParts	map_parts;

	/// <summary>
	/// Set in Start when the saved area equals Define.AREA_ENDLESS; it is checked before bonusFlg
	/// in both Start and Update.
	/// </summary>
	private bool		endlessFlg;			//エンドレスフラグ
	private bool		bonusFlg;			//ボーナスフラグ
	private int			bonusIndex;			//ボーナスマップのインデックス
	
	/// <summary>
	/// Raised by CreateEndlessMap and cleared on the next Update, so it is true only from a part's
	/// creation until the following frame.
	/// </summary>
	private bool		setFlg;				//セットされたかどうか
	/// <summary>
	/// Set only in normal mode on stage 8. When it is set, each new part receives the rival
	/// reference.
	/// </summary>
	private bool		rivalFlg;			// ライバールを出すかどうか

	/// <summary>
	/// Easy pool names for endless mode. Index 0 is used only for the first endless part. The
	/// random draw in Update never picks index 0, and it folds indices 2 and 3 into index 1.
	/// </summary>
	private string[]	EndlessEasyMapList = new string[]{
		"StageMap0e",
		"StageMap1",
		"StageMap2",
		"StageMap3",
		"StageMap4",
		"StageMap5",
		"StageMap7",
		"StageMap9",
		"StageMap11",
		"StageMap12",
		"StageMap14",
		"StageMap15",
		"StageMap16",
		"StageMap17",
		"StageMap18",
		"StageMap19",
		"StageMap20",
		"StageMap21",
		"StageMap22",
		"StageMap26",
		"StageMap27",
		"StageMap28",
		"StageMap35",
		"StageMap37",
		"StageMap44",
		"StageMap45",
		"StageMap47",
		"StageMap48",
		"StageMap49",
		"StageMap51",
		"StageMap53",
		"StageMap54",
		"StageMap56",
		"StageMap63",
		"StageMap64",
		"StageMap73",
		"StageMap74",
		"StageMap75",
		"StageMap76",
		"StageMap77",
		"StageMap78",
		"StageMap79",
		"StageMap80",
		"StageMap82",
		"StageMap84",
		"StageMap85",
		"StageMap86",
		"StageMap91",
		"StageMap96",
		"StageMap97",
		"StageMap98",
		"StageMap231",
		"StageMap230",
		"StageMap226",
		"StageMap225",
		"StageMap218",
		"StageMap215",
		"StageMap209",
		"StageMap191",
		"StageMap189",
		"StageMap186",
		"StageMap185",
		"StageMap183",
		"StageMap182",
		"StageMap181",
		"StageMap180",
		"StageMap178",
		"StageMap177",
		"StageMap176",
		"StageMap175",
		"StageMap174",
		"StageMap172",
		"StageMap171",
		"StageMap170",
		"StageMap169",
		"StageMap164",
		"StageMap163",
		"StageMap161",
		"StageMap160",
		"StageMap159",
		"StageMap155",
		"StageMap153",
		"StageMap151",
		"StageMap148",
		"StageMap146",
		"StageMap144",
		"StageMap138",
		"StageMap136",
		"StageMap134",
		"StageMap133",
		"StageMap132",
		"StageMap131",
		"StageMap130",
		"StageMap125",
		"StageMap124",
		"StageMap122",
		"StageMap120",
		"StageMap110",
		"StageMap98",
		"StageMapN_1",
		"StageMapN_2",
		"StageMapN_3",
		"StageMapN_4",
		"StageMapN_5",
		"StageMapN_6",
		"StageMapN_7",
	};
	
	/// <summary>
	/// Hard pool names for endless mode, picked from uniformly when the 40% roll in Update
	/// succeeds.
	/// </summary>
	private string[]	EndlessHardMapList = new string[]{
		"StageMap24",
		"StageMap25",
		"StageMap32",
		"StageMap33",
		"StageMap36",
		"StageMap65",
		"StageMap70",
		"StageMap72",
		"StageMap87",
		"StageMap93",
		
		"StageMap219",
		"StageMap220",
		"StageMap214",
		"StageMap213",
		"StageMap195",
		"StageMap187",
		"StageMap184",
		"StageMap179",
		"StageMap168",
		"StageMap167",
		"StageMap165",
		"StageMap158",
		"StageMap156",
		"StageMap154",
		"StageMap152",
		"StageMap150",
		"StageMap149",
		"StageMap147",
		"StageMap129",
		"StageMap128",
		"StageMap127",
		"StageMap126",
		"StageMap119",
		"StageMap111",
	};

	/// <summary>
	/// Endless names placed on every fifth part index, loaded into MapParsList_Chalk.
	/// </summary>
	private string[]	EndlessChilkMapList = new string[]{
		"StageMap9",
        "StageMap18",
        "StageMap22",
        "StageMap53",
        "StageMap56",
        "StageMap65",
        "StageMap72",
        "StageMap73",
        "StageMap78",
        "StageMap82",
        "StageMap86",
        "StageMap91",
        "StageMap93",
        "StageMap110",
        "StageMap132",
        "StageMap134",
        "StageMap144",
        "StageMap155",
	};
	
	/// <summary>
	/// Loaded in order into MapPartsList_Combo. ComboStage addresses these by position: index 0 and
	/// 1 form one run and index 2 forms another.
	/// </summary>
	private string[]	EndlessComboMapList = new string[]{
		"StageMap233_1",
        "StageMap233_2",
        "StageMap234_1",
	};

	/// <summary>
	/// Bonus names. The first entry is always placed first, the last entry is always placed at part
	/// index 10, and indices 1 to Length-2 form the random pool in between.
	/// </summary>
	private	string[]	BonusMapList = new string[]{//ボーナスで使うステージマップ
		"StageMap0b",
				"StageMapEvent1",
				"StageMapEvent2",
				"StageMapEvent3",
				"StageMapEvent4",
				"StageMapEvent5",
				"StageMapEvent6",
				"StageMapEvent7",
				"StageMapEvent8",
				"StageMapEvent9",
				"StageMapEvent10",
				"StageMapEvent11",
		
				"StageMapEvent13",
				"StageMapEvent14",
				"StageMapEvent15",
				"StageMapEvent16",
				"StageMapEvent17",
				"StageMapEvent18",
				"StageMapEvent19",
				"StageMapEvent20",
				"StageMapEvent21",
		
				"StageMapEvent23",
				"StageMapEvent24",
				"StageMapEvent25",
				"StageMapEvent26",
				"StageMapEvent27",
				"StageMapEvent28",
				"StageMapEvent29",
				"StageMapEvent30",
				"StageMapG",
	};

	/// <summary>
	/// Normal mode sequences. Start picks row (area-1)*8 + (stage-1), and Update places the row's
	/// entries strictly in order, one per part index. Rows have different lengths, and each row's
	/// length is also passed to player.SetReDistance.
	/// </summary>
	private string[][] StageMapList = new string[][]{
		new string[]{"StageMap0",
				"StageMapTuto1",
				"StageMapTuto2",
				"StageMapTuto3",
				"StageMapTuto4",
				"StageMapTuto5",
				"StageMapTuto6",
				"StageMapTuto7",
				"StageMapTuto8",
				"StageMapG"},//配列の長さをできれば統一したかった

		new string[]{"StageMap0",
				"StageMap1_1",
				"StageMap1",
				"StageMap2",
				"StageMap18",
				"StageMap1",
				"StageMap45_1",
				"StageMap47_2",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap2_1",
				"StageMap9",
				"StageMap7_2",
				"StageMap45",
				"StageMap1",
				"StageMap18",
				"StageMap7",
				"StageMap191",
				"StageMapN",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap1",
				"StageMap18_2",
				"StageMap18_3",
				"StageMap1",
				"StageMap2_2",
				"StageMap48",
				"StageMap28",
				"StageMapN",
				"StageMap174",
				"StageMap4_1",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap1",
				"StageMap2_3",
				"StageMapN",
				"StageMap3_2",
				"StageMap3_1",
				"StageMap1",
				"StageMap16_2",
				"StageMapN",
				"StageMapN",
				"StageMap18_2",
				"StageMap14_1",
				"StageMap14",
				"StageMap4_1",
				"StageMap148_1",
				"StageMap4",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap7_1",
				"StageMap1",
				"StageMap2_2",
				"StageMap160_1",
				"StageMap158",
				"StageMap159",
				"StageMap5",
				"StageMap211",
				"StageMap8",
				"StageMap1",
				"StageMap9_1",
				"StageMap6",
				"StageMap1",
				"StageMap10",
				"StageMapN",
				"StageMapN",
				"StageMapN",
				"StageMap1",
				"StageMap189",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap1",
				"StageMap2_4",
				"StageMap156",
				"StageMap183",
				"StageMap1",
				"StageMap9",
				"StageMap10_1",
				"StageMapN",
				"StageMapN",
				"StageMapN",
				"StageMap15",
				"StageMap1",
				"StageMap16_1",
				"StageMap18_3",
				"StageMap19",
				"StageMap1",
				"StageMapN",
				"StageMap1",
				"StageMap26",
				"StageMap24",
				"StageMap25",
				"StageMapN",
				"StageMapG"},

		new string[]{"StageMap0",
				"StageMap1",
				"StageMap14",
				"StageMap1",
				"StageMap14",
				"StageMap13",
				"StageMap1_2",
				"StageMap16",
				"StageMapN",
				"StageMapN",
				"StageMap18_4",
				"StageMap19",
				"StageMap17",
				"StageMap1",
				"StageMap79",
				"StageMap20",
				"StageMap21",
				"StageMapN",
				"StageMapN",
				"StageMap22",
				"StageMap23",
				"StageMap1_2",
				"StageMapG"},

		new string[]{"StageMap0r",
				"StageMap50",
				"StageMap51",
				"StageMap52_2",
				"StageMap52",
				"StageMap76",
				"StageMap53",
				"StageMap52",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap2_1",
				"StageMap53_1",
				"StageMap54",
				"StageMap52_1",
				"StageMap52_2",
				"StageMap188",
				"StageMap51_1",
				"StageMap52_3",
				"StageMap2_3",
				"StageMap73",
				"StageMap52_4",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap1",
				"StageMap75",
				"StageMap52",
				"StageMap51",
				"StageMap53",
				"StageMap1",
				"StageMap54_1",
				"StageMap56",
				"StageMap1",
				"StageMap52",
				"StageMap7_2",
				"StageMap1",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap57",
				"StageMap1",
				"StageMap58",
				"StageMap55",
				"StageMap53_2",
				"StageMap1",
				"StageMap54_2",
				"StageMap56_1",
				"StageMap60",
				"StageMap59",
				"StageMap52",
				"StageMap53",
				"StageMap54",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap2_4",
				"StageMap62_1",
				"StageMap52_5",
				"StageMap63",
				"StageMap55",
				"StageMap74_1",
				"StageMap52_6",
				"StageMap52",
				"StageMap60",
				"StageMap54",
				"StageMap53_4",
				"StageMap1",
				"StageMap52_7",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap53_1",
				"StageMap64",
				"StageMap66",
				"StageMap65",
				"StageMap54",
				"StageMap67",
				"StageMap63",
				"StageMap53_3",
				"StageMap70_1",
				"StageMap69",
				"StageMap68",
				"StageMap53",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap54_1",
				"StageMap51",
				"StageMap54_2",
				"StageMap1",
				"StageMap78",
				"StageMap73_1",
				"StageMap55",
				"StageMap74_1",
				"StageMap1",
				"StageMap132_1",
				"StageMap64",
				"StageMap74",
				"StageMap76",
				"StageMap77",
				"StageMap1",
				"StageMap54",
				"StageMap53_3",
				"StageMap52_1",
				"StageMapGr"},

		new string[]{"StageMap0r",
				"StageMap50",
				"StageMap61",
				"StageMap71",
				"StageMap2",
				"StageMap72",
				"StageMap61",
				"StageMap54",
				"StageMap56",
				"StageMap73",
				"StageMap70",
				"StageMap74",
				"StageMap67",
				"StageMap75",
				"StageMap52",
				"StageMapGr"},

		new string[]{"StageMap0s",
				"StageMap1",
				"StageMap97",
				"StageMap1",
				"StageMapN_1",
				"StageMapN",
				"StageMap125",
				"StageMap47",
				"StageMap1_3",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap126",
				"StageMap1",
				"StageMap124_1",
				"StageMapN",
				"StageMap130",
				"StageMap140_1",
				"StageMap142_1",
				"StageMap136_1",
				"StageMapN",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap130_1",
				"StageMap136_2",
				"StageMap214",
				"StageMap136_3",
				"StageMap133",
				"StageMap141_2",
				"StageMap140_2",
				"StageMap134_1",
				"StageMap138_1",
				"StageMap131_2",
				"StageMap131",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap200",
				"StageMap201",
				"StageMap202",
				"StageMap203",
				"StageMap204",
				"StageMap205",
				"StageMap138_2",
				"StageMap139",
				"StageMap141",
				"StageMap142_2",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap126_2",
				"StageMap127",
				"StageMap1",
				"StageMap128",
				"StageMap124",
				"StageMapN",
				"StageMap86_1",
				"StageMap129",
				"StageMap112_1",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap130_2",
				"StageMap124_3",
				"StageMap131_1",
				"StageMap132",
				"StageMap133_1",
				"StageMap134",
				"StageMap86",
				"StageMap126_1",
				"StageMap135",
				"StageMapN",
				"StageMap136",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap2",
				"StageMapN_2",
				"StageMap124",
				"StageMap137",
				"StageMap128_1",
				"StageMap138",
				"StageMapN",
				"StageMapN_4",
				"StageMap86_1",
				"StageMap139_1",
				"StageMap140",
				"StageMap183_1",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0s",
				"StageMap141_1",
				"StageMap77",
				"StageMap124",
				"StageMap142",
				"StageMapN",
				"StageMap143",
				"StageMap86",
				"StageMap144",
				"StageMap145",
				"StageMap146",
				"StageMap147",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap185",
				"StageMap175",
				"StageMap227",
				"StageMap229",
				"StageMap76",
				"StageMap180",
				"StageMap209",
				"StageMap160",
				"StageMap210_1",
				"StageMap210",
				"StageMap29",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMapN_3",
				"StageMap123",
				"StageMap120",
				"StageMapN_6",
				"StageMap226",
				"StageMap227_1",
				"StageMap228",
				"StageMap229_1",
				"StageMap192",
				"StageMap193",
				"StageMap194",
				"StageMap195",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap1",
				"StageMap44",
				"StageMapN",
				"StageMap70",
				"StageMap108_1",
				"StageMapN",
				"StageMap177",
				"StageMap222",
				"StageMap223",
				"StageMap224",
				"StageMap13",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap213",
				"StageMap79",
				"StageMap80",
				"StageMap81",
				"StageMap82",
				"StageMap83",
				"StageMap84",
				"StageMapN",
				"StageMap85",
				"StageMap86",
				"StageMap87",
				"StageMap88",
				"StageMapN",
				"StageMap66",
				"StageMap24",
				"StageMap178",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap1",
				"StageMap35",
				"StageMap36",
				"StageMap3",
				"StageMap37",
				"StageMap20",
				"StageMap39_1",
				"StageMap39_1",
				"StageMap40_1",
				"StageMap40",
				"StageMap43",
				"StageMap40",
				"StageMap46",
				"StageMap42",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap31",
				"StageMap220",
				"StageMap62",
				"StageMap82",
				"StageMap172",
				"StageMap159_1",
				"StageMap30",
				"StageMap161",
				"StageMapN_5",
				"StageMap168_1",
				"StageMap163",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap1",
				"StageMap33",
				"StageMapN",
				"StageMap4_1",
				"StageMap27",
				"StageMap7_1",
				"StageMap28_1",
				"StageMap1",
				"StageMap30",
				"StageMap7",
				"StageMap31",
				"StageMap1",
				"StageMapN",
				"StageMap3",
				"StageMap168",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0d",
				"StageMap46",
				"StageMap89",
				"StageMap6",
				"StageMap80",
				"StageMap1",
				"StageMap148",
				"StageMap40",
				"StageMap92",
				"StageMap28",
				"StageMap1",
				"StageMap94",
				"StageMapN",
				"StageMap83",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap95",
				"StageMap174",
				"StageMapN_1",
				"StageMap1",
				"StageMap44",
				"StageMap1",
				"StageMap96",
				"StageMap47_2",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap97",
				"StageMap98",
				"StageMap47_1",
				"StageMap99",
				"StageMap1",
				"StageMap4",
				"StageMap179",
				"StageMap177",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap1",
				"StageMap104",
				"StageMap18_2",
				"StageMap102",
				"StageMap103",
				"StageMap73_2",
				"StageMap117",
				"StageMap79",
				"StageMap46",
				"StageMap100_1",
				"StageMap101",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap105",
				"StageMap18_1",
				"StageMap106",
				"StageMap107",
				"StageMap108",
				"StageMapN",
				"StageMap109",
				"StageMap112_3",
				"StageMap2_3",
				"StageMapN_7",
				"StageMapN",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap110",
				"StageMap111",
				"StageMap112_2",
				"StageMap113",
				"StageMap101",
				"StageMap56",
				"StageMap106_1",
				"StageMap111_1",
				"StageMap148_1",
				"StageMap105_2",
				"StageMap148",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap114",
				"StageMap117",
				"StageMapN",
				"StageMap118",
				"StageMap119",
				"StageMap109_1",
				"StageMap164",
				"StageMap170",
				"StageMap116",
				"StageMapN",
				"StageMap33",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap18_1",
				"StageMAp121",
				"StageMap120",
				"StageMap10",
				"StageMap18_3",
				"StageMapN",
				"StageMap40_1",
				"StageMap56",
				"StageMap108_2",
				"StageMapN",
				"StageMapN",
				"StageMap25",
				"StageMap112",
				"StageMap100",
				"StageMap1",
				"StageMapG"},

		new string[]{"StageMap0c",
				"StageMap1",
				"StageMapN",
				"StageMap41",
				"StageMap39",
				"StageMap39",
				"StageMap42",
				"StageMap43",
				"StageMap40",
				"StageMap40",
				"StageMap43",
				"StageMap46",
				"StageMap46",
				"StageMapN",
				"StageMapG"},

		new string[]{"StageMap0",
				"Map6_1_1",
					"Map6_1_2",
					"Map6_1_3",
					"Map6_1_4",
					"Map6_1_5",
					"Map6_1_6",
					"Map6_1_7",
					"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_2_1",
					"Map6_2_2",
					"Map6_2_3",
					"Map6_2_4",
					"Map6_2_5",
					"Map6_2_6",
					"Map6_2_7",
					"Map6_2_8",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_3_1",
					"Map6_3_2",
					"Map6_3_3",
					"Map6_3_4",
					"Map6_3_5",
					"Map6_3_6",
					"Map6_3_7",
					"Map6_3_8",
					"Map6_3_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_4_1",
					"Map6_4_2",
					"Map6_4_3",
					"Map6_4_4",
					"Map6_4_5",
					"Map6_4_6",
					"Map6_4_7",
					"Map6_4_8",
					"Map6_4_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_5_1",
					"Map6_5_2",
					"Map6_5_3",
					"Map6_5_4",
					"Map6_5_5",
					"Map6_5_6",
					"Map6_5_7",
					"Map6_5_8",
					"Map6_5_9",
					"Map6_5_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_6_1",
					"Map6_6_2",
					"Map6_6_3",
					"Map6_6_4",
					"Map6_6_5",
					"Map6_6_6",
					"Map6_6_7",
					"Map6_6_8",
					"Map6_6_9",
					"Map6_6_10",
					"Map6_6_11",
					"Map6_6_12",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_7_1",
					"Map6_7_2",
					"Map6_7_3",
					"Map6_7_4",
					"Map6_7_5",
					"Map6_7_6",
					"Map6_7_7",
					"Map6_7_8",
					"Map6_7_9",
					"Map6_7_10",
					"Map6_7_11",
					"Map6_7_12",
					"Map6_7_13",
					"Map6_7_14",
					"Map6_7_15",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map6_8_1",
					"Map6_8_2",
					"Map6_8_3",
					"Map6_8_4",
					"Map6_8_5",
					"Map6_8_6",
					"Map6_8_7",
					"Map6_8_8",
					"Map6_8_9",
					"Map6_8_10",
					"Map6_8_11",
					"Map6_8_12",
					"Map6_8_13",
					"Map6_8_14",
					"Map6_8_15",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_1_1",
					"Map7_1_2",
					"Map7_1_3",
					"Map7_1_4",
					"Map7_1_5",
					"Map7_1_6",
					"Map7_1_7",
					"Map7_1_8",
					"Map7_1_9",
				"StageMapG"},
		
		new string[]{"StageMap0",
				"Map7_2_1",
					"Map7_2_2",
					"Map7_2_3",
					"Map7_2_4",
					"Map7_2_5",
					"Map7_2_6",
					"Map7_2_7",
					"Map7_2_8",
					"Map7_2_9",
					"Map7_2_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_3_1",
					"Map7_3_2",
					"Map7_3_3",
					"Map7_3_4",
					"Map7_3_5",
					"Map7_3_6",
					"Map7_3_7",
					"Map7_3_8",
					"Map7_3_9",
					"Map7_3_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_4_1",
					"Map7_4_2",
					"Map7_4_3",
					"Map7_4_4",
					"Map7_4_5",
					"Map7_4_6",
					"Map7_4_7",
					"Map7_4_8",
					"Map7_4_9",
					"Map7_4_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_5_1",
					"Map7_5_2",
					"Map7_5_3",
					"Map7_5_4",
					"Map7_5_5",
					"Map7_5_6",
					"Map7_5_7",
					"Map7_5_8",
					"Map7_5_9",
					"Map7_5_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_6_1",
					"Map7_6_2",
					"Map7_6_3",
					"Map7_6_4",
					"Map7_6_5",
					"Map7_6_6",
					"Map7_6_7",
					"Map7_6_8",
					"Map7_6_9",
					"Map7_6_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_7_1",
					"Map7_7_2",
					"Map7_7_3",
					"Map7_7_4",
					"Map7_7_5",
					"Map7_7_6",
					"Map7_7_7",
					"Map7_7_8",
					"Map7_7_9",
					"Map7_7_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map7_8_1",
					"Map7_8_2",
					"Map7_8_3",
					"Map7_8_4",
					"Map7_8_5",
					"Map7_8_6",
					"Map7_8_7",
					"Map7_8_8",
					"Map7_8_9",
					"Map7_8_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_1_1",
					"Map8_1_2",
					"Map8_1_3",
					"Map8_1_4",
					"Map8_1_5",
					"Map8_1_6",
					"Map8_1_7",
					"Map8_1_8",
					"Map8_1_9",
				"Map8_1_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_2_1",
					"Map8_2_2",
					"Map8_2_3",
					"Map8_2_4",
					"Map8_2_5",
					"Map8_2_6",
					"Map8_2_7",
					"Map8_2_8",
					"Map8_2_9",
				"Map8_2_10",
				"Map8_2_11",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_3_1",
					"Map8_3_2",
					"Map8_3_3",
					"Map8_3_4",
					"Map8_3_5",
					"Map8_3_6",
					"Map8_3_7",
					"Map8_3_8",
					"Map8_3_9",
					"Map8_3_10",
					"Map8_3_11",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_4_1",
					"Map8_4_2",
					"Map8_4_3",
					"Map8_4_4",
					"Map8_4_5",
					"Map8_4_6",
					"Map8_4_7",
					"Map8_4_8",
					"Map8_4_9",
					"Map8_4_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_5_1",
					"Map8_5_2",
					"Map8_5_3",
					"Map8_5_4",
					"Map8_5_5",
					"Map8_5_6",
					"Map8_5_7",
					"Map8_5_8",
					"Map8_5_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_6_1",
					"Map8_6_2",
					"Map8_6_3",
					"Map8_6_4",
					"Map8_6_5",
					"Map8_6_6",
					"Map8_6_7",
					"Map8_6_8",
					"Map8_6_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_7_1",
					"Map8_7_2",
					"Map8_7_3",
					"Map8_7_4",
					"Map8_7_5",
					"Map8_7_6",
					"Map8_7_7",
					"Map8_7_8",
					"Map8_7_9",
				"Map8_7_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map8_8_1",
					"Map8_8_2",
					"Map8_8_3",
					"Map8_8_4",
					"Map8_8_5",
					"Map8_8_6",
					"Map8_8_7",
					"Map8_8_8",
					"Map8_8_9",
					"Map8_8_10",
					"Map8_8_11",
					"Map8_8_12",
					"Map8_8_13",
					"Map8_8_14",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_1_1",
					"Map11_1_2",
					"Map11_1_3",
					"Map11_1_4",
					"Map11_1_5",
					"Map11_1_6",
					"Map11_1_7",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_2_1",
					"Map11_2_2",
					"Map11_2_3",
					"Map11_2_4",
					"Map11_2_5",
					"Map11_2_6",
					"Map11_2_7",
					"Map11_2_8",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_3_1",
					"Map11_3_2",
					"Map11_3_3",
					"Map11_3_4",
					"Map11_3_5",
					"Map11_3_6",
					"Map11_3_7",
					"Map11_3_8",
					"Map11_3_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_4_1",
					"Map11_4_2",
					"Map11_4_3",
					"Map11_4_4",
					"Map11_4_5",
					"Map11_4_6",
					"Map11_4_7",
					"Map11_4_8",
					"Map11_4_9",
					"Map11_4_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_5_1",
					"Map11_5_2",
					"Map11_5_3",
					"Map11_5_4",
					"Map11_5_5",
					"Map11_5_6",
					"Map11_5_7",
					"Map11_5_8",
					"Map11_5_9",
					"Map11_5_10",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_6_1",
					"Map11_6_2",
					"Map11_6_3",
					"Map11_6_4",
					"Map11_6_5",
					"Map11_6_6",
					"Map11_6_7",
					"Map11_6_8",
					"Map11_6_9",
					"Map11_6_10",
					"Map11_6_11",
					"Map11_6_12",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_7_1",
					"Map11_7_2",
					"Map11_7_3",
					"Map11_7_4",
					"Map11_7_5",
					"Map11_7_6",
					"Map11_7_7",
					"Map11_7_8",
					"Map11_7_9",
					"Map11_7_10",
				"Map11_7_11",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map11_8_1",
					"Map11_8_2",
					"Map11_8_3",
					"Map11_8_4",
					"Map11_8_5",
					"Map11_8_6",
					"Map11_8_7",
					"Map11_8_8",
					"Map11_8_9",
					"Map11_8_10",
					"Map11_8_11",
					"Map11_8_12",
					"Map11_8_13",
					"Map11_8_14",
					"Map11_8_15",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_1_1",
					"Map10_1_2",
					"Map10_1_3",
					"Map10_1_4",
					"Map10_1_5",
					"Map10_1_6",
					"Map10_1_7",
					"Map10_1_8",
					"Map10_1_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_2_1",
					"Map10_2_2",
					"Map10_2_3",
					"Map10_2_4",
					"Map10_2_5",
					"Map10_2_6",
					"Map10_2_7",
					"Map10_2_8",
					"Map10_2_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_3_1",
					"Map10_3_2",
					"Map10_3_3",
					"Map10_3_4",
					"Map10_3_5",
					"Map10_3_6",
					"Map10_3_7",
					"Map10_3_8",
					"Map10_3_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_4_1",
					"Map10_4_2",
					"Map10_4_3",
					"Map10_4_4",
					"Map10_4_5",
					"Map10_4_6",
					"Map10_4_7",
					"Map10_4_8",
					"Map10_4_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_5_1",
					"Map10_5_2",
					"Map10_5_3",
					"Map10_5_4",
					"Map10_5_5",
					"Map10_5_6",
					"Map10_5_7",
					"Map10_5_8",
					"Map10_5_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_6_1",
					"Map10_6_2",
					"Map10_6_3",
					"Map10_6_4",
					"Map10_6_5",
					"Map10_6_6",
					"Map10_6_7",
					"Map10_6_8",
					"Map10_6_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_7_1",
					"Map10_7_2",
					"Map10_7_3",
					"Map10_7_4",
					"Map10_7_5",
					"Map10_7_6",
					"Map10_7_7",
					"Map10_7_8",
					"Map10_7_9",
				"StageMapG"},
					
		new string[]{"StageMap0",
				"Map10_8_1",
					"Map10_8_2",
					"Map10_8_3",
					"Map10_8_4",
					"Map10_8_5",
					"Map10_8_6",
					"Map10_8_7",
					"Map10_8_8",
					"Map10_8_9",
					"Map10_8_10",
				"StageMapG"},
	};

	/// <summary>
	/// True until the first endless part is made, so endless mode always opens with easy pool entry
	/// 0.
	/// </summary>
	private bool	endlessStartFlg	= true;
	/// <summary>
	/// True until the first bonus part is made, so bonus mode always opens with BonusPartsList[0].
	/// </summary>
	private bool	bonusStartFlg	= true;
	/// <summary>
	/// Edge state carried from one part to the next by SetBackGroundMap; the first part receives
	/// true.
	/// </summary>
	private bool	edgeFlg			= true;
		
	/// <summary>
	/// Decides the mode from PlayerPrefs and loads every prefab that mode can place, so Update only
	/// instantiates and never loads. All of these lists must be filled before the first Update,
	/// because Update reads their lengths.
	/// </summary>
	void Start ()
	{
		string path	= STAGE_NORMAL_NAME;
		// Endless and bonus both compare the same saved area value, so at most one of them
		// matches. If neither matches, the value is treated as a normal area number.
		if( PlayerPrefs.GetInt( "SELECT_AREA", 0 ) == Define.AREA_ENDLESS )	endlessFlg	= true;		// エンドレスか通常か
		if( PlayerPrefs.GetInt( "SELECT_AREA", 0 ) == Define.AREA_BONUS )	bonusFlg	= true;		// ボーナスか通常か

		if( endlessFlg )
		{
			int i = 0;
			
			// set endless stage
			MapWordNo = Define.AREA_ENDLESS;// エンドレス用マップワード番号
			// Each array gets one slot per name and is filled in name order, so an index into a
			// name list is also an index into its loaded array.
			MapeasyParsList			= new MapParts[EndlessEasyMapList.Length];			//マップリストの初期化
			MaphardParsList			= new MapParts[EndlessHardMapList.Length];
			
			MapParsList_Chalk		= new MapParts[EndlessChilkMapList.Length];
			MapPartsList_Combo		= new MapParts[EndlessComboMapList.Length];

			// The rival is hidden in endless mode. Update still reads its transform, so its
			// position can still trigger part creation.
			rival.gameObject.SetActive( false );

			for( i = 0; i < MapeasyParsList.Length; i++ ){
				// If a name has no matching prefab, the slot holds null and the failure shows up
				// only when that index is instantiated.
				MapeasyParsList[i] = (MapParts)Resources.Load( path + EndlessEasyMapList[i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}

			for( i = 0; i < MaphardParsList.Length; i++ ){
				MaphardParsList[i] = (MapParts)Resources.Load( path + EndlessHardMapList[i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}

			for( i = 0; i < MapParsList_Chalk.Length; i++ ){
				MapParsList_Chalk[i] = (MapParts)Resources.Load( path + EndlessChilkMapList[i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}

			for( i = 0; i < MapPartsList_Combo.Length; i++ ){
				MapPartsList_Combo[i] = (MapParts)Resources.Load( path + EndlessComboMapList[i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}
		}
		else if( bonusFlg )// ボーナスの場合
		{
			int i = 0;
			// set bonusstage
			MapWordNo	= Define.AREA_BONUS;		// ボーナス用マップワード番号
			
			// Loaded in the same order as BonusMapList, which keeps the first and last positions
			// meaningful in Update.
			BonusPartsList = new MapParts[BonusMapList.Length];
			for( i  = 0; i < BonusPartsList.Length; i++ )
			{
				BonusPartsList[i] = (MapParts)Resources.Load( path + BonusMapList[i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}
			rival.gameObject.SetActive( false );
			
			// Created only in bonus mode, because only the bonus branch of Update reads or adds to
			// it.
			usedmap = new List<MapParts>();
			// Bonus mode places 11 parts in all, indices 0 to 10, which matches this fixed value.
			player.SetReDistance(11);
		}
		else
		{// 通常
			// set normal stage
			MapWordNo	= PlayerPrefs.GetInt( "SELECT_AREA", 0 );//マップワード番号
			
			// Rows are grouped eight per area. For example, area 2 stage 3 gives (2-1)*8 + (3-1) =
			// 10, which selects StageMapList[10]. An area of 0 or a stage of 0 gives a negative
			// row and fails on the next line.
			StageNum		= ((PlayerPrefs.GetInt( "SELECT_AREA", 0 )-1)*8)		//エリア番号8進数扱い
							+ (PlayerPrefs.GetInt( "SELECT_STAGE", 0 ) - 1);		//ステージ番号（エリア内で何番目のステージか）

			// Normal mode reuses the easy array to hold the selected row, one prefab per entry.
			MapeasyParsList			= new MapParts[StageMapList[StageNum].Length];			//マップリストの初期化
			
			// Both edge arrays get one flag per part of the chosen row.
			EdgeRightCheak			= new bool[StageMapList[StageNum].Length];
			EdgeLeftCheak			= new bool[StageMapList[StageNum].Length];

			for( int i=0; i<MapeasyParsList.Length; i++)
			{
				MapeasyParsList[i] = (MapParts)Resources.Load( path + StageMapList[StageNum][i], typeof(MapParts) );	//ゲームオブジェクトをロードして、格納	
			}

			// Passes the number of parts in the chosen row, for example 9 for a row of nine names.
			player.SetReDistance( MapeasyParsList.Length );

			// The rival appears only on stage 8 of an area. It is also the only case that sets
			// rivalFlg, so only those parts get a rival reference.
			if( PlayerPrefs.GetInt( "SELECT_STAGE", 0 ) == Define.STAGE_8 )
			{
				rival.gameObject.SetActive( true );
				// Within that stage, the town area additionally switches the rival to its small
				// form.
				if( MapWordNo == Define.AREA_TOWN )
				{
					rival.SetSmall();
				}
				rivalFlg = true;
			}
			else
			{
				rival.gameObject.SetActive( false );
			}
		}
	}
	
	/// <summary>
	/// Runs every frame. It creates at most one part per frame, so a new course fills up over its
	/// first frames.
	/// </summary>
	void Update ()
	{
		// Pressing S switches the time scale between normal speed and five times speed.
		if( Input.GetKeyDown( KeyCode.S ) )
		{
			if( Time.timeScale > 1 )	Time.timeScale = 1;
			else						Time.timeScale = 5;
		}

		// Clears the flag one frame after CreateEndlessMap set it.
		if( setFlg )
		{
			setFlg	= false;
		}

		// The int cast truncates toward zero. For example, x = 300 gives 300 / 133.35 ≈ 2.25, so
		// index 2; any x from -133.35 to 133.35 gives 0.
		PlayerIndexPosition = (int)(player.transform.localPosition.x/MAP_WIDTH);
		RivalIndexPosition  = (int)(rival.transform.localPosition.x/MAP_WIDTH);
		// A part is added while EndlessMapIndex <= runner index + 1, so parts always exist up to
		// one index past the runner who is furthest ahead. At the start (index 0 and then 1), this
		// holds on the first two frames, which places parts 0 and 1; part 2 waits until a runner
		// reaches x ≥ 133.35.
		if( EndlessMapIndex-1 <= PlayerIndexPosition || EndlessMapIndex-1 <= RivalIndexPosition )
		{
			if( endlessFlg )	// エンドレスで使うかどうか
			{
				// The first endless part is always easy pool entry 0, placed with the default
				// which = 2.
				if( endlessStartFlg )
				{
					endlessStartFlg = false;
					CreateEndlessMap( 0 );
				}
				else
				{	
					int kind = 0;
					int which = 0;
					int rnd = Random.Range( 0, 100 );
					// Multiples of 5 take priority over the random roll, so part indices 5, 10, 15
					// and so on always come from the chalk pool.
					if(EndlessMapIndex%5==0)
					{
						kind	= Random.Range( 0, MapParsList_Chalk.Length );
						which	= 0;
					}
					else if(rnd < 40)
					{
                        // Reached when rnd is 0 to 39, which is 40 of the 100 equally likely
                        // values. Range excludes its upper bound, so every hard entry can be
                        // chosen.
                        kind = Random.Range(0, MaphardParsList.Length);
                        Debug.Log("mapindex" + kind);
                        which = 1;
					}
					else
					{
					    // The lower bound of 1 keeps the opening part (index 0) out of the draw.
					    kind	= Random.Range( 1, MapeasyParsList.Length );
                        // Indices 2 and 3 are replaced by 1, so index 1 is three times as likely
                        // as each other index and indices 2 and 3 never appear here.
                        kind = (kind == 2 || kind == 3) ? 1 : kind;
                        which = 2;
					}


					//デバッグ用のフォロホールド
					if(Input.GetKey(KeyCode.Space))
					{
						// Holding Space overrides the random choice with easy pool index 2, a
						// value the random draw above never yields.
						kind = 2;
						which = 2;
					}

					// The returned name has "(Clone)" removed, so it can be compared directly with
					// prefab names.
					string mapname = CreateEndlessMap( kind, which );
					// After these two named parts, extra combo parts are placed right away. For
					// example, StageMap233 is followed by combo entries 0 and 1, each taking the
					// next part index.
					if(mapname == "StageMap233")
					{
						ComboStage(0,2);						
					}	
					else if(mapname == "StageMap234")
					{
						// Places only combo entry 2.
						ComboStage(2,1);
					}						
				}
			}
			else if( bonusFlg )// ボーナスの場合 作り方が通常と違うのでわけてあります
			{
				// The bonus course always opens with BonusPartsList[0]; which = 3 selects the
				// bonus array.
				if( bonusStartFlg )
				{
					bonusStartFlg = false;
					CreateEndlessMap( 0, 3 );
				}
				else// EndlessMapIndex==10の所に「聖域」を定義する
				{
					// Part index 10 is always the last bonus entry. Indices above 10 fall through
					// both branches, so the bonus course stops growing after 11 parts.
					if( EndlessMapIndex == 10 )
					{
						// Placed once, since EndlessMapIndex rises past 10 immediately after.
						CreateEndlessMap(  BonusPartsList.Length-1, 3 );
					}
					else if( EndlessMapIndex < 10 )
					{
						int kind;
						int count = 0;// whileの無限ループを防ぐために回数制限のカウントを持つ
						// Draws again while the choice was already used, giving up after 100
						// tries. If it gives up, the last draw is placed even if it repeats.
						do{
							// Range(1, Length-1) gives indices 1 to Length-2, leaving out both the
							// opening entry and the final entry.
							kind 	 = Random.Range( 1, BonusPartsList.Length-1 );
							count ++;
						}while( usedmap.Contains( BonusPartsList[kind] ) && count < 100);

						// The chosen part is recorded before it is created, so later draws treat
						// it as used.
						usedmap.Add( BonusPartsList[kind] );
						CreateEndlessMap( kind, 3 );
					}
				}
			}
			else// 通常ステージの場合
			{
				// Creates the next row entry in order until all entries are placed. After that,
				// the condition in Update stays true but nothing more is added.
				if( EndlessMapIndex < MapeasyParsList.Length )
				{
					CreateEndlessMap( EndlessMapIndex );
				}
			}
		}
	}
	
	/// <summary>
	/// Instantiates one part from the array selected by which, at the slot given by
	/// EndlessMapIndex. It then wires the part to the player (and rival), applies edge and
	/// background state, and advances the index. kind must be a valid index into the chosen array;
	/// the default which = 2 means the easy or normal array.
	/// </summary>
	string CreateEndlessMap( int kind, int which=2 )
	{
		// Starts from the parent's world position, so all parts line up relative to EndlessMap.
		Vector3 map_pos = EndlessMap.transform.position;
		// For example, at EndlessMapIndex 3 the part is placed 3 * 133.35 = 400.05 units right of
		// the parent.
		map_pos.x += MAP_WIDTH * EndlessMapIndex;

		// which selects the array: 3 is bonus, 2 is easy or normal, 1 is hard, 0 is chalk, and any
		// other value (ComboStage passes -1) is combo.
		if( which == 3)
		{
			map_parts = (MapParts)Instantiate( BonusPartsList[ kind ], map_pos, new Quaternion() );
		}
		else if (which == 2 )
		{
			map_parts = (MapParts)Instantiate( MapeasyParsList[ kind ], map_pos, new Quaternion() );
		}
        else if (which == 1)
        {
            map_parts = (MapParts)Instantiate(MaphardParsList[kind], map_pos, new Quaternion());
        }
        else if (which == 0)
        {
            map_parts = (MapParts)Instantiate(MapParsList_Chalk[kind], map_pos, new Quaternion());
        }
		else
		{
            map_parts = (MapParts)Instantiate(MapPartsList_Combo[kind], map_pos, new Quaternion());
		}

		// Each part receives the player reference, whatever the mode.
		map_parts.player = player;// プレーヤーの情報を格納する
		// The parent is set after positioning, and the spawn position was already given in world
		// space.
		map_parts.transform.parent = EndlessMap.transform;
		
		// Without rivalFlg the part's rival field is not assigned here.
		if( rivalFlg )
		{
			map_parts.rival = rival;
		}
		// Must run while map_parts still refers to the part just created and before the index
		// advances.
		SetBackGroundMap( EndlessMapIndex );
		// Advancing the index both moves the next spawn position and makes the distance check in
		// Update pass or fail.
		EndlessMapIndex++;
		setFlg = true;
		// The name with "(Clone)" removed lets Update recognise the parts that start a combo run.
		return map_parts.name.Replace("(Clone)",string.Empty);
	}
	/// <summary>
	/// Applies the shared edge state and the area background to map_parts. It relies on
	/// CreateEndlessMap having just set that field.
	/// </summary>
	void SetBackGroundMap( int index )
	{
		// The part is given the edge state left by the previous part, and its own resulting state
		// is read back for the next part, so the value links the parts in creation order.
		map_parts.SetEdge( edgeFlg );// edgeflgを引き渡して、毎回ステージのエッジの状態をチェックする
		edgeFlg = map_parts.GetEdge();
		
		// MapWordNo is 1-based here. For example, area 1 uses collectionData[0]. In endless and
		// bonus modes, the index is Define.AREA_ENDLESS - 1 or Define.AREA_BONUS - 1.
		map_parts.SetBackGround( MapWordNo, collectionData[ MapWordNo-1 ] );
	}
	
	/// <summary>
	/// Places count consecutive combo entries starting at index head. Each one takes the next part
	/// index, so a combo run is placed as a block directly after the part that triggered it.
	/// </summary>
	private void ComboStage(int head, int count)
	{
		// For example, head 0 and count 2 creates combo entries 0 and 1; head 2 and count 1
		// creates only entry 2.
		for(int i=head;i<count+head;i++)
		{
			CreateEndlessMap( i, -1 );
		}
	}
}
