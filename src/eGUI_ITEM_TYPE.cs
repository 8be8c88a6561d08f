/// <summary>
/// Lists three GUI item kinds: image, text and button.
/// </summary>
public enum eGUI_ITEM_TYPE
{
	Image,
	Text,
	Button
}
