/*
 * In-game HUD: Init registers UpdateKillTip as Game's kill callback and shows the current count
 * right away, for example " Kills : 3".
 */
using UnityEngine;
using UnityEngine.UI;

class UI_Doing : AUIBase
{
    [SerializeField]
    private Text killTip;


    public UI_Doing() { }
    internal override void Exit()
    {
    }

    internal override void Init(System.Action[] events)
    {
        Game.Instance.KillTipEvent = UpdateKillTip;
        UpdateKillTip(Game.Instance.KillCount);
    }

    void UpdateKillTip(int killcount)
    {
        killTip.text = " Kills : " + killcount;
    }

}
