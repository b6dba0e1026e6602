/*
 * Drives the world-map area select. It places the character at the saved area on startup, walks it
 * along waypoint objects to another area, and warps it to and from the endless and bonus areas.
 * Click handlers set nextIndex or one of the two to*Flg flags and then call ClickStage, which uses
 * those flags and stageFlag to choose between warping, walking, entering a stage or showing a
 * dialog. The choice is kept in PlayerPrefs "SELECT_AREA", either as a 1-based area number or as
 * Define.AREA_ENDLESS / Define.AREA_BONUS, and Init reads it back. Walks and warps set
 * StageSelect's no-response time, which hides inBt and makes several handlers ignore taps until it
 * runs out.
 */
using UnityEngine;

public class SelectWorld : MonoBehaviour {
    /// <summary>
    /// Tells which kind of area the character stands on. ClickStage branches on it, and FixedUpdate
    /// uses it to show or hide the endless high score.
    /// </summary>
    public enum StageFlag
    {
        NormalStage,
        EndlessStage,
        BonusStage
    }
    public StageSelect stageSelect;
    public SelectChara selectChara;
    public WorldController WolrdCon;
    /// <summary>
    /// 0-based index of the area the character stands on, saved as selectArea + 1. Compared with
    /// nextIndex to tell "enter this area" from "walk elsewhere".
    /// </summary>
    private int selectArea;
    public AreaCheck[] AreaPath;
    public SelectArea[] areaList;
    public GameObject[] AreaRoot;
    /// <summary>
    /// For each area index, the position of that area's waypoint inside AreaRoot. MoveChara walks
    /// the AreaRoot entries lying between two of these positions.
    /// </summary>
    private int[] stageIndex = new int[10] { 0, 2, 6, 11, 15, 18, 22, 26, 31, 35 };
    /// <summary>
    /// Target area index, set by the click handlers before ClickStage runs. It equals selectArea
    /// when the tapped area is the current one.
    /// </summary>
    private int nextIndex;
    private GameObject[] worldPathObject;
    private Vector3[] worldPath;
    public AreaCheck endlessArea;
    public AreaCheck bonusArea;
    public StageFlag stageFlag;
    /// <summary>
    /// Set by a tap on the endless or bonus area (or on inBt while standing there). Each ClickStage
    /// branch that acts on one of these flags clears it.
    /// </summary>
    private bool toEndlessFlg;
    private bool toBonusFlg;
    public SelectTeleport selectTeleport;
    public NewAreaDialog newAreaDialog;
    public BonusDialog bonusDialog;
    public BonusTime bonusTime;
    /// <summary>
    /// Enter button. FixedUpdate keeps it visible only while StageSelect's no-response time is
    /// zero.
    /// </summary>
    public GameObject inBt;

    public bool isEndless{
        get { return stageFlag == StageFlag.EndlessStage;}
    }

    public bool isBonus{
        get { return stageFlag == StageFlag.BonusStage;}
    }

    /// <summary>
    /// Sets selectArea, nextIndex and the character's index to the saved "SELECT_AREA" value minus
    /// one; the default of 1 gives index 0. The character is then placed 1 unit left and 3 units
    /// above the target object, the same offset every move in this class uses. Finally it
    /// initialises the area checks, area panels and dialogs. Run it before any click handler.
    /// </summary>
    public void Init () {
        selectArea = nextIndex = selectChara.index = PlayerPrefs.GetInt("SELECT_AREA",1) - 1;
        // The endless and bonus values share the same key as area numbers. These two branches
        // therefore place the character on those areas and set stageFlag, instead of using an
        // AreaPath entry.
        if( PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_ENDLESS ){
            selectChara.transform.position = new Vector3(endlessArea.transform.position.x - 1f, endlessArea.transform.position.y + 3f, selectChara.transform.position.z);
            toEndlessFlg = false;
            stageFlag = StageFlag.EndlessStage;
        }else if( PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_BONUS ){
            selectChara.transform.position = new Vector3(bonusArea.transform.position.x - 1f, bonusArea.transform.position.y + 3f, selectChara.transform.position.z);
            toBonusFlg = false;
            stageFlag = StageFlag.BonusStage;
        }else{
            selectChara.transform.position = new Vector3(AreaPath[selectArea].transform.position.x - 1f, AreaPath[selectArea].transform.position.y + 3f, selectChara.transform.position.z);
        }
        for( int i = 0; i < AreaPath.Length; i++ ){
            AreaPath[i].Init();
        }
        endlessArea.Init();
        // Each area panel is initialised and then hidden.
        for( int i = 0; i < areaList.Length; i++ ){
            areaList[i].Init();
            areaList[i].gameObject.SetActive(false);
        }
        newAreaDialog.Init();
        bonusDialog.Init();
        selectChara.Init();
    }

    /// <summary>
    /// ClickStage passes false when entering an area below index 5. Enabling this object passes
    /// true again.
    /// </summary>
    void OnEnable()
    {
        WolrdCon.AnotherWorldActive(true);
    }

    /// <summary>
    /// Snaps the character to its current target with a zero-time tween and a move time of 0,
    /// covering the same three cases as Init. It rereads "SELECT_AREA" rather than stageFlag, so it
    /// follows whatever was last saved.
    /// </summary>
    public void SkipMove()
    {
        if( PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_ENDLESS ){
            iTween.MoveTo(selectChara.gameObject, iTween.Hash("x",endlessArea.transform.position.x - 1f,
                                                               "y", endlessArea.transform.position.y + 3f,
                                                               "time", 0));
        }else if( PlayerPrefs.GetInt("SELECT_AREA") == Define.AREA_BONUS ){
            iTween.MoveTo(selectChara.gameObject, iTween.Hash("x",bonusArea.transform.position.x - 1f,
                                                               "y", bonusArea.transform.position.y + 3f,
                                                               "time", 0));
        }else{
            iTween.MoveTo(selectChara.gameObject, iTween.Hash("x",AreaPath[selectArea].transform.position.x - 1f,
                                                              "y", AreaPath[selectArea].transform.position.y + 3f,
                                                              "time", 0));
        }
        selectChara.SetMoveTime(0f);
    }

    void FixedUpdate()
    {
        // While a move is in progress (no-response time above zero) the enter button is hidden, so
        // it cannot start a stage mid-walk.
        if( stageSelect.GetNoResponseTime() > 0 ){
            if( inBt.activeSelf ){
                inBt.SetActive(false);
            }
        }else{
            if( !inBt.activeSelf ){
                inBt.SetActive(true);
            }
        }
        // The endless high score is shown only while standing on the endless area, and is
        // rechecked every physics step.
        if( isEndless ){
            stageSelect.endlessHighScore.Show();
        }else{
            stageSelect.endlessHighScore.Hide();
        }
    }

    /// <summary>
    /// Walks the character from selectChara.index to nextIndex through every AreaRoot waypoint in
    /// between. Passing next overrides nextIndex; the default -1 keeps the value set by a click
    /// handler.
    /// </summary>
    public void MoveChara( int next = -1 )
    {
        if( next != -1 )nextIndex = next;
        // Signed number of waypoints between the two areas. For example, from area 1 (stageIndex
        // 2) to area 2 (stageIndex 6) the distance is 4.
        int distance = stageIndex[nextIndex] - stageIndex[selectChara.index];
        worldPathObject = new GameObject[System.Math.Abs(distance)];
        worldPath = new Vector3[System.Math.Abs(distance)];
        if( distance > 0 ){
            // Forward case: copies the waypoints after the current one. For 1→2 that is
            // AreaRoot[3..6], which ends on area 2's waypoint.
            System.Array.Copy(AreaRoot, stageIndex[selectChara.index] + 1 , worldPathObject, 0, System.Math.Abs(distance));
        }else{
            // Backward case: for 2→1 (distance -4) this copies AreaRoot[2..5] and reverses it to
            // 5,4,3,2, ending on area 1's waypoint at AreaRoot[2].
            System.Array.Copy(AreaRoot, stageIndex[selectChara.index] - System.Math.Abs(distance) , worldPathObject, 0, System.Math.Abs(distance));
            System.Array.Reverse(worldPathObject);
        }
        for( int i = 0; i < worldPathObject.Length; i++ ){
            // Applies the same -1/+3 offset used by Init, and keeps the character's own z.
            worldPath[i] = new Vector3(worldPathObject[i].transform.position.x - 1f, worldPathObject[i].transform.position.y + 3f, selectChara.transform.position.z);
        }
        // Each waypoint takes 0.2 s on a linear path, so the 4-step example lasts 0.8 s.
        iTween.MoveTo(selectChara.gameObject, iTween.Hash("path", worldPath,
                                                          "time", System.Math.Abs(distance) * 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        selectChara.SetMoveTime(System.Math.Abs(distance) * 0.2f);
        // Input is blocked for exactly the tween's duration.
        stageSelect.SetNoResponseTime( System.Math.Abs(distance) * 0.2f );
        // The index is updated immediately, not when the tween ends. Later clicks are held back
        // only by the no-response time.
        selectChara.index = selectArea=nextIndex;
    }

    /// <summary>
    /// Warp to the endless area. Starting at 0.3 s the sprite is squashed to zero width over 0.2 s.
    /// At 0.5 s it jumps with a zero-time move, and from 0.8 s it widens again over 0.2 s. The jump
    /// therefore happens while the sprite is flat, and the 1 s no-response time covers the whole
    /// sequence.
    /// </summary>
    private void MoveCharaToEndless()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",endlessArea.transform.position.x - 1f,
                                                          "y", endlessArea.transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        toEndlessFlg = false;
        stageFlag = StageFlag.EndlessStage;
        selectTeleport.EffectStart();
        // fromTeleport is read before the 0.5 s delayed jump moves the character, so the effect
        // starts at the old spot.
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(endlessArea.transform.position.x - 1f, endlessArea.transform.position.y + 3f, selectChara.transform.position.z);
    }

    /// <summary>
    /// Same warp timing as MoveCharaToEndless, but the target is AreaPath[nextIndex]. It also sets
    /// index and selectArea to nextIndex and returns stageFlag to NormalStage.
    /// </summary>
    private void MoveCharaFromEndless()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",AreaPath[nextIndex].transform.position.x - 1f,
                                                          "y", AreaPath[nextIndex].transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        selectChara.index = selectArea=nextIndex;
        stageFlag = StageFlag.NormalStage;
        selectTeleport.EffectStart();
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(AreaPath[nextIndex].transform.position.x - 1f, AreaPath[nextIndex].transform.position.y + 3f, selectChara.transform.position.z);
    }

    /// <summary>
    /// Same as MoveCharaFromEndless, except that it leaves the bonus area.
    /// </summary>
    private void MoveCharaFromBonus()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",AreaPath[nextIndex].transform.position.x - 1f,
                                                          "y", AreaPath[nextIndex].transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        selectChara.index = selectArea=nextIndex;
        stageFlag = StageFlag.NormalStage;
        selectTeleport.EffectStart();
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(AreaPath[nextIndex].transform.position.x - 1f, AreaPath[nextIndex].transform.position.y + 3f, selectChara.transform.position.z);
    }

    /// <summary>
    /// Same warp timing, with the bonus area as target. It clears toBonusFlg and sets BonusStage.
    /// </summary>
    private void MoveCharaToBonus()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",bonusArea.transform.position.x - 1f,
                                                          "y", bonusArea.transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        toBonusFlg = false;
        stageFlag = StageFlag.BonusStage;
        selectTeleport.EffectStart();
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(bonusArea.transform.position.x - 1f, bonusArea.transform.position.y + 3f, selectChara.transform.position.z);
    }

    /// <summary>
    /// Warp from the endless area straight to the bonus area. selectArea is left unchanged, so the
    /// enter button later resolves through the flags instead.
    /// </summary>
    private void MoveCharaFromEndlessToBonus()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",bonusArea.transform.position.x - 1f,
                                                          "y", bonusArea.transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        toBonusFlg = false;
        selectTeleport.EffectStart();
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(bonusArea.transform.position.x - 1f, bonusArea.transform.position.y + 3f, selectChara.transform.position.z);
        stageFlag = StageFlag.BonusStage;
    }

    /// <summary>
    /// Mirror of MoveCharaFromEndlessToBonus, going from the bonus area to the endless area.
    /// </summary>
    private void MoveCharaFromBonusToEndless()
    {
        iTween.MoveTo(selectChara.gameObject, iTween.Hash(
                                                          "x",endlessArea.transform.position.x - 1f,
                                                          "y", endlessArea.transform.position.y + 3f,
                                                          "delay", 0.5f,
                                                          "time", 0f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",0,                                                         
                                                          "delay", 0.3f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(selectChara.gameObject, iTween.Hash("x",1,                                                         
                                                          "delay", 0.8f,
                                                          "time", 0.2f,
                                                          "easetype", iTween.EaseType.linear));
        stageSelect.SetNoResponseTime( 1f );
        toEndlessFlg = false;
        selectTeleport.EffectStart();
        selectTeleport.fromTeleport.transform.position = selectChara.transform.position;
        selectTeleport.toTeleport.transform.position = new Vector3(endlessArea.transform.position.x - 1f, endlessArea.transform.position.y + 3f, selectChara.transform.position.z);
        stageFlag = StageFlag.EndlessStage;
    }

    /// <summary>
    /// Decides what a tap means. Branch order matters: the "flag matches where you stand" cases
    /// come first, so a second tap on the area you are already on enters it. Example: standing on
    /// endless, tapping bonus sets toBonusFlg and falls into the endless-to-bonus warp; tapping
    /// bonus again then meets toBonusFlg &amp;&amp; isBonus and enters. playse only affects the
    /// normal-area branch.
    /// </summary>
    private void ClickStage(bool playse = true)
    {
        // Enters the endless stage. The area is saved before StageSelect switches to LOAD.
        if( toEndlessFlg && isEndless ){
            toEndlessFlg = false;
            stageSelect.ClickStage();
            SaveEndless();
            stageSelect.State = StageSelect.STATE.LOAD;
            PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG", 1);
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false);
        }else if( toBonusFlg && isBonus ){
            // The bonus stage is entered only when bonusTime.bonusFlg is set; otherwise the bonus
            // dialog pops. Either way the flag is cleared and the button sound plays.
            if( bonusTime.bonusFlg ){
                toBonusFlg = false;
                stageSelect.ClickStage();
                SaveBonus();
                stageSelect.State = StageSelect.STATE.LOAD;
                PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG", 1);
            }else{
                bonusDialog.Pop();
                toBonusFlg = false;
            }
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false);
        }else if( isEndless && toBonusFlg ){
            MoveCharaFromEndlessToBonus();
            SaveBonus();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else if( isBonus && toEndlessFlg ){
            MoveCharaFromBonusToEndless();
            SaveEndless();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else if( toEndlessFlg ){
            MoveCharaToEndless();
            SaveEndless();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else if( isEndless ){
            if( NextAreaLocked() )return;
            MoveCharaFromEndless();
            SaveSelect();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else if( toBonusFlg ){
            MoveCharaToBonus();
            SaveBonus();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else if( isBonus ){
            if( NextAreaLocked() )return;
            MoveCharaFromBonus();
            SaveSelect();
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.WARP, false);
        }else{
            if( playse ){
                AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false);
            }
            if(selectArea == nextIndex){
                // Only areas 0 to 4 pass false to AnotherWorldActive.
                if( nextIndex < 5 ){
                    WolrdCon.AnotherWorldActive(false);
                }
                stageSelect.ChangeArea(selectArea);
                SaveSelect();
            }else{
                if( NextAreaLocked() ){
                    return;
                }
                // A tap during a walk is dropped, but the button sound above has already played.
                if( stageSelect.GetNoResponseTime() > 0 )return;
                MoveChara();
                SaveSelect();
            }
        }
    }

    // 前のエリアの最終ステージが未クリアならそのエリアには入れない
    private bool NextAreaLocked()
    {
        // Reads the clear record keyed by nextIndex and Define.STAGE_8, with 0 (not cleared) as
        // the default. Area 0 is never locked.
        return PlayerPrefs.GetInt("DEFINE_CLEAR_" + nextIndex + "_" + Define.STAGE_8, 0) == 0 && nextIndex != 0;
    }

    /// <summary>
    /// Stores the 1-based area and resets the stage choice to 1. It is public so other scripts can
    /// save after moving the character.
    /// </summary>
    public void SaveSelect()
    {
        PlayerPrefs.SetInt("SELECT_AREA",selectArea + 1);
        PlayerPrefs.SetInt("SELECT_STAGE",1);
    }

    private void SaveEndless()
    {
        PlayerPrefs.SetInt("SELECT_AREA",Define.AREA_ENDLESS);
    }

    /// <summary>
    /// Besides the area, it stores the current local time as a string under "DEFINE_BONUS_LAST".
    /// </summary>
    private void SaveBonus()
    {
        PlayerPrefs.SetInt("SELECT_AREA",Define.AREA_BONUS);
        PlayerPrefs.SetString("DEFINE_BONUS_LAST",System.DateTime.Now.ToString());
    }

    /// <summary>
    /// ClickArea1 to ClickArea11 map area n to nextIndex n-1. Each ignores taps while the world is
    /// sliding; the no-response check happens later in ClickStage.
    /// </summary>
    private void ClickArea1()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 0;
        ClickStage();
    }

    private void ClickArea2()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 1;
        ClickStage();
    }

    private void ClickArea3()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 2;
        ClickStage();
    }

    private void ClickArea4()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 3;
        ClickStage();
    }

    private void ClickArea5()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 4;
        ClickStage();
    }

    private void ClickArea6()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 5;
        ClickStage();
    }

    private void ClickArea7()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 6;
        ClickStage();
    }

    private void ClickArea8()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 7;
        ClickStage();
    }

    private void ClickArea9()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 8;
        ClickStage();
    }

    private void ClickArea10()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 9;
        ClickStage();
    }

    private void ClickArea11()
    {
        if( WolrdCon.IsSlide )return;
        nextIndex = 10;
        ClickStage();
    }

    private void ClickEndlessArea()
    {
        // Unlike the area handlers, these two also refuse taps during the no-response time, before
        // their flag is set.
        if( stageSelect.GetNoResponseTime() > 0 || WolrdCon.IsSlide )return;
        toEndlessFlg = true;
        ClickStage();
    }

    private void ClickBonusArea()
    {
        if( stageSelect.GetNoResponseTime() > 0 || WolrdCon.IsSlide )return;
        toBonusFlg = true;
        ClickStage();
    }

    /// <summary>
    /// Enter button. It sets the flag for the special area the character stands on, so ClickStage's
    /// first two branches enter it, and sets nextIndex to selectArea, so a normal area is entered
    /// rather than walked to.
    /// </summary>
    private void ClickInBt()
    {
        if( WolrdCon.IsSlide )return;
        if( isEndless ){
            toEndlessFlg = true;
        }
        if( isBonus ){
            toBonusFlg = true;
        }
        nextIndex = selectArea;
        ClickStage();
    }    

    /// <summary>
    /// Walks from area 5's waypoint back to area 4's without a button sound. stageIndex gives 15 -
    /// 18 = -3, so AreaRoot[17,16,15] are visited. If selectArea is already 4, ClickStage enters
    /// area 4 instead of walking.
    /// </summary>
    public void MoveArea5()
    {
        selectChara.index = 5;
        nextIndex = 4;
        stageFlag = StageFlag.NormalStage;
        ClickStage(false);
    }

    /// <summary>
    /// Walks from area 4 to area 5 (distance 3, AreaRoot[16..18]) without a button sound, under the
    /// same selectArea condition as MoveArea5.
    /// </summary>
    public void MoveArea6()
    {
        selectChara.index = 4;
        nextIndex = 5;
        stageFlag = StageFlag.NormalStage;
        ClickStage(false);
    }
}
