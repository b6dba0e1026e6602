using UnityEngine;

/// <summary>
/// カメラ情報
/// </summary>
public class GlobalCameraInfo : MonoBehaviour
{
    /// <summary> 画面の幅 </summary>
    public static int screenWidth = 0;

    /// <summary> 画面の高さ </summary>
    public static int screenHeight;

    /// <summary> 初期化フラグ </summary>
    public static bool screenInitFlg;

    /// <summary>
    /// Later calls are not ignored; each call overwrites both sizes and leaves the flag set.
    /// </summary>
    public static void SetInit(int _width, int _heiht)
    {
        screenWidth = _width;
        screenHeight = _heiht;
        screenInitFlg = true;
    }
}
