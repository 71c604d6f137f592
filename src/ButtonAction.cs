/// <summary>
/// The actions that dialog buttons run.
/// </summary>
public static class ButtonAction
{
	public delegate void DialogBoxButtonAction();
}
