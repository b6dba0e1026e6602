/*
 * Scrolls an object vertically by pointer drag, with inertia, and springs it back inside a
 * start/end Y range. Update routes mouse input to MouseButtonDown, MouseButton or MouseButtonUp,
 * which set accele. Each frame it adds accele to the held Y, pulls back past the bounds after
 * release, decays accele, and writes only Y to the scroll object. A vertical drag of more than 50
 * units sends Message_Disable(true) to rootObject, and rootObject is re-enabled once scrolling
 * settles.
 */
using UnityEngine;

/**
 * タッチスクロール用
 */
public class VerticalScroll : MonoBehaviour {
	//--------------
	// 定数
	//--------------
	private const float RAYCAST_AXIS_DISTANCE = 10000.0f;// 無限

	//--------------
	// Inspector から編集可
	//--------------
	public Camera cameraObject;						// レイキャスト用カメラ
	public float startPositionY = 0;				// 開始位置Y はInspectorから手動で編集する必要あり
	public float endPositionY = 0;					// 終了位置Y はInspectorから手動で編集する必要あり
	public GameObject startPositionObject=null;
	public GameObject endPositionObject=null;
	public GameObject rootObject=null;
	private float totalDiff=0;
	private bool lockFlg=false;

	//--------------
	// 独自定義パブリック変数
	//--------------
	public GameObject scroll;						// スクロール


	//--------------
	// 独自定義プロテクト
	//--------------
	protected Vector3 startPosition;				// タッチ開始位置
	protected Vector3 prevPosition;					// タッチ前座標
	protected bool clickDownFlg;					// 左クリックフラグ
	protected float dragDistance;					// スワイプ移動距離

	//-------------
	// その他
	//-------------
	private float accele;							// 加速度
	private Vector3 scrollPosition;					// 変動値
	protected Vector3 justPosition;					// その時のマウス押下位置
	private bool overFlg;							// スクロール終了位置より先に移動しているか

	//--------------
	// MouseButton
	//--------------
	public float ON_BUTTON_ENABLE_DRAG_DISTANCE = 10;// ドラック誤作動防止距離
	public GameObject hitPlane;						// ヒットプレート

	//--------------
	// プロパティ
	//--------------

	public float initEndPositionY {
		get { return initEndPositionY_; }
	}
	/// <summary>
	/// Copy of endPositionY taken in Start, before Update can overwrite endPositionY from
	/// endPositionObject.
	/// </summary>
	private float initEndPositionY_ = 0f;
	//----------


	//--------------
	// disable
	//--------------
	public bool disable { get; set; }

	/**
	 * 他オブジェクトからの呼び出し
	 */
	private void Message_Disable(bool _disableFlg) {
		// Clearing lockFlg and ending the press stops this scroll's own drag before its disabled
		// state changes.
		lockFlg = false;
		MouseButtonUp();
		disable = _disableFlg;
	}


	public bool scroll_on = true;
	
	public virtual void Awake() 
	{
	}
	 
	//---------------------------------
	/** 開始
	 */
	//---------------------------------
	public void Start() {
		startPosition = new Vector3();
		prevPosition = new Vector3();
		scrollPosition = new Vector3(0, 0, 0);
		scrollPosition = scroll.transform.position;
		accele = 0.0f;
		overFlg = false;

		initEndPositionY_ = this.endPositionY;
	}

	public void Update() 
	{
 

		// When the marker objects are set, they override the Inspector bounds every frame, so the
		// bounds follow objects that move.
		if(startPositionObject!=null)
		if(startPositionY != startPositionObject.transform.position.y) startPositionY = startPositionObject.transform.position.y;

		if(endPositionObject!=null)
		if(endPositionY != endPositionObject.transform.position.y) endPositionY = endPositionObject.transform.position.y;

		// Because of the else-if order, MouseButton does not run on the press frame.
		if (Input.GetMouseButtonDown(0)) 
		{
			MouseButtonDown();
		} else if (Input.GetMouseButton(0)) {
			MouseButton();
		} else if (Input.GetMouseButtonUp(0)) {
			MouseButtonUp();
		}

		scrollPosition.y += accele;

		// 終了位置判定
		if (clickDownFlg) {
			if (startPositionY > scrollPosition.y) {
				overFlg = true;
				
			} else if (endPositionY < scrollPosition.y) {
				overFlg = true;

			} else {
				overFlg = false;
			}
		} else {
			// After release, any overshoot sets accele to one seventh of the distance back toward
			// the bound. Example: startPositionY 0 and a Y of -14 give accele 2.
			if (startPositionY > scrollPosition.y) {
				accele = (startPositionY-scrollPosition.y)/7.0f;
				overFlg = true;

			} else if (endPositionY < scrollPosition.y) {
				accele = (scrollPosition.y-endPositionY)/7.0f*-1;
				overFlg = true;

			} else {
				overFlg = false;
			}
		}

		// 加速度
		if (!clickDownFlg) {
			// After release, accele loses 3 × deltaTime of its value each frame, about 5% at 60
			// fps. At 0.5 or below it stops, which also ends the bound pull-back once the
			// remaining overshoot is small. It then re-enables rootObject if this scroll disabled
			// it.
			if (accele > 0.5f || accele < -0.5f) {
				accele = accele + (0 - accele) * 3.0f * Time.deltaTime;
			} else {
				if(lockFlg&&null!=rootObject){
					rootObject.SendMessage("Message_Disable",false);
					lockFlg=false;
					totalDiff=0;
				}
				accele = 0.0f; 
			}
		}



		// X位置だけ動かないように
		scrollPosition.x = scroll.transform.position.x;
		scrollPosition.z = scroll.transform.position.z;

		// スクロールのY座標に位置を反映
		scroll.transform.position = new Vector3(scrollPosition.x, scrollPosition.y, scrollPosition.z);
	}

	//---------------------------
	/** マウスボタン押下
	 */
	//---------------------------
	private void MouseButtonDown() {
		if (!scroll_on) {
			return;
		}
 		if (disable) { 
			return;
		}
		if (null == hitPlane) {
			return;
		}

		// 押した位置を初期化
		dragDistance = 0.0f;
		startPosition = prevPosition = Input.mousePosition;

		Ray ray;
		if (null != cameraObject) {
			ray = cameraObject.ScreenPointToRay(Input.mousePosition);
		} else {
			ray = camera.ScreenPointToRay(Input.mousePosition);
		}

		RaycastHit hit;
		// Only presses that hit hitPlane's collider start a drag. Other presses leave clickDownFlg
		// false, so Update treats the scroll as released.
		if (hitPlane.collider.Raycast(ray, out hit, RAYCAST_AXIS_DISTANCE)) {// ヒットしているか判定
			clickDownFlg = true;
			totalDiff=0;
		}
	}

	//---------------------------
	/** マウスボタン押している
	 */
	//---------------------------
	private void MouseButton() 
	{
		if (!this.scroll_on) {
			return;
		}
		if (this.disable) {
			return;
		}
		Vector3 nowPosition = Input.mousePosition;
		this.dragDistance = Mathf.Abs(nowPosition.y - this.startPosition.y);
		
		if (clickDownFlg) {
			// 押した位置を保存
			dragDistance = Mathf.Abs(nowPosition.y - this.startPosition.y);
			
			// 加速度設定
			float posDiff = nowPosition.y - this.prevPosition.y;
			// The pointer's movement this frame, divided by 7, becomes the scroll step. A 21-unit
			// move gives accele 3, applied in the same Update, and the last value carries on as
			// inertia after release.
			accele=posDiff/7.0f;

			// 子オブジェクトで左右に移動する動作があった場合
			totalDiff+=posDiff;
			if (null != rootObject && !lockFlg) {
				// Cumulative signed movement beyond ±50 disables rootObject. lockFlg prevents
				// repeat messages until scrolling settles.
				if(50<totalDiff || -50>totalDiff){
					rootObject.SendMessage("Message_Disable",true);
					lockFlg=true;
				}
			}
			this.prevPosition = nowPosition;
		}
		justPosition = Input.mousePosition;
	}

	//---------------------------
	/** マウスボタン離した
	 */
	//---------------------------
	private void MouseButtonUp() {
		clickDownFlg = false;
	}

	//---------------------------
	/** 位置リセット
	 */
	//---------------------------
	public void ResetPosition() {
		// 一位に戻す
		scrollPosition = new Vector3(0, 0, 0);
		// Update replaces x and z with the scroll object's own values, so only Y is reset to 0.
		// Zeroing accele stops any remaining inertia.
		accele = 0.0f;
	}

	//---------------------------
	/** OnボタンONにしていいか判定
	 */
	//---------------------------
	private bool checkOnButton() {
		// 一定距離未満なら押していい
		return ON_BUTTON_ENABLE_DRAG_DISTANCE > this.dragDistance;
	}

	//---------------------------
	/** 初期化
	 */
	//---------------------------
	private void Init() {
		startPosition = new Vector3();
		prevPosition = new Vector3();
		scrollPosition = new Vector3(0, 0, 0);
		scrollPosition = scroll.transform.position;
		accele = 0.0f;
		overFlg = false;
	}
}
