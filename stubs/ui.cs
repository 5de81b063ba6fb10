// Stand-in for the game engine's UI components (namespace UnityEngine.UI): text and images that keep
// what the scripts set. Nothing is drawn. Only the members the scripts call.
namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;

		public void SetNativeSize() { }
	}
}
