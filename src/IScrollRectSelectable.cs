/// <summary>
/// Implemented by children of a ScrollRectExtension's content, which calls Select on the child
/// nearest the view centre when Return is released.
/// </summary>
public interface IScrollRectSelectable
{
    void Select();
}
