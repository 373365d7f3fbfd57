/// <summary>
/// Lists the horizontal text alignment modes a label can use.
/// </summary>
public enum FLabelAlignment
{
	Center,
	Left,
	Right,
	Custom
}
