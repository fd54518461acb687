using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 顶层UI
/// </summary>
class UI_Tip : AUIBase
{
    [SerializeField]
    private BasicTween tip_LevelUp;



    public UI_Tip() { }

    private void Awake()
    {

       
    }
    internal override void Exit()
    {
    }

    internal override void Init(System.Action[] events)
    {
        // Moved to last sibling, so it draws above the other UI under the same parent.
        transform.SetAsLastSibling();
    }
     
    /// <summary>
    /// Restarts the popup for each call, so quick repeated gains show only the latest number.
    /// </summary>
    public void PlayerLevelUpTip(int indexCount)
    {
        tip_LevelUp.GetComponent<Text>().text = "+"+indexCount;
        tip_LevelUp.OnFinshed = () =>
        {
            // The text is cleared when the tween ends so no stale value stays on screen.
            tip_LevelUp.GetComponent<Text>().text = string.Empty;
        };
        tip_LevelUp.Stop();
        tip_LevelUp.Play(); 
    }



}
