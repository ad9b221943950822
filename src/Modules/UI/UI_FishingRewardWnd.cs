/*
 * Shows the outcome of one fishing round. ExData carries the caught fish's item id, with 0 for a
 * miss. A nonzero id shows the success mode with the fish icon, success banner, name label and a
 * sound; zero shows the failed mode with its own image. Closing through the grey background
 * decides what happens next: fish again at the current spot, report that food has run out, or
 * cancel fishing. Textures loaded on show are destroyed on hide, so each show loads its own.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FishingRewardWnd : Modules.UI.UIWndBase
    {

        [SerializeField]
        private GameObject m_Mode_Success;
        [SerializeField]
        private GameObject m_Mode_Falid;
        [SerializeField]
        private UITexture m_Tex_Fish;               //鱼
        [SerializeField]
        private UITexture m_TexSuccessTex;
        [SerializeField]
        private UILabel m_Label_Res;    //结果
        [SerializeField]
        private UITexture m_Tex_Falid;              //失败
        [SerializeField]
        private GameObject m_Bg_Grey;


        private uint rewardID;
        private ImageAssetItem fishAsset;
        private ImageAssetItem successAsset;
        private ImageAssetItem faildAsset;

        public override void InitWndOnAwake()
        {
            UIEventListener.Get(m_Bg_Grey).onClick = OnCloseClick;
        }

        public override void OnShowWnd(Modules.UI.UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // An unboxing cast: ExData must be a boxed uint, as UI_FishingCommonWnd.EndFishRes
                // passes it.
                rewardID =(uint)wndData.ExData;
                Init();
            }
            else
            {
                Debug.Log("DataError");
            }
        }

        private void Init()
        {
            if (rewardID != 0)
            {
                m_Mode_Falid.SetActive(false);
                m_Mode_Success.SetActive(true);
                Item_t_item items = Config_t_item.Singleton.GetConfig(rewardID);
                // Each asset is created only while null. OnHideWnd nulls them, so a later show
                // loads the icon for that round's fish.
                if (fishAsset == null)
                {
                    fishAsset = new ImageAssetItem("ItemIcon/", items.f_IconName, true);
                    fishAsset.Load(() =>
                    {
                        m_Tex_Fish.mainTexture = fishAsset.TexObject;
                    });
                }
                if (successAsset == null)
                {
                    successAsset = new ImageAssetItem("UI_BG/", "fishingsuccess", true,true);
                    successAsset.Load(() =>
                    {
                        m_TexSuccessTex.mainTexture = successAsset.TexObject;
                    });
                }
            
                // NGUI color tags take bare hex, so "#" is stripped. For example, f_NameColor
                // "#FF8800" and name "Carp" give "[FFFFFFFF]<text>[-][FF8800]Carp[-]".
                m_Label_Res.text = $"[FFFFFFFF]{ Localization.Get("钓到了")}[-][{items.f_NameColor.Replace("#", "")}]{items.f_Name}[-]";
                 Common.AudioManager.PlayAudio("getreward", Common.eAudioChannel.Sound_UI);
            }
            else
            {
                m_Mode_Success.SetActive(false);
                m_Mode_Falid.SetActive(true);
                if (faildAsset == null)
                {
                    faildAsset = new ImageAssetItem("UI_BG/", "FishingFaildNPC", true);
                    faildAsset.Load(() =>
                    {
                        m_Tex_Falid.mainTexture = faildAsset.TexObject;
                    });
                }
            }
        }

        /// <summary>
        /// With a current fishing parameter and food below 1, this broadcasts "str_OnFishNoFood",
        /// which closes the fishing window and leaves the action state. With food left, it sends
        /// the player back to the spot at that parameter's index. Without a parameter, it cancels
        /// fishing.
        /// </summary>
        private void OnCloseClick(GameObject go)
        {
            if (CSingleton<ClientFish>.Singleton.CurFishParame != null)
            {
                if (CSingleton<ClientFish>.Singleton.FishFoodCount < 1)
                {
                    Common.Messenger.Messenger.Broadcast("str_OnFishNoFood");
                }
                else
                {
                    Common.Messenger.Messenger<byte>.Broadcast("LocalPlayerGoToFish", CSingleton<ClientFish>.Singleton.CurFishParame.index);
                }
            }
            else
            {
                Common.Messenger.Messenger.Broadcast("LocalPlayerCancelFish");
            }

            // Closes after the broadcast, so listeners act while this window is still open.
            Close();
       
        }
        public override void OnHideWnd()
        {
            // Each non-null asset is destroyed and nulled, whichever mode was shown.
            if (fishAsset != null)
            {
                fishAsset.Destroy();
                fishAsset = null;
            }
            if (successAsset != null)
            {
                successAsset.Destroy();
                successAsset = null;
            }
            if (faildAsset != null)
            {
                faildAsset.Destroy();
                faildAsset = null;
            }
       
        }
        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_fish_endfishreward;
        }

    }
}
