/*
 * Tracks daily one-hour bonus windows built from paired hour and minute lists. Every second,
 * CheckBonus rebuilds today's windows from the device clock. Windows already cleared (per
 * DEFINE_BONUS_LAST) or already over move to later days, and bonusFlg is set when the current time
 * falls inside one. CheckBonus then updates the sea display and the hour and minute text with the
 * time left or the time until the next window. BonusDialog reads the nextHour, nextMinute and
 * errorFlg values set here.
 */
using UnityEngine;
using System;

public class BonusTime : MonoBehaviour {

	/// <summary>
	/// Index i in both lists forms one start time, so bonusMinuteList needs at least as many
	/// entries as bonusHourList.
	/// </summary>
	[SerializeField]
	private	int[]			bonusHourList;
	[SerializeField]
	private	int[]			bonusMinuteList;
	private	DateTime[]		bonusTime;				//	ボーナス時間
	public	bool			bonusFlg;				//	現在ボーナスかどうか


	[SerializeField]
	private	GameObject	seaObject;
	[SerializeField]
	private	TextMesh	hourText;
	[SerializeField]
	private	TextMesh	minuteText;
	[SerializeField]
	private	TextMesh	colonText;
	[SerializeField]
	private	tk2dSprite	frame;

	private DateTime		nowTime;

	private	float			intervalTime;
	private	float			colonTime;


	public	bool			errorFlg;

	public	int				nextHour;
	public	int				nextMinute;


	void Start () {

		// The window array is sized once, from the hour list.
		bonusTime = new DateTime[bonusHourList.Length];

		CheckBonus();

	}
	
	void FixedUpdate () {
	
		intervalTime += Time.deltaTime;
		//	ボーナスの時間を計り、文言を変化させる
		if (intervalTime >= 1.0f) {
			intervalTime = 0.0f;
			CheckBonus();	
		}

		//	コロンの点滅
		colonTime += Time.deltaTime;
		if (colonTime >= 0.5f) {
			colonTime = 0;
			// Toggling every 0.5 seconds blinks the colon once per second.
			colonText.renderer.enabled = !colonText.renderer.enabled;
		}

	}

	void CheckBonus () {

		//	現在の時間取得
		nowTime = DateTime.Now;


		//	+2000年以下は、時計を設定した状態
		if (nowTime.Year < 2000 ) {

			// A year below 2000 counts as an unset clock: no windows are computed, and both text
			// fields show 99.
			errorFlg = true;

			Debug.Log("Error!!");

		}else{
			errorFlg = false;

			//	現時点のボーナス時間を格納
			for (int i=0; i<bonusTime.Length; i++) {

				//	例）13：00
				bonusTime[i] = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, bonusHourList[i], bonusMinuteList[i], 0);

				//	前回クリア時間つまり、以前ナスのクリア時間を取得
				DateTime prevTime = DateTime.Parse(PlayerPrefs.GetString("DEFINE_BONUS_LAST", DateTime.MinValue.ToString()));

				//	もし現在の時間が以前クリアした時間より遅ければクリアした時間に添付したボーナスを捨てる
				if (nowTime < prevTime) {
					//	現在の時間と以前のクリアタイムとの時間差
					TimeSpan timeDiff = DateTime.Parse(PlayerPrefs.GetString("DEFINE_BONUS_LAST", DateTime.MinValue.ToString())) - nowTime;

					//	ボーナス時間を以前のクリアタイムから添付して捨てる
					bonusTime[i] = bonusTime[i].Add(timeDiff);
				}

				//	1時間後を取得
				DateTime endTime = bonusTime[i].AddHours(1);

				//	クリアしていた場合
				if (prevTime >= bonusTime[i] && prevTime < endTime) {

					// A window that contains the last clear time moves 99 days ahead. It is then
					// never current, and CheckAtoTime picks it only if no other window is sooner.
					bonusTime[i] = bonusTime[i].AddDays(99);

				}else if (endTime <= nowTime) {
					//	もしエリアのボーナス時間が今より過ぎていたら（例：現在 15:00 + bonusｈｏｕｒ[i] = 13:00）ボーナス時間を明日にする
					bonusTime[i] = bonusTime[i].AddDays(1);
				}

			}

			// Every window now starts today or later; for example, at 15:00 a 13:00 window has
			// become 13:00 tomorrow. Only a window that contains the current time sets the flag.
			bonusFlg = false;

			//	現時点のボーナス時間を取得
			for (int i=0; i<bonusTime.Length; i++) {

				//	1時間加算
				DateTime endTime = bonusTime[i].AddHours(1);
				//  指定のボーナスフレーム内であればボーナスが存在する為、true
				//	bonusTime が現在の時間を超えたらフラグをたて
				//	bonusTime　+ 1 が現在時間を超えたらフラグを折る
				if (nowTime >= bonusTime[i] && nowTime < endTime) {

					Debug.Log("nowBonus" + bonusTime[i].Hour);
					bonusFlg = true;
					break;
				}
			}

		}


		//	時計が不正な場合
		if (errorFlg) {
			//	背景を変更
			frame.SetSprite("sea_ato");
			//	ボーナス海を非表示
			seaObject.SetActive(false);
			//	文章を変更
			hourText.text = "99";
			minuteText.text = "99";
		} else if (bonusFlg) {

			//	背景を変更
			frame.SetSprite("sea_nokori");
			//	ボーナス海を表示
			seaObject.SetActive(true);
			//	文章を変更
			TimeSpan nokori = CheckNokoriTime();
			// Inside a window less than an hour remains, so Hours is 0. For example, a 13:00
			// window checked at 13:20 shows 00:40.
			hourText.text = nokori.Hours.ToString("D2");
			minuteText.text = nokori.Minutes.ToString("D2");

		} else {

			//	背景を変更
			frame.SetSprite("sea_ato");
			//	ボーナス海を非表示
			seaObject.SetActive(false);
			//	文章を変更
			TimeSpan ato = CheckAtoTime();

			double	time_ato	=	ato.TotalHours;
			// Hours until the next window are capped at 99 to fit two digits. For example, 2 hours
			// 35 minutes ahead shows 02:35.
			if(time_ato	>	99)	time_ato	=	99;

			int hour	=	(int)time_ato;
			hourText.text = hour.ToString("D2");
			minuteText.text = ato.Minutes.ToString("D2");

		}

	}

	//	現在残り何分か
	TimeSpan CheckNokoriTime () {

		// MinValue would remain only if no window matched. The method is called only when bonusFlg
		// is set, so a match exists.
		DateTime nokori = DateTime.MinValue;

		//	残り時間を計る
		for (int i = 0; i < bonusTime.Length; i++) {

			if (nowTime >= bonusTime[i] && nowTime < bonusTime[i].AddHours(1)) {
				//	時を格納
				nokori = bonusTime[i];
				break;
			}
		}

		//	1時間加算
		nokori = nokori.AddHours(1);

		//	検査する時間と現在時間の差を格納
		TimeSpan nokoriTime = nokori - nowTime;

		return nokoriTime;

	}

	//	検査する時間と現在時間の差を格納
	TimeSpan CheckAtoTime () {

		// The large start value lets the first window win the first comparison. The earliest start
		// is kept, along with its hour and its configured minute.
		double hours = 999999999.0;
		TimeSpan nokoriTime = new TimeSpan(0, 0, 0);

		for (int i = 0; i < bonusTime.Length; i++) {
			//	検査する時間と現在時間の差を格納
			TimeSpan atoTime = bonusTime[i] - nowTime;
			//	検査する時間と現在時間の差を格納（。いちばん最新）
			if (hours > atoTime.TotalHours){
				hours = atoTime.TotalHours;
				nokoriTime = atoTime;
				nextHour = bonusTime[i].Hour;
				nextMinute = bonusMinuteList[i];
			}

		}
		return nokoriTime;
	}

}
