/*
 * Tints this object's TextMesh material with the color set in the inspector.
 */
using UnityEngine;

public class TextColor : MonoBehaviour {

    private TextMesh text_mesh;

    public Color color;

	void Start () {
        text_mesh = gameObject.GetComponent<TextMesh>();
        text_mesh.renderer.material.color = color;
	}
	

	void Update () {
	
	}
}
