/*
 * Awards and shows a 0–3 star rating on the result screen. Start hides every star object, reads
 * the selected area and stage from PlayerPrefs, and copies that stage's three score thresholds
 * into resultScore. A caller then passes the final score to SetStarInvoke(int, float). It counts
 * the stars, records the best count per stage in PlayerPrefs and, after the delay, runs the
 * parameterless overload that reveals that many stars. Start must run before the scoring call,
 * because the thresholds are only set there.
 */
using UnityEngine;

public class ResultStar : MonoBehaviour
{

	/// <summary>
	/// Star objects in display order. The reveal activates the first starNum of them, so an array
	/// with fewer than three entries shows fewer stars than were earned.
	/// </summary>
	[SerializeField]
	private GameObject[] starList;
	/// <summary>
	/// Star count from the latest score, 0 to 3. The scoring overload sets it and the reveal
	/// overload reads it later, which is why it is a field rather than a local.
	/// </summary>
	int starNum;
	/// <summary>
	/// This instance's copy of the selected stage's thresholds. Indexes 0, 1 and 2 hold the minimum
	/// scores for one, two and three stars.
	/// </summary>
	int[] resultScore;
	/// <summary>
	/// Area and stage as read in Start. They also form the PlayerPrefs key under which the best
	/// rating is stored.
	/// </summary>
	int area;
	int stage;

	/// <summary>
	/// Threshold tables named RESULT_area_stage cover areas 1–10 and stages 1–8. Each row is
	/// ascending, so a higher index demands a higher score. They are public static and mutable, so
	/// any code can change them for every later result screen.
	/// </summary>
	public static int[] RESULT_1_1 = {	40,	56,	72};
	public static int[] RESULT_1_2 = {	400,	500,	600};
	public static int[] RESULT_1_3 = {	225,	385,	485};
	public static int[] RESULT_1_4 = {	195,	273,	351};
	public static int[] RESULT_1_5 = {	270,	378,	486};
	public static int[] RESULT_1_6 = {	420,	588,	756};

	public static int[] RESULT_1_7 = {	230,	322,	414};
	public static int[] RESULT_1_8 = {	450,	630,	810};

	public static int[] RESULT_2_1 = {	235,	329,	423};
	public static int[] RESULT_2_2 = {	490,	686,	882};
	public static int[] RESULT_2_3 = {	350,	490,	630};
	public static int[] RESULT_2_4 = {	635,	889,	1143};
	public static int[] RESULT_2_5 = {	480,	672,	864};
	public static int[] RESULT_2_6 = {	510,	714,	918};
	public static int[] RESULT_2_7 = {	840,	1176,	1512};
	public static int[] RESULT_2_8 = {	900,	1260,	1620};

	public static int[] RESULT_3_1 = {	320,	448,	576};
	public static int[] RESULT_3_2 = {	535,	749,	963};
	public static int[] RESULT_3_3 = {	800,	1120,	1440};
	public static int[] RESULT_3_4 = {	900,	1260,	1620};
	public static int[] RESULT_3_5 = {	675,	945,	1215};
	public static int[] RESULT_3_6 = {	1000,	1400,	1800};
	public static int[] RESULT_3_7 = {	800,	1120,	1440};
	public static int[] RESULT_3_8 = {	830,	1162,	1494};

	public static int[] RESULT_4_1 = {	1190,	1666,	2142};
	public static int[] RESULT_4_2 = {	600,	840,	1080};
	public static int[] RESULT_4_3 = {	275,	385,	495};
	public static int[] RESULT_4_4 = {	950,	1330,	1710};
	public static int[] RESULT_4_5 = {	735,	1029,	1323};
	public static int[] RESULT_4_6 = {	505,	707,	909};
	public static int[] RESULT_4_7 = {	300,	420,	540};
	public static int[] RESULT_4_8 = {	450,	630,	810};

	public static int[] RESULT_5_1 = {	360,	504,	648};
	public static int[] RESULT_5_2 = {	445,	623,	801};
	public static int[] RESULT_5_3 = {	800,	1120,	1440};
	public static int[] RESULT_5_4 = {	400,	560,	720};
	public static int[] RESULT_5_5 = {	575,	805,	1035};
	public static int[] RESULT_5_6 = {	900,	1260,	1620};
	public static int[] RESULT_5_7 = {	475,	665,	855};
	public static int[] RESULT_5_8 = {	500,	700,	900};

	public static int[] RESULT_6_1 = {	225,	338,	451};
	public static int[] RESULT_6_2 = {	288,	433,	577};
	public static int[] RESULT_6_3 = {	268,	402,	536};
	public static int[] RESULT_6_4 = {	274,	411,	548};
	public static int[] RESULT_6_5 = {	394,	592,	789};
	public static int[] RESULT_6_6 = {	338,	507,	676};
	public static int[] RESULT_6_7 = {	196,	294,	392};
	public static int[] RESULT_6_8 = {	345,	517,	690};

	public static int[] RESULT_7_1 = {	306,	459,	612};
	public static int[] RESULT_7_2 = {	255,	383,	511};
	public static int[] RESULT_7_3 = {	456,	685,	913};
	public static int[] RESULT_7_4 = {	520,	781,	1041};
	public static int[] RESULT_7_5 = {	330,	496,	661};
	public static int[] RESULT_7_6 = {	488,	732,	976};
	public static int[] RESULT_7_7 = {	408,	612,	816};
	public static int[] RESULT_7_8 = {	450,	675,	900};

	public static int[] RESULT_8_1 = {	321,	482,	643};
	public static int[] RESULT_8_2 = {	404,	606,	808};
	public static int[] RESULT_8_3 = {	524,	786,	1048};
	public static int[] RESULT_8_4 = {	417,	626,	835};
	public static int[] RESULT_8_5 = {	564,	846,	1128};
	public static int[] RESULT_8_6 = {	401,	601,	802};
	public static int[] RESULT_8_7 = {	419,	629,	839};
	public static int[] RESULT_8_8 = {	533,	800,	1067};

	public static int[] RESULT_9_1 = {	223,	335,	447};
	public static int[] RESULT_9_2 = {	110,	165,	220};
	public static int[] RESULT_9_3 = {	185,	277,	370};
	public static int[] RESULT_9_4 = {	165,	248,	331};
	public static int[] RESULT_9_5 = {	251,	376,	502};
	public static int[] RESULT_9_6 = {	146,	219,	292};
	public static int[] RESULT_9_7 = {	369,	553,	738};
	public static int[] RESULT_9_8 = {	423,	635,	847};

	public static int[] RESULT_10_1 = {	514,	772,	1029};
	public static int[] RESULT_10_2 = {	453,	679,	906};
	public static int[] RESULT_10_3 = {	485,	728,	971};
	public static int[] RESULT_10_4 = {	517,	775,	1034};
	public static int[] RESULT_10_5 = {	382,	573,	764};
	public static int[] RESULT_10_6 = {	532,	799,	1065};
	public static int[] RESULT_10_7 = {	442,	663,	884};
	public static int[] RESULT_10_8 = {	671,	1006,	1342};

	/// <summary>
	/// Runs once when the component starts. Hiding the stars first means none is visible until the
	/// reveal activates the earned ones.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < starList.Length; i++) {
			starList [i].SetActive (false);
		}
		// Both keys are read without a default, so a missing key yields 0, which matches no branch
		// below.
		area = PlayerPrefs.GetInt ("SELECT_AREA");
		stage = PlayerPrefs.GetInt ("SELECT_STAGE");

		// Nested dispatch on area, then on stage, picks one table. Any pair outside area 1–10 and
		// stage 1–8 leaves resultScore unassigned.
		if (area == 1) {
			if (stage == 1) {
				// Clone gives this instance its own array, so nothing done to resultScore alters
				// the shared static table.
				resultScore = (int[])RESULT_1_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_1_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_1_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_1_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_1_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_1_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_1_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_1_8.Clone ();
			}
		} else if (area == 2) {
			if (stage == 1) {
				resultScore = (int[])RESULT_2_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_2_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_2_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_2_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_2_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_2_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_2_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_2_8.Clone ();
			}
		} else if (area == 3) {
			if (stage == 1) {
				resultScore = (int[])RESULT_3_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_3_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_3_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_3_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_3_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_3_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_3_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_3_8.Clone ();
			}
		} else if (area == 4) {
			if (stage == 1) {
				resultScore = (int[])RESULT_4_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_4_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_4_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_4_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_4_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_4_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_4_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_4_8.Clone ();
			}
		} else if (area == 5) {
			if (stage == 1) {
				resultScore = (int[])RESULT_5_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_5_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_5_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_5_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_5_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_5_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_5_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_5_8.Clone ();
			}
		} else if (area == 6) {
			if (stage == 1) {
				resultScore = (int[])RESULT_6_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_6_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_6_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_6_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_6_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_6_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_6_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_6_8.Clone ();
			}
		} else if (area == 7) {
			if (stage == 1) {
				resultScore = (int[])RESULT_7_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_7_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_7_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_7_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_7_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_7_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_7_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_7_8.Clone ();
			}
		} else if (area == 8) {
			if (stage == 1) {
				resultScore = (int[])RESULT_8_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_8_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_8_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_8_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_8_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_8_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_8_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_8_8.Clone ();
			}
		} else if (area == 9 ) {
			if (stage == 1) {
				resultScore = (int[])RESULT_9_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_9_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_9_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_9_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_9_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_9_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_9_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_9_8.Clone ();
			}
		} else if (area == 10 ) {
			if (stage == 1) {
				resultScore = (int[])RESULT_10_1.Clone ();
			} else if (stage == 2) {
				resultScore = (int[])RESULT_10_2.Clone ();
			} else if (stage == 3) {
				resultScore = (int[])RESULT_10_3.Clone ();
			} else if (stage == 4) {
				resultScore = (int[])RESULT_10_4.Clone ();
			} else if (stage == 5) {
				resultScore = (int[])RESULT_10_5.Clone ();
			} else if (stage == 6) {
				resultScore = (int[])RESULT_10_6.Clone ();
			} else if (stage == 7) {
				resultScore = (int[])RESULT_10_7.Clone ();
			} else if (stage == 8) {
				resultScore = (int[])RESULT_10_8.Clone ();
			}
		}
	}

	/// <summary>
	/// Checks thresholds from the highest down, so the first one met decides the count. Example
	/// with area 1 stage 1 thresholds 40, 56 and 72: score 60 fails 72 and meets 56, giving 2
	/// stars. Score 72 passes the &lt;= test exactly and gives 3. Score 39 gives 0.
	/// </summary>
	public void SetStarInvoke(int score,float delay=0) {
		if (resultScore [2] <= score) {
			starNum = 3;
		} else if (resultScore [1] <= score) {
			starNum = 2;
		} else if (resultScore [0] <= score) {
			starNum = 1;
		} else {
			starNum = 0;
		}
		// The stored best defaults to 0 when no rating has been saved yet. The key joins area and
		// stage, so area 3 stage 5 reads DEFINE_STAR_3_5.
		int beforeNum = PlayerPrefs.GetInt ("DEFINE_STAR_" + area + "_" + stage, 0);
		// Only a strictly better result is written, so replaying a stage never lowers the saved
		// rating, and a tie leaves it unchanged.
		if (beforeNum < starNum) {
			PlayerPrefs.SetInt ("DEFINE_STAR_" + area + "_" + stage, starNum);
		}
		// Invoke looks the method up by name and calls the parameterless overload below after
		// delay seconds. The stars therefore appear later than the rating is saved.
		Invoke ("SetStarInvoke",delay);
	}
		
	/// <summary>
	/// Reveal step: activates each star whose index is below starNum and pops it in. Stars at or
	/// above starNum stay hidden from Start.
	/// </summary>
	void SetStarInvoke() {
		for (int i = 0; i < starList.Length; i++) {
			if (i < starNum) {
				starList [i].SetActive (true);
				// ScaleFrom starts the star at local x and y scale zero and tweens it back to its
				// current scale over half a second with an overshooting ease. The star's scale in
				// the scene is therefore its final size.
				iTween.ScaleFrom (starList[ i ], iTween.Hash("x", 0,"y",0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			}
		}
	}
}
