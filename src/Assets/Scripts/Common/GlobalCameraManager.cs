using UnityEngine;

/// <summary>
/// Fits a 1334x750 design area inside the real screen and keeps the camera viewport rect that
/// results.
/// </summary>
public class GlobalCameraManager : SingletonCustom<GlobalCameraManager>
{
    /// <summary> 標準解像度 </summary>
    private Vector2 STANDARD_RESOLUTION = new Vector2(1334, 750);

    /// <summary> 表示域の幅 </summary>
    private int mScreenWidth = 0;

    /// <summary> 表示域の高さ </summary>
    private int mScreenHeight = 0;

    /// <summary> フラグ </summary>
    private bool mSreenInitFlg = false;

    /// <summary> 表示域 </summary>
    private Rect mGlobalRect = new Rect();

    /// <summary> 画面の左下のアンカー</summary>
    public Transform mLeftBottomAnchor;

    /// <summary> 画面の右上のアンカー </summary>
    public Transform mRightTopAnchor;

    //--------------------------------------------------
    // デバッグ
    //--------------------------------------------------

    /// <summary> ウインドウサイズを表示するかどうか </summary>
    public bool SHOW_WINDOW_SIZE = false;

    /// <summary> ウインドウの幅 </summary>
    public tk2dTextMesh mWindowWidthText;
    /// <summary> ウインドウの高さ </summary>
    public tk2dTextMesh mWindowHeightText;

    /// <summary> メインカメラ </summary>
    public tk2dCamera mMainCamera;

    /// <summary>
    /// When SHOW_WINDOW_SIZE is on, both text meshes and both anchors must be assigned, because
    /// they are used with no null check.
    /// </summary>
    public void Awake()
    {
        if (SHOW_WINDOW_SIZE)
        {
            mWindowWidthText.gameObject.SetActive(true);
            mWindowHeightText.gameObject.SetActive(true);

            mWindowWidthText.text = "Width   : " + GetWindowWidth();
            mWindowHeightText.text = "Height : " + GetWindowHeight();
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void SetInit( int _width, int _heiht )
    {
        // Only the first size is kept; later calls, even with different sizes, change nothing.
        if (mSreenInitFlg) return;
        mScreenWidth = _width;
        mScreenHeight = _heiht;
        mSreenInitFlg = true;
        // Call this only with a nonzero width and height, because ViewSetting divides by both.
        ViewSetting();
    }

    /// <summary>
    /// ゲーム内の空間的にちょうどいい設定
    /// </summary>
    private void ViewSetting()
    {
        mGlobalRect = new Rect(0, 0, 1, 1);

        // An int divided by a float gives float division, so 1000 / 750 is 1.333, not 1.
        float x = mScreenWidth / STANDARD_RESOLUTION.x;
        float y = mScreenHeight / STANDARD_RESOLUTION.y;
        // The smaller ratio is used so the whole design area fits on screen with bars on one axis
        // only.
        float rate = (x <= y) ? x : y;

        float scale_width = STANDARD_RESOLUTION.x * rate;
        float scale_height = STANDARD_RESOLUTION.y * rate;
        // These are the scaled design size as a fraction of the screen. Example: 1334x1000 gives
        // rate 1, a scaled size of 1334x750, and a domain of 1 x 0.75.
        float domain_width = scale_width / mScreenWidth;
        float domain_height = scale_height / mScreenHeight;

        // Centres the domain in normalized viewport space. The example above gives Rect(0, 0.125,
        // 1, 0.75), with 0.125 bars above and below.
        mGlobalRect = new Rect((1 - domain_width) / 2, (1 - domain_height) / 2, domain_width, domain_height);

        // AdManager receives the scaled size in screen pixels, not the viewport fraction.
        AdManager.SetGameScreenWidth(scale_width);
        AdManager.SetGameScreenHeight(scale_height);
    }

    /// <summary>
    /// カメラのグローバルRectを設定
    /// </summary>
    /// <param name="_camera"></param>
    public void SetCameraGlobalRect(Camera _camera)
    {
        // Gives the camera the rect from the last SetInit or SetGlobalRect; before either, the
        // rect is empty.
        _camera.rect = mGlobalRect;
    }

    /// <summary>
    /// グローバルRectを適応
    /// </summary>
    /// <param name="_rect"></param>
    public void SetGlobalRect(Rect _rect)
    {
        // Replaces the computed letterbox rect, and a later SetInit will not recompute it.
        mGlobalRect = _rect;
    }

    /// <summary>
    /// グローバルRectを取得
    /// </summary>
    /// <returns></returns>
    public Rect GetGlobalRect(){
        return mGlobalRect;
    }

    /// <summary>
    /// ウインドウサイズ
    /// </summary>
    public Vector3 GetWindowSize(){
        // World-space span between the two anchors, so it follows where the anchors are placed,
        // not the pixel size.
        return (mRightTopAnchor.position - mLeftBottomAnchor.position);
    }

    /// <summary>
    /// ウインドウの幅
    /// </summary>
    /// <returns></returns>
    public float GetWindowWidth()
    {
        return mRightTopAnchor.position.x - mLeftBottomAnchor.position.x;
    }

    /// <summary>
    /// ウインドウの高さ
    /// </summary>
    /// <returns></returns>
    public float GetWindowHeight()
    {
        return mRightTopAnchor.position.y - mLeftBottomAnchor.position.y;
    }

    /// <summary>
    /// ゲーム表示域の幅
    /// </summary>
    public float GetWidth()
    {
        // Returns the fixed design width, whatever the actual screen size is.
        return STANDARD_RESOLUTION.x;
    }

    /// <summary>
    /// ゲーム表示域の高さ
    /// </summary>
    public float GetHeight()
    {
        return STANDARD_RESOLUTION.y;
    }

    /// <summary>
    /// メインカメラを取得
    /// </summary>
    /// <returns></returns>
    public tk2dCamera GetMainCamera()
    {
        return mMainCamera;
    }
}
