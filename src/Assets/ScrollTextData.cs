/*
 * Fades a scrolling text block near the top and bottom mask objects. Between the two masks, alpha
 * is 1. Past either mask, alpha drops by 0.5 for each unit of world y distance and reaches 0 two
 * units out. The viewport object is then deactivated, and it is activated again once alpha rises
 * above 0.
 */
using UnityEngine;

public class ScrollTextData : MonoBehaviour {

    //文字
    public TextMesh[] text;
    //文字ビューポートオブジェクト
    public GameObject text_object;
    //マスクするオブジェクト上部
    public GameObject TopFade;
    //マスクするオブジェクト下部
    public GameObject BottomFade;

    //アルファ値
    private float Alpha = 1.0f;

    void Start() {

	}

	void Update () {
		//上部にいる場合の処理
        if (transform.position.y > TopFade.transform.position.y)
        {
			// Example: 1 unit above the top mask gives 1 - 1/2 = 0.5.
			Alpha = 1.0f - (transform.position.y - TopFade.transform.position.y) / 2;

			if(Alpha < 0){
				Alpha = 0.0f;
			}

			if(Alpha >= 1){
				Alpha = 0.0f;
			}
		}
        //下部にいる場合の処理
		else if(transform.position.y < BottomFade.transform.position.y){
			Alpha = 1.0f - (BottomFade.transform.position.y - transform.position.y) / 2;

			if(Alpha < 0){
				Alpha = 0.0f;
			}
			
			if(Alpha >= 1){
				Alpha = 0.0f;
			}
		}
        //他はアルファ1.0f
        else {
			Alpha = 1.0f;
        }

        //文字にアルファを反映
        for (int i = 0; i < text.Length; i++) {
            text[i].color = new Color(text[i].color.r, text[i].color.g, text[i].color.b, Alpha);
        }

        //アルファ値が0の場合オブジェクトの非有効化
        if (Alpha <= 0) {
            if(text_object.activeSelf){
		        text_object.SetActive(false);
		    }
        //それ以外はオブジェクトの有効化
        } else {
            if (!text_object.activeSelf) {
                text_object.SetActive(true);
            }
        }
	}
}
