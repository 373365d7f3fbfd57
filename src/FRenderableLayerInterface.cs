/// <summary>
/// Contract for layers that update themselves given a render depth.
/// </summary>
public interface FRenderableLayerInterface
{
	void Update(int depth);
}
