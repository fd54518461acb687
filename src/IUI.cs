/// <summary>
/// A screen that moves the flow on when its work is done.
/// </summary>
public interface IUI
{
    void GoNext();
}
