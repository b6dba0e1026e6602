/*
 * Shows one triangle per cleared stage of selectArea, with triangle i standing for stage i+1.
 * Every fixed step it copies the linked AreaCheck's button color onto the triangles, alpha pulse
 * included.
 */
using UnityEngine;

public class ClearTriangle : MonoBehaviour {

	public	AreaCheck	areaCheck;
	public	int			selectArea;
	public tk2dSprite[] triangleList;

	void Start () {
		
		for (int i = 0; i < triangleList.Length; i++) {

			int stage = i+1;
			//	セーブした情報を表示
			if (PlayerPrefs.GetInt ("DEFINE_CLEAR_" + selectArea + "_" + stage, 0) == 0) {

				triangleList [i].gameObject.SetActive (false);

			}else{
				
				triangleList [i].gameObject.SetActive (true);

			}

		}

	}
	
	void FixedUpdate () {

		for (int i = 0; i < triangleList.Length; i++) {
		
			triangleList[i].color	=	areaCheck.btColor;
		
		}
	
	}


}
