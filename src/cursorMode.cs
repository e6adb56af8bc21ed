/// <summary>
/// The HUD cursor's mode, held by hudController, which starts in CrossHair.
/// </summary>
public enum cursorMode
{
	CrossHair,
	Selection
}
