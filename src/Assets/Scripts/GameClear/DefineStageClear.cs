/*
 * Holds the PlayerPrefs key names for each stage's clear flag and star count, for worlds 1–10 with
 * stages 1–8, plus two static routines that maintain the star data. CheckStarScore reads each
 * stage's saved score from a DEFINE_SCORE_ key and rates it 0 to 3 stars against that stage's
 * threshold array in ResultStar. It writes the rating to the matching DEFINE_STAR_ key when the
 * rating has changed. CheckStarAll sums all 80 star keys into DEFINE_STAR_ALL. It only reads
 * stored star values, so call CheckStarScore first if the total should reflect the latest scores.
 */
using UnityEngine;

/// <summary>
/// Every member shown is const or static, so callers use the class name and need no instance of
/// this component on a GameObject.
/// </summary>
public class DefineStageClear : MonoBehaviour {

    //各ステージのクリアフラグ
    public const string DEFINE_CLEAR_1_1 = "DEFINE_CLEAR_1_1";
    /// <summary>
    /// Clear keys follow DEFINE_CLEAR_{world}_{stage} with no zero padding, and each constant's
    /// value is the same text as its name, so a key can come either from the constant or from
    /// string concatenation.
    /// </summary>
    public const string DEFINE_CLEAR_1_2 = "DEFINE_CLEAR_1_2";
    public const string DEFINE_CLEAR_1_3 = "DEFINE_CLEAR_1_3";
    public const string DEFINE_CLEAR_1_4 = "DEFINE_CLEAR_1_4";
    public const string DEFINE_CLEAR_1_5 = "DEFINE_CLEAR_1_5";
    public const string DEFINE_CLEAR_1_6 = "DEFINE_CLEAR_1_6";
    public const string DEFINE_CLEAR_1_7 = "DEFINE_CLEAR_1_7";
    public const string DEFINE_CLEAR_1_8 = "DEFINE_CLEAR_1_8";
    /// <summary>
    /// World 2 starts here; each world block has exactly stages 1 through 8, which matches the
    /// inner loop bound of 8 in both routines below.
    /// </summary>
    public const string DEFINE_CLEAR_2_1 = "DEFINE_CLEAR_2_1";
    public const string DEFINE_CLEAR_2_2 = "DEFINE_CLEAR_2_2";
    public const string DEFINE_CLEAR_2_3 = "DEFINE_CLEAR_2_3";
    public const string DEFINE_CLEAR_2_4 = "DEFINE_CLEAR_2_4";
    public const string DEFINE_CLEAR_2_5 = "DEFINE_CLEAR_2_5";
    public const string DEFINE_CLEAR_2_6 = "DEFINE_CLEAR_2_6";
    public const string DEFINE_CLEAR_2_7 = "DEFINE_CLEAR_2_7";
    public const string DEFINE_CLEAR_2_8 = "DEFINE_CLEAR_2_8";
    public const string DEFINE_CLEAR_3_1 = "DEFINE_CLEAR_3_1";
    public const string DEFINE_CLEAR_3_2 = "DEFINE_CLEAR_3_2";
    public const string DEFINE_CLEAR_3_3 = "DEFINE_CLEAR_3_3";
    public const string DEFINE_CLEAR_3_4 = "DEFINE_CLEAR_3_4";
    public const string DEFINE_CLEAR_3_5 = "DEFINE_CLEAR_3_5";
    public const string DEFINE_CLEAR_3_6 = "DEFINE_CLEAR_3_6";
    public const string DEFINE_CLEAR_3_7 = "DEFINE_CLEAR_3_7";
    public const string DEFINE_CLEAR_3_8 = "DEFINE_CLEAR_3_8";
    public const string DEFINE_CLEAR_4_1 = "DEFINE_CLEAR_4_1";
    public const string DEFINE_CLEAR_4_2 = "DEFINE_CLEAR_4_2";
    public const string DEFINE_CLEAR_4_3 = "DEFINE_CLEAR_4_3";
    public const string DEFINE_CLEAR_4_4 = "DEFINE_CLEAR_4_4";
    public const string DEFINE_CLEAR_4_5 = "DEFINE_CLEAR_4_5";
    public const string DEFINE_CLEAR_4_6 = "DEFINE_CLEAR_4_6";
    public const string DEFINE_CLEAR_4_7 = "DEFINE_CLEAR_4_7";
    public const string DEFINE_CLEAR_4_8 = "DEFINE_CLEAR_4_8";
    public const string DEFINE_CLEAR_5_1 = "DEFINE_CLEAR_5_1";
    public const string DEFINE_CLEAR_5_2 = "DEFINE_CLEAR_5_2";
    public const string DEFINE_CLEAR_5_3 = "DEFINE_CLEAR_5_3";
    public const string DEFINE_CLEAR_5_4 = "DEFINE_CLEAR_5_4";
    public const string DEFINE_CLEAR_5_5 = "DEFINE_CLEAR_5_5";
    public const string DEFINE_CLEAR_5_6 = "DEFINE_CLEAR_5_6";
    public const string DEFINE_CLEAR_5_7 = "DEFINE_CLEAR_5_7";
    public const string DEFINE_CLEAR_5_8 = "DEFINE_CLEAR_5_8";
    public const string DEFINE_CLEAR_6_1 = "DEFINE_CLEAR_6_1";
    public const string DEFINE_CLEAR_6_2 = "DEFINE_CLEAR_6_2";
    public const string DEFINE_CLEAR_6_3 = "DEFINE_CLEAR_6_3";
    public const string DEFINE_CLEAR_6_4 = "DEFINE_CLEAR_6_4";
    public const string DEFINE_CLEAR_6_5 = "DEFINE_CLEAR_6_5";
    public const string DEFINE_CLEAR_6_6 = "DEFINE_CLEAR_6_6";
    public const string DEFINE_CLEAR_6_7 = "DEFINE_CLEAR_6_7";
    public const string DEFINE_CLEAR_6_8 = "DEFINE_CLEAR_6_8";
    public const string DEFINE_CLEAR_7_1 = "DEFINE_CLEAR_7_1";
    public const string DEFINE_CLEAR_7_2 = "DEFINE_CLEAR_7_2";
    public const string DEFINE_CLEAR_7_3 = "DEFINE_CLEAR_7_3";
    public const string DEFINE_CLEAR_7_4 = "DEFINE_CLEAR_7_4";
    public const string DEFINE_CLEAR_7_5 = "DEFINE_CLEAR_7_5";
    public const string DEFINE_CLEAR_7_6 = "DEFINE_CLEAR_7_6";
    public const string DEFINE_CLEAR_7_7 = "DEFINE_CLEAR_7_7";
    public const string DEFINE_CLEAR_7_8 = "DEFINE_CLEAR_7_8";
    public const string DEFINE_CLEAR_8_1 = "DEFINE_CLEAR_8_1";
    public const string DEFINE_CLEAR_8_2 = "DEFINE_CLEAR_8_2";
    public const string DEFINE_CLEAR_8_3 = "DEFINE_CLEAR_8_3";
    public const string DEFINE_CLEAR_8_4 = "DEFINE_CLEAR_8_4";
    public const string DEFINE_CLEAR_8_5 = "DEFINE_CLEAR_8_5";
    public const string DEFINE_CLEAR_8_6 = "DEFINE_CLEAR_8_6";
    public const string DEFINE_CLEAR_8_7 = "DEFINE_CLEAR_8_7";
    public const string DEFINE_CLEAR_8_8 = "DEFINE_CLEAR_8_8";
    public const string DEFINE_CLEAR_9_1 = "DEFINE_CLEAR_9_1";
    public const string DEFINE_CLEAR_9_2 = "DEFINE_CLEAR_9_2";
    public const string DEFINE_CLEAR_9_3 = "DEFINE_CLEAR_9_3";
    public const string DEFINE_CLEAR_9_4 = "DEFINE_CLEAR_9_4";
    public const string DEFINE_CLEAR_9_5 = "DEFINE_CLEAR_9_5";
    public const string DEFINE_CLEAR_9_6 = "DEFINE_CLEAR_9_6";
    public const string DEFINE_CLEAR_9_7 = "DEFINE_CLEAR_9_7";
    public const string DEFINE_CLEAR_9_8 = "DEFINE_CLEAR_9_8";
    /// <summary>
    /// World 10 keys have a two-digit world number, so key length varies (DEFINE_CLEAR_1_1 versus
    /// DEFINE_CLEAR_10_1); treat keys as whole strings, not as fixed character positions.
    /// </summary>
    public const string DEFINE_CLEAR_10_1 = "DEFINE_CLEAR_10_1";
    public const string DEFINE_CLEAR_10_2 = "DEFINE_CLEAR_10_2";
    public const string DEFINE_CLEAR_10_3 = "DEFINE_CLEAR_10_3";
    public const string DEFINE_CLEAR_10_4 = "DEFINE_CLEAR_10_4";
    public const string DEFINE_CLEAR_10_5 = "DEFINE_CLEAR_10_5";
    public const string DEFINE_CLEAR_10_6 = "DEFINE_CLEAR_10_6";
    public const string DEFINE_CLEAR_10_7 = "DEFINE_CLEAR_10_7";
    public const string DEFINE_CLEAR_10_8 = "DEFINE_CLEAR_10_8";

    //各ステージの星フラグ
    public const string DEFINE_STAR_1_1 = "DEFINE_STAR_1_1";
    /// <summary>
    /// Star keys hold a stage's rating: CheckStarScore writes 0 to 3 into them, and CheckStarAll
    /// reads them with a default of 0, so a stage never rated adds nothing to the total. Both loops
    /// build these strings as "DEFINE_STAR_" + world + "_" + stage instead of using the constants.
    /// Changing a constant's value here would therefore separate it from the key the loops read and
    /// write.
    /// </summary>
    public const string DEFINE_STAR_1_2 = "DEFINE_STAR_1_2";
    public const string DEFINE_STAR_1_3 = "DEFINE_STAR_1_3";
    public const string DEFINE_STAR_1_4 = "DEFINE_STAR_1_4";
    public const string DEFINE_STAR_1_5 = "DEFINE_STAR_1_5";
    public const string DEFINE_STAR_1_6 = "DEFINE_STAR_1_6";
    public const string DEFINE_STAR_1_7 = "DEFINE_STAR_1_7";
    public const string DEFINE_STAR_1_8 = "DEFINE_STAR_1_8";
    public const string DEFINE_STAR_2_1 = "DEFINE_STAR_2_1";
    public const string DEFINE_STAR_2_2 = "DEFINE_STAR_2_2";
    public const string DEFINE_STAR_2_3 = "DEFINE_STAR_2_3";
    public const string DEFINE_STAR_2_4 = "DEFINE_STAR_2_4";
    public const string DEFINE_STAR_2_5 = "DEFINE_STAR_2_5";
    public const string DEFINE_STAR_2_6 = "DEFINE_STAR_2_6";
    public const string DEFINE_STAR_2_7 = "DEFINE_STAR_2_7";
    public const string DEFINE_STAR_2_8 = "DEFINE_STAR_2_8";
    public const string DEFINE_STAR_3_1 = "DEFINE_STAR_3_1";
    public const string DEFINE_STAR_3_2 = "DEFINE_STAR_3_2";
    public const string DEFINE_STAR_3_3 = "DEFINE_STAR_3_3";
    public const string DEFINE_STAR_3_4 = "DEFINE_STAR_3_4";
    public const string DEFINE_STAR_3_5 = "DEFINE_STAR_3_5";
    public const string DEFINE_STAR_3_6 = "DEFINE_STAR_3_6";
    public const string DEFINE_STAR_3_7 = "DEFINE_STAR_3_7";
    public const string DEFINE_STAR_3_8 = "DEFINE_STAR_3_8";
    public const string DEFINE_STAR_4_1 = "DEFINE_STAR_4_1";
    public const string DEFINE_STAR_4_2 = "DEFINE_STAR_4_2";
    public const string DEFINE_STAR_4_3 = "DEFINE_STAR_4_3";
    public const string DEFINE_STAR_4_4 = "DEFINE_STAR_4_4";
    public const string DEFINE_STAR_4_5 = "DEFINE_STAR_4_5";
    public const string DEFINE_STAR_4_6 = "DEFINE_STAR_4_6";
    public const string DEFINE_STAR_4_7 = "DEFINE_STAR_4_7";
    public const string DEFINE_STAR_4_8 = "DEFINE_STAR_4_8";
    public const string DEFINE_STAR_5_1 = "DEFINE_STAR_5_1";
    public const string DEFINE_STAR_5_2 = "DEFINE_STAR_5_2";
    public const string DEFINE_STAR_5_3 = "DEFINE_STAR_5_3";
    public const string DEFINE_STAR_5_4 = "DEFINE_STAR_5_4";
    public const string DEFINE_STAR_5_5 = "DEFINE_STAR_5_5";
    public const string DEFINE_STAR_5_6 = "DEFINE_STAR_5_6";
    public const string DEFINE_STAR_5_7 = "DEFINE_STAR_5_7";
    public const string DEFINE_STAR_5_8 = "DEFINE_STAR_5_8";
    public const string DEFINE_STAR_6_1 = "DEFINE_STAR_6_1";
    public const string DEFINE_STAR_6_2 = "DEFINE_STAR_6_2";
    public const string DEFINE_STAR_6_3 = "DEFINE_STAR_6_3";
    public const string DEFINE_STAR_6_4 = "DEFINE_STAR_6_4";
    public const string DEFINE_STAR_6_5 = "DEFINE_STAR_6_5";
    public const string DEFINE_STAR_6_6 = "DEFINE_STAR_6_6";
    public const string DEFINE_STAR_6_7 = "DEFINE_STAR_6_7";
    public const string DEFINE_STAR_6_8 = "DEFINE_STAR_6_8";
    public const string DEFINE_STAR_7_1 = "DEFINE_STAR_7_1";
    public const string DEFINE_STAR_7_2 = "DEFINE_STAR_7_2";
    public const string DEFINE_STAR_7_3 = "DEFINE_STAR_7_3";
    public const string DEFINE_STAR_7_4 = "DEFINE_STAR_7_4";
    public const string DEFINE_STAR_7_5 = "DEFINE_STAR_7_5";
    public const string DEFINE_STAR_7_6 = "DEFINE_STAR_7_6";
    public const string DEFINE_STAR_7_7 = "DEFINE_STAR_7_7";
    public const string DEFINE_STAR_7_8 = "DEFINE_STAR_7_8";
    public const string DEFINE_STAR_8_1 = "DEFINE_STAR_8_1";
    public const string DEFINE_STAR_8_2 = "DEFINE_STAR_8_2";
    public const string DEFINE_STAR_8_3 = "DEFINE_STAR_8_3";
    public const string DEFINE_STAR_8_4 = "DEFINE_STAR_8_4";
    public const string DEFINE_STAR_8_5 = "DEFINE_STAR_8_5";
    public const string DEFINE_STAR_8_6 = "DEFINE_STAR_8_6";
    public const string DEFINE_STAR_8_7 = "DEFINE_STAR_8_7";
    public const string DEFINE_STAR_8_8 = "DEFINE_STAR_8_8";
    public const string DEFINE_STAR_9_1 = "DEFINE_STAR_9_1";
    public const string DEFINE_STAR_9_2 = "DEFINE_STAR_9_2";
    public const string DEFINE_STAR_9_3 = "DEFINE_STAR_9_3";
    public const string DEFINE_STAR_9_4 = "DEFINE_STAR_9_4";
    public const string DEFINE_STAR_9_5 = "DEFINE_STAR_9_5";
    public const string DEFINE_STAR_9_6 = "DEFINE_STAR_9_6";
    public const string DEFINE_STAR_9_7 = "DEFINE_STAR_9_7";
    public const string DEFINE_STAR_9_8 = "DEFINE_STAR_9_8";
    /// <summary>
    /// These are the last star keys the loops reach, since the outer loop runs i from 1 through 10
    /// inclusive. A world 11 would need both loop bounds and the ResultStar dispatch extended.
    /// </summary>
    public const string DEFINE_STAR_10_1 = "DEFINE_STAR_10_1";
    public const string DEFINE_STAR_10_2 = "DEFINE_STAR_10_2";
    public const string DEFINE_STAR_10_3 = "DEFINE_STAR_10_3";
    public const string DEFINE_STAR_10_4 = "DEFINE_STAR_10_4";
    public const string DEFINE_STAR_10_5 = "DEFINE_STAR_10_5";
    public const string DEFINE_STAR_10_6 = "DEFINE_STAR_10_6";
    public const string DEFINE_STAR_10_7 = "DEFINE_STAR_10_7";
    public const string DEFINE_STAR_10_8 = "DEFINE_STAR_10_8";

    //星の合計数
    public const string DEFINE_STAR_ALL = "DEFINE_STAR_ALL";

    //初回チェックフラグ
    public static bool FIRST_CHECK_FLG = true;

    /// <summary>
    /// Recomputes the grand total from scratch: it reads all 80 DEFINE_STAR_ keys and overwrites
    /// DEFINE_STAR_ALL, so calling it twice gives the same value instead of doubling it. Example:
    /// if only stage 1-1 holds 3 and stage 2-5 holds 2, every other key is missing or 0, and the
    /// stored total is 5.
    /// </summary>
    public static void CheckStarAll()
    {
        // Starts at 0 on each call; nothing is carried over from the previously stored total.
        int star_all = 0;
        // The outer loop is the world (1–10) and the inner loop is the stage (1–8), giving 10 × 8
        // = 80 keys.
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 8; j++)
            {
                // Must produce the same text as the DEFINE_STAR_ constants; for example, i = 3 and
                // j = 7 give "DEFINE_STAR_3_7".
                string star_key = "DEFINE_STAR_" + i + "_" + j;
                // A key that was never written reads as 0 through the default argument, so
                // unplayed stages add nothing to the sum.
                int now_star = PlayerPrefs.GetInt(star_key, 0);
                star_all += now_star;
            }
        }

        // Overwrites the stored total with the fresh sum.
        PlayerPrefs.SetInt(DEFINE_STAR_ALL, star_all);
        // Writes the changed preferences to storage now instead of waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Re-rates every stage from its stored score. For each world i and stage j, it reads
    /// DEFINE_SCORE_i_j, selects the threshold array ResultStar.RESULT_i_j, turns the score into
    /// 0–3 stars and stores the result under DEFINE_STAR_i_j. The stored rating follows the score
    /// in both directions, so a lower score or raised thresholds lower the saved stars. It does not
    /// update DEFINE_STAR_ALL; call CheckStarAll afterwards for that.
    /// </summary>
    public static void CheckStarScore()
    {
        // Only clears the first-check flag; the flag does not gate the loops, so every call
        // re-rates all 80 stages whatever its value.
        if(FIRST_CHECK_FLG){
            FIRST_CHECK_FLG = false;
        }
        // Same 10 × 8 traversal as CheckStarAll: world i from 1 to 10, stage j from 1 to 8, with
        // each stage handled independently of the others.
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 8; j++)
            {
                // Score keys use the same world_stage pattern with a DEFINE_SCORE_ prefix; for
                // example, world 4 stage 2 reads DEFINE_SCORE_4_2.
                string key = "DEFINE_SCORE_" + i + "_" + j;
                // A missing score reads as 0 and is then compared against the stage's thresholds
                // like any other score.
                int retult_score = PlayerPrefs.GetInt(key, 0);

                // Stays null only for an (i, j) pair with no branch below. Every pair in 1–10 ×
                // 1–8 has one, but widening either loop without adding branches would leave it
                // null and make the threshold reads below throw.
                int[] target_star = null;
                // Two-level dispatch: the outer if picks world i, the inner chain picks stage j,
                // and each leaf copies the matching ResultStar array.
                if(i == 1)
                {
                    if (j == 1)
                    {
                        // Clone returns a new array, so the rating code below works on a copy and
                        // leaves ResultStar's shared array as it is; the copy is only read.
                        target_star = (int[])ResultStar.RESULT_1_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_1_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_1_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_1_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_1_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_1_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_1_7.Clone();
                    }
                    else if (j == 8)
                    {
                        // Stage 8 is the last branch in each world; a j outside 1–8 would match
                        // none and leave target_star null.
                        target_star = (int[])ResultStar.RESULT_1_8.Clone();
                    }
                }
                else if(i == 2)
                {
                    // World 2 repeats the same eight stage branches, each reading
                    // ResultStar.RESULT_2_j.
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_2_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_2_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_2_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_2_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_2_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_2_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_2_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_2_8.Clone();
                    }
                }
                else if(i == 3)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_3_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_3_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_3_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_3_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_3_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_3_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_3_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_3_8.Clone();
                    }
                }
                else if(i == 4)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_4_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_4_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_4_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_4_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_4_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_4_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_4_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_4_8.Clone();
                    }
                }
                else if(i == 5)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_5_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_5_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_5_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_5_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_5_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_5_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_5_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_5_8.Clone();
                    }
                }
                else if(i == 6)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_6_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_6_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_6_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_6_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_6_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_6_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_6_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_6_8.Clone();
                    }
                }
                else if(i == 7)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_7_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_7_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_7_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_7_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_7_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_7_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_7_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_7_8.Clone();
                    }
                }
                else if(i == 8)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_8_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_8_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_8_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_8_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_8_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_8_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_8_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_8_8.Clone();
                    }
                }
                else if(i == 9)
                {
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_9_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_9_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_9_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_9_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_9_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_9_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_9_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_9_8.Clone();
                    }
                }
                else if(i == 10)
                {
                    // World 10 is the final world branch, matching the outer loop's upper bound of
                    // 10.
                    if (j == 1)
                    {
                        target_star = (int[])ResultStar.RESULT_10_1.Clone();
                    }
                    else if (j == 2)
                    {
                        target_star = (int[])ResultStar.RESULT_10_2.Clone();
                    }
                    else if (j == 3)
                    {
                        target_star = (int[])ResultStar.RESULT_10_3.Clone();
                    }
                    else if (j == 4)
                    {
                        target_star = (int[])ResultStar.RESULT_10_4.Clone();
                    }
                    else if (j == 5)
                    {
                        target_star = (int[])ResultStar.RESULT_10_5.Clone();
                    }
                    else if (j == 6)
                    {
                        target_star = (int[])ResultStar.RESULT_10_6.Clone();
                    }
                    else if (j == 7)
                    {
                        target_star = (int[])ResultStar.RESULT_10_7.Clone();
                    }
                    else if (j == 8)
                    {
                        target_star = (int[])ResultStar.RESULT_10_8.Clone();
                    }
                }

                // Rating rule: thresholds are read highest first (index 2 for three stars, then 1
                // for two, then 0 for one), the first one the score reaches wins, and each
                // comparison is inclusive. Example with thresholds {1000, 2000, 3000}: a score of
                // 2500 fails 3000 and passes 2000, so next_star = 2; a score of exactly 3000 gets
                // 3; a score of 999 gets 0.
                int next_star = 0;
                // The threshold array needs at least three entries, since index 2 is read first.
                // Because the highest tier is tested first, the rating only rises with the score
                // if the entries ascend; if index 2 were below index 1, a score between them would
                // still get three stars.
                if (target_star[2] <= retult_score)
                {
                    next_star = 3;
                }
                else if (target_star[1] <= retult_score)
                {
                    next_star = 2;
                }
                else if (target_star[0] <= retult_score)
                {
                    next_star = 1;
                }
                else
                {
                    // Also the result for a missing score (read as 0) whenever the first threshold
                    // is above 0; a first threshold of 0 would give one star to every stage,
                    // played or not.
                    next_star = 0;
                }

                // Builds the same string as the matching DEFINE_STAR_ constant, so CheckStarAll
                // reads back what is written here.
                string star_key = "DEFINE_STAR_" + i +"_"+ j;

                // The default of 0 treats a stage with no stored rating as 0 stars, so a freshly
                // computed 0 for such a stage causes no write.
                int now_star = PlayerPrefs.GetInt(star_key, 0);
                // Writes only on change, including downward changes; an unchanged rating leaves
                // the key untouched.
                if (next_star != now_star)
                {
                    PlayerPrefs.SetInt(star_key, next_star);
                }
            }
        }

        // A single Save after all 80 stages rather than one per stage; it runs even when no rating
        // changed.
        PlayerPrefs.Save();
    }
}
