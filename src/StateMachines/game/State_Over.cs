/*
 * Ends a round: entry adds the round's kills to the saved totals and changes the saved integral.
 * It then opens the over screen with GoNext as its only action and may show an ad. It has no
 * successor, so GoNext exits the state by hand and stops the game state machine.
 */
using StateMachines;
using UnityEngine;

namespace StateMachines.game
{
    class State_Over : AState
    {
        UI_Over ui;
        public State_Over() { }

        public override IState NextState
        {
            get
            {
                return null;
            }
        }

        public override void ExitState()
        {
            ui.Exit();
            EnemyManager.Instance.DestroyAll();
            PlayerManager.Instance.DestroyAll();
            UIManager.Instance.CloseUI("UI_Over");
        }

        public override void UpdateState(float deltaTime)
        {
          
        }

        internal override void InitState()
        {
            // Kills are added to the saved total on both a win and a loss.
            GameSave.Instance.KillCount += Game.Instance.KillCount;
            ui = (UI_Over)UIManager.Instance.GetUI("UI_Over", true);
            ui.Init(new System.Action[] { GoNext });
            //计算角色得分
            if (Game.Instance.currentResult)
            {
                //玩家胜利
                GameSave.Instance.CurrentIntegral += Game.Instance.KillCount;
            }
            else
            {
                //玩家失败
                GameSave.Instance.CurrentIntegral -= 1;
                Game.Instance.currentLoseCountAtThisLevel++;
            }
            AdvertisingDisplay();
        }

        void GoNext()
        {

            // NextState is null, so ChangeState would refuse and never call ExitState; it is
            // called directly here instead.
            ExitState();
            //result state 需要重置 stateMachine 状态
            ((GameStateMachine)stateMachine).StopStateMachine();
        }

        void AdvertisingDisplay()
        {
            //计算该显示广告的频率
            Debug.Log("上次播放广告时间：" + GameSave.Instance.LastDisplayAdsTime);
            // The round counter rises on every call, and only every AdsDisplayFrequency-th round
            // goes further; with a frequency of 3, rounds 3, 6 and 9 pass. At least
            // AdsDisplayIntervalTime minutes must also have passed since the last ad. The third
            // counted display of the day shows a rate prompt instead of an interstitial.
            if ((++GameDefine.This_Runing_RoundCount) % GameDefine.AdsDisplayFrequency == 0)
            {
                //满足当前循环次数
                if ((System.DateTime.Now - GameSave.Instance.LastDisplayAdsTime).TotalMinutes >= GameDefine.AdsDisplayIntervalTime)
                {
                    //满足 可以显示广告的分钟间距
                    GameSave.Instance.TodayDisplayAdsCount++;
                    if (GameSave.Instance.TodayDisplayAdsCount == 3)
                    {
                        AndroidSDK.Instance.Rate(RateBack, false);
                    }
                    else
                    {
                        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
                    }
                    GameSave.Instance.LastDisplayAdsTime = System.DateTime.Now;
                }
            }
        }

        private void RateBack(bool result) { }
        private void VideoBack(bool result) { }
        private void VideoPass() { }
    }
}
