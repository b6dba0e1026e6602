/*
 * Runs the race loop. Start sets the base run speed from the selected character, places the camera
 * and picks background music by area and stage. FixedUpdate pushes the player forward up to a
 * target speed and records the furthest x reached. It kills a player who drops more than CANBACK
 * behind that point and eases the camera after them. Escape and PauseButtonClick toggle the Pause
 * panel unless the result screen is showing. SpeedChange raises the speed limits one frame later,
 * using a saved level.
 */
using UnityEngine;
using System.Collections;

public class TouchAndMouse : MonoBehaviour {
	public bool SCROLL_FLG = false;
	public float SCROLL_SPEED = 0.3f;
	const float LINE_THICKNESS = 1.0f;
	const int STATE_NONE = 0;
	const int STATE_TOUCH = 1;

	const float RIVER_MOVE = -65;

	public const float CAMERAPOINTX = 10;
	public const float CANBACK = 50;

	float PlayerSpeed;
	float DefaultPlayerSpeed = 120;
	float DefaultPlayerMaxSpeed = 190;
	
	public Player player;
	public Rival rival;
	public GameObject playerOb;

	public ChalkLineManager chalk_line_manager;

	public Pause pause;
	public Result result;
	public CannonBt cannon_bt;

	public float CannonPowerSoundTime;

	float MaxXNow;

	void Start () {
		// Example: a speed stat of 10 gives a base speed of 100 + 10*3 = 130.
		DefaultPlayerSpeed = 100 + CharaStatus.StatusTable[PlayerPrefs.GetInt("SELECT_CHARA_DATA")].speed * 3;
		Time.timeScale = 1;
		Camera.main.transform.position = new Vector3 (player.transform.position.x-12, Camera.main.transform.position.y, Camera.main.transform.position.z);
		// MaxXNow starts at the spawn x, so the fall-behind check is measured from there until the
		// player moves further right.
		MaxXNow = player.transform.position.x;


		int area = PlayerPrefs.GetInt("SELECT_AREA");
		int stage = PlayerPrefs.GetInt("SELECT_STAGE");

		// Stage 8 of a regular area gets the boss track, while endless and bonus keep their own
		// music. An area outside 1 to 12 plays no BGM.
		if(stage == Define.STAGE_8 && area != Define.AREA_ENDLESS && area != Define.AREA_BONUS)
		{
			AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.BOSS, true, 0f, 1f);
		}
		else
		{
			switch(area)
			{
			case 1:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_1, true, 0f, 1f);
				break;
			case 2:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_2, true, 0f, 1f);
				break;
			case 3:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_3, true, 0f, 1f);
				break;
			case 4:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_4, true, 0f, 1f);
				break;
			case 5:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_5, true, 0f, 1f);
				break;
			case 6:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_6, true, 0f, 1f);
				break;
			case 7:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_7, true, 0f, 1f);
				break;
			case 8:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_8, true, 0f, 1f);
				break;
			case 9:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_9, true, 0f, 1f);
				break;
			case 10:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.AREA_10, true, 0f, 1f);
				break;
			case 11:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.ENDLESS, true, 0f, 1f);
				break;
			case 12:
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.BONUS, true, 0f, 1f);
				break;
			}
		}
	}

	void OnApplicationPause(bool paused)
	{
		// Losing focus pauses the race, except once the result is showing.
		if(paused && player.PlayerState != Player.PLAYER_ST.STATE_RESULT)
		{
			pause.StartPause(true);
		}
	}

	void FixedUpdate()
	{
		if(SCROLL_FLG && player.PlayerState != Player.PLAYER_ST.STATE_RESULT)
		{
			// No drive while idle, while returning from a fall, or while noDashTime is still
			// running.
			if(player.PlayerState != Player.PLAYER_ST.STATE_NONE && 
			   !player.fallreturn && 
			   player.noDashTime <= 0)
			{
				// In a river below y 22, a -70 acceleration pulls the player back instead of
				// running, unless CharaData is 14.
				if(player.RiverFlg && playerOb.transform.position.y < 22 && player.CharaData != 14)
				{
					player.PlayerMove(new Vector3(-70, 0, 0), ForceMode.Acceleration);
				}
				else
				{
					if (player.foot.LandFlg)
					{
						PlayerSpeed = DefaultPlayerSpeed;
					}
					else
					{
						// When airborne, the target is 90% of the base; for example, 130 becomes
						// 117.
						PlayerSpeed = DefaultPlayerSpeed*0.9f;
					}
					
					// With the starting values, a speed stat above 30 (100 + 31*3 = 193) is cut to
					// the 190 cap.
					if(PlayerSpeed > DefaultPlayerMaxSpeed)PlayerSpeed = DefaultPlayerMaxSpeed;
					
					// Force is added only at or below the target, at twice the target (260 for
					// 130); above the target the player coasts.
					if(player.GetSpeed() <= PlayerSpeed)
					{
						float speed = PlayerSpeed * 2;
						player.PlayerMove(Vector3.right * speed,ForceMode.Acceleration);
					}
				}
			}
			
			if(MaxXNow < player.transform.position.x)
			{
				MaxXNow = player.transform.position.x;
			}
			
			float cameraX = 0;
			// More than 40 behind the best x, the camera offset shrinks by the excess. At 45
			// behind, cameraX = x - (10 - 5) = x - 5, and at 50 behind, the death limit, it
			// reaches x.
			if(MaxXNow - 40 > player.transform.position.x)
			{

				cameraX = player.transform.position.x - (CAMERAPOINTX - ((MaxXNow - 40) - player.transform.position.x));
			}
			else
			{
				cameraX = player.transform.position.x - CAMERAPOINTX;
			}
			
			if(PlayerPrefs.GetInt("SELECT_AREA") != Define.AREA_BONUS)
			{
				// Falling more than 50 behind the furthest x ends the run, with a river or
				// over-line reason stored for the result tips. The bonus area is exempt.
				if(MaxXNow - CANBACK > player.transform.position.x)
				{
					if(PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_RIVER)
					{
						player.result.mResultTips.State = ResultTips.DEAD_RIVER;
					}
					else
					{
						player.result.mResultTips.State = ResultTips.DEAD_OVERLINE;
					}

					player.Dead(false,ResultTips.DEAD_NONE);
				}
			}
			
			// Debug view hides the player and follows the rival instead.
			if(Define.DebugRivalView)
			{
				player.gameObject.SetActive(false);
				cameraX = rival.transform.position.x - CAMERAPOINTX;
			}
			
			// The camera never goes left of x 130. Above that, it covers CAMERAPOINTX*deltaTime of
			// the gap each step, which is 0.2 at a 0.02 s step.
			if(cameraX < 130)
			{
				cameraX = 130;
				Camera.main.transform.position = new Vector3 (cameraX, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}
			else
			{
				float pos = Camera.main.transform.position.x;
				pos += (cameraX - pos) * CAMERAPOINTX  *Time.deltaTime;
				Camera.main.transform.position = new Vector3 (pos, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Q))
		{
			player.HideTutorial();
		}
		if(Input.GetKeyDown(KeyCode.W))
		{
			player.ShowTutorial(Tutorial.KIND_CHALK);
		}

		// Escape, which is also the Android back key, toggles pause unless the result panel is
		// active.
		if(Input.GetKeyDown(KeyCode.Escape) && result.gameObject.activeSelf == false)
		{
			if(pause.PauseFlg)
			{
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL, false, 0f, 1f);
				pause.StartPause(false);
			}
			else
			{
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
				pause.StartPause(true);
			}
		}
		
		if(player.PlayerState == Player.PLAYER_ST.STATE_NONE || player.PlayerState == Player.PLAYER_ST.STATE_RESULT)return;
		
		if(pause.PauseFlg)return;
	}

	void ClickEraserBt()
	{
		chalk_line_manager.ChalkAllDelete();
	}
	
	void ClickRestert()
	{
		// Reloads the race directly, without a fade.
		Application.LoadLevel("GameScene");
	}
	
	public void SpeedChange()
	{
		StartCoroutine("SC");
	}

	IEnumerator SC()
	{
		// The bonus is applied one frame after the call. Level 1, the default, adds 8 to the base
		// speed and 12 to the cap, and repeated calls stack.
		yield return 0;
		int speedLevel = PlayerPrefs.GetInt("STATUS_US_SPEED",1);
		float addSpeed = speedLevel * 10 * 0.8f;
		DefaultPlayerSpeed += addSpeed;
		DefaultPlayerMaxSpeed += addSpeed *1.5f;
	}

	public void PauseButtonClick()
	{
		if(result.gameObject.activeSelf == false)
		{
			if(pause.PauseFlg)
			{
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL, false, 0f, 1f);
				pause.StartPause(false);
			}
			else
			{
				// Player sounds are stopped only when pausing through this button, not through
				// Escape.
				player.SeStop();
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
				pause.StartPause(true);
			}
		}
	}
}
