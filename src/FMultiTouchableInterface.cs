/// <summary>
/// Contract for objects that take all current touches in one call.
/// </summary>
public interface FMultiTouchableInterface
{
	void HandleMultiTouch(FTouch[] touches);
}
