// Stand-in for Unity's UI, not Unity itself: the text and image that the game's scripts set.
namespace UnityEngine.UI {

public class Text : Component {
	public string text;
}

public class Image : Component {
	public Sprite sprite;
}

}
