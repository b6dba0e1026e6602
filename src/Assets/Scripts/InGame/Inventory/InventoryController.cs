/*
 * Makes an inventory slot's item object follow the pointer after a tap. The item snaps back to its
 * slot on a second tap, or when ItemDateManagement sends ItemSet.
 */
using UnityEngine;

public class InventoryController : MonoBehaviour {

	public tk2dSprite Item;
	public GameObject ItemObj;
	int ItemNo;
	public Camera tk2dcamera;
	bool moveflg;
	Vector3 MousePosition;
	public ItemDateManagement IDM;
	Color NoItemColor = new Color(1,1,1,0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(moveflg){
		MousePosition = Input.mousePosition;
			// Converts the pointer position to world space with the tk2d camera and keeps this
			// slot's z.
			MousePosition = tk2dcamera.ScreenToWorldPoint(MousePosition);
			MousePosition.z = transform.position.z;
		ItemObj.transform.position = MousePosition;
		}
	}

	void ItemTap()
	{
		if(moveflg) {
			moveflg = false;
			ItemObj.transform.localPosition = Vector3.zero;
			IDM.SelectCancel();
		}
		else {
			moveflg = true;IDM.SelectItem(gameObject);
		}
		Debug.Log ("Tap!!");
	}

	void ItemSet(){
		moveflg = false;
		ItemObj.transform.localPosition = Vector3.zero;
	}
}
