// Stand-in for UnityEngine.UI (uGUI): Text, RawImage, Button, as fields of the game name them.
// Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic, IHostShown
	{
		public string text = "";

		public string HostShown() { return string.IsNullOrEmpty(text) ? null : text; }
	}

	public class RawImage : Graphic, IHostShown
	{
		public Texture texture;

		public string HostShown() { return texture == null ? null : "texture " + texture.name; }
	}

	public class Button : MonoBehaviour { }
}
