/*
 * Shows a party game's end result for two seconds. Show loads the two textures, shows the root,
 * and looks up the winner's name from the game's maxScoreID among the current room's entered
 * players. With a winner it fills in the congratulation line and any nonzero gem and gold rewards;
 * without one it shows the no-winner tip. Hide is scheduled by method name, and the image assets
 * stay loaded until the component is destroyed.
 */
using ClientData;
using Common;
using UnityGMClient.Network.Utility;
using UnityEngine;


namespace Modules.UI
{    
    public class PartyGameEndWnd : MonoBehaviour
    {
        [SerializeField]
        GameObject root;
        [SerializeField]
        GameObject noWinnerTips;
        [SerializeField]
        UITexture txBG;
        [SerializeField]
        UITexture txEnd;
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblGoldReward;
        [SerializeField]
        UILabel lblGemReward;
        [SerializeField]
        UIGrid lblGrid;

        ImageAssetItem bgAsset, endAsset;
        bool hasWinner = false;

        public void Show(ClientPartyGame lastGame)
        {
            LoadTexture();

            root.SetActive(true);
            // Both reward labels start hidden, so a zero reward in this game leaves no text from
            // an earlier show on screen.
            lblGoldReward.cachedGameObject.SetActive(false);
            lblGemReward.cachedGameObject.SetActive(false);

            string winner = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetEnteredPlayerName(lastGame.maxScoreID);
            // A null or empty name counts as no winner.
            hasWinner = !string.IsNullOrEmpty(winner);
            if (hasWinner)
            {
                noWinnerTips.SetActive(false);
                lblName.cachedGameObject.SetActive(true);
                if (lastGame.rewardGem != 0)
                {
                    lblGemReward.cachedGameObject.SetActive(true);
                    lblGemReward.text = string.Format("{0}{1}", lastGame.rewardGem.ToString(), Localization.Get("钻石"));
                }
                if (lastGame.rewardGold != 0)
                {
                    lblGoldReward.cachedGameObject.SetActive(true);
                    lblGoldReward.text = string.Format("{0}{1}", lastGame.rewardGold.ToString(), Localization.Get("金币"));
                }                
                lblName.text = string.Format(Localization.Get("恭喜{0}获得"), winner);
                // Reposition runs after the reward labels have been switched on or off, so the
                // grid lays out their current state.
                lblGrid.Reposition();
            }
            else
            {
                noWinnerTips.SetActive(true);
                lblName.cachedGameObject.SetActive(false);
            }

            // Invoke finds Hide by its name string, so renaming Hide stops the window from
            // closing. Each Show call schedules its own Hide two seconds later.
            this.Invoke("Hide", 2.0f);
        }

        public void Hide()
        {
            root.SetActive(false);
        }

        void LoadTexture()
        {
            // Each asset is created and loaded only on the first show and is reused after that.
            // The texture is set in the load callback, so it may appear after the root is already
            // visible.
            if (null == bgAsset)
            {
                bgAsset = new ImageAssetItem("PartyRoom", "BG_YachtRoom_LoverMore", true, false);
                bgAsset.Load(() =>
                {
                    txBG.mainTexture = bgAsset.TexObject;
                    txBG.MakePixelPerfect();
                });
            }
            if (null == endAsset)
            {
                endAsset = new ImageAssetItem("PartyRoom", "PartyGameEnd", true, true);
                endAsset.Load(() =>
                {
                    txEnd.mainTexture = endAsset.TexObject;
                    txEnd.MakePixelPerfect();
                });
            }
        }

        void OnDestroy()
        {
            // Releases the assets that LoadTexture created. The fields are nulled so no later code
            // uses a destroyed asset.
            if (null != bgAsset)
            {
                bgAsset.Destroy();
                bgAsset = null;
            }
            if (null != endAsset)
            {
                endAsset.Destroy();
                endAsset = null;
            }
        }
    }
}
