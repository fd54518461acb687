/*
 * Round-end screen: Init stores the restart action and fills in the placement, kills, win or lose
 * panels and a name line. The restart button is wired once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

class UI_Over : AUIBase
{
    [SerializeField]
    private Button restart;
    [SerializeField]
    private Text rank;
    [SerializeField]
    private Text kill;
    [SerializeField]
    private GameObject killTip;

    [SerializeField]
    private GameObject title;

    [SerializeField]
    private GameObject winTip;


    [SerializeField]
    private GameObject loseTip;





    public UI_Over() { }


    private void Awake()
    {
        restart.onClick.AddListener(GoNext);

    }

    internal override void Init(System.Action[] events)
    {
        onGoNext = events[0];


        // A win shows 1 and a loss shows allRoles.Count + 1; with 4 entries in allRoles the text
        // is "5".
        rank.text = (Game.Instance.currentResult ? 1 : Game.Instance.allRoles.Count + 1).ToString();
        kill.text = Game.Instance.KillCount.ToString();

        title.SetActive(Game.Instance.currentResult);
        winTip.SetActive(Game.Instance.currentResult);
        loseTip.SetActive(!Game.Instance.currentResult);
        if (Game.Instance.currentResult)
        { 
                killTip.GetComponentInChildren<Text>().text = GameSave.Instance.LocalPlayerName == string.Empty ? "Player" : GameSave.Instance.LocalPlayerName;
      
        }
        else if (Game.Instance.currentPlayer.LastCollider)
        {
            killTip.GetComponentInChildren<Text>().text = ((Enemy)Game.Instance.currentPlayer.LastCollider)._Name.GetNameStr();
        }
        else
        {
            killTip.GetComponentInChildren<Text>().text = "yourself";
        }






    }

    internal override void Exit()
    {
        AndroidSDK.Instance.CAll_DestroyBannerAd();
    }


}
