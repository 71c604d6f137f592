using UnityEngine.UI;

/// <summary>
/// A text component whose text the menus set at run time.
/// </summary>
public class LocalizedText : Text
{
}
