/*
 * Toggles title sound on and off. Start plays the title music if sound is on and the music is not
 * already playing; otherwise it shows the off icon. ClickSoundBt flips the BGM and SE flags
 * together, then either stops the title music and shows the off icon, or starts it, plays a button
 * sound and shows the on icon.
 */
using UnityEngine;

/// <summary>
/// タイトルでOn/OffするButton用のクラス
/// </summary>
public class SoundBt : MonoBehaviour {

    //使用するスプライトコントローラー
    [SerializeField]
    private tk2dSpriteController mSprite = null;

    void Start() {
        //初期状態がOnの時
        if (AudioManager.Instance.GetBgmFlg()) {
            //タイトルbgmを鳴らす
            if (!AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE)) {
                AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 1.0f, 1.0f);
            }
        } else {
            //スプライトをOffに変更する
            mSprite.TextureName = "sound_Icon_off";
        }
    }
    /// <summary>
    /// btnにセットするdelegate
    /// </summary>
    private void ClickSoundBt() {
        // Only the BGM flag is checked; the SE flag is flipped along with it, so the two stay
        // equal only if they started equal.
        if (AudioManager.Instance.GetBgmFlg()) {
            //BGMとSEのフラグを反転し
            AudioManager.Instance.ReverseBgmFlg();
            AudioManager.Instance.ReverseSeFlg();
            //bgmを停止
            AudioManager.Instance.BgmStop(AudioManager.BGM_INDEX.TITLE);
            //スプライトをOffに変更する
            mSprite.TextureName = "sound_Icon_off";

        } else {
            //BGMとSEのフラグを反転し
            AudioManager.Instance.ReverseBgmFlg();
            AudioManager.Instance.ReverseSeFlg();
            //タイトルbgmを鳴らす
            AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 1.0f, 1.0f);
            // Plays after the flags are flipped, so the button sound is heard when sound has just
            // been turned on.
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1.0f, 1.0f);
            //スプライトをOnに変更する
            mSprite.TextureName = "sound_Icon";
        }
    }
}
