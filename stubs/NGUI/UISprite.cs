// Stand-in for NGUI's UISprite: a widget showing the named sprite.
public class UISprite : UIWidget
{
	public string spriteName;
}
