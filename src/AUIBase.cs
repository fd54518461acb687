using UnityEngine;

/// <summary>
/// Base of every screen: Init receives the actions the screen calls, GoNext calls onGoNext.
/// </summary>
abstract class AUIBase : MonoBehaviour, IUI
{
    protected System.Action onGoNext;

    internal abstract void Init(System.Action[] events);

    internal abstract void Exit();

    public void GoNext()
    {
        if (onGoNext != null)
        {
            onGoNext();
        }
    }
}
