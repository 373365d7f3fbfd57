/// <summary>
/// Single-touch contract: a priority, then began (returns bool), moved, ended and canceled
/// handlers.
/// </summary>
public interface FSingleTouchableInterface
{
	int touchPriority
	{
		get;
	}
	bool HandleSingleTouchBegan(FTouch touch);
	void HandleSingleTouchMoved(FTouch touch);
	void HandleSingleTouchEnded(FTouch touch);
	void HandleSingleTouchCanceled(FTouch touch);
}
