/// <summary>
/// Contract for any object that draws itself through one parameterless Render call.
/// </summary>
public interface IRenderableGUI
{
    void Render();
}
