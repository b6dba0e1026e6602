using UnityEngine;

//-----------------------------------
//-------大砲ボタン
//-------
//-----------------------------------
public class CannonBt : MonoBehaviour
{
}
