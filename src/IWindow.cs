/// <summary>
/// A renderable GUI with a settable visibility flag; its Render hides the inherited member.
/// </summary>
public interface IWindow : IRenderableGUI
{
    bool Visible { get; set; }

    new void Render();
}
