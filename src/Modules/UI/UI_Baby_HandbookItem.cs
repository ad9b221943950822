/*
 * A handbook cell for one item id: Init stores the id, a click callback and the state, and Refresh
 * maps the state to the red dot and the lock overlay. Start loads the item icon unless the cell is
 * locked, and wires the click. A click on a finished entry requests its reward, a click on a
 * rewarded entry opens item info, and the callback fires in every case. A successful reward reply
 * shows the parsed rewards and moves the cell to Rewarded.
 */
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Baby_HandbookItem : MonoBehaviour
    {
        [SerializeField] private GameObject m_unlockImage;
        [SerializeField] private UITexture m_handbookImage;
        [SerializeField] private GameObject m_redPoint;
        private uint m_itemId;
        private EBabyHandbookState m_state;
        private Action<uint> OnClickSelfCallback;
        private Common.ImageAssetItem m_assetImage;

        void Start()
        {
            // The icon is loaded once, from the state at Start; a later Refresh out of Locked does
            // not load it.
            if (m_state != EBabyHandbookState.EBabyHandbookState_Locked)
            {
                m_assetImage = new Common.ImageAssetItem("ItemIcon/",
                    CSingleton<ClientData.ClientItem>.Singleton.GetItemIconName(
                        Config_t_item.Singleton.GetConfig(m_itemId)));
                m_assetImage.Load(() => { m_handbookImage.mainTexture = m_assetImage.TexObject; });
            }

            UIEventListener.Get(gameObject).onClick = (x) =>
            {
                if (m_state == EBabyHandbookState.EBabyHandbookState_Finished)
                {
                    CSingleton<ClientData.ClientBaby>.Singleton.GetHandbookReward(m_itemId, OnGetRewardSuc);
                }
                else if (m_state == EBabyHandbookState.EBabyHandbookState_Rewarded)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_info, ClientData.ClientItemData.CreateItem(m_itemId));
                }

                // Runs after the state action, including for locked cells.
                if (OnClickSelfCallback != null)
                    OnClickSelfCallback(m_itemId);
            };
        }

        public void Init(uint itemId, EBabyHandbookState state, System.Action<uint> callback)
        {
            m_itemId = itemId;
            OnClickSelfCallback = callback;
            Refresh(state);

            transform.localPosition = Vector3.one;
            gameObject.SetActive(true);
        }

        public void Refresh(EBabyHandbookState state)
        {
            m_state = state;
            // Only Finished shows the red dot and only Locked shows the lock image; Rewarded and
            // any other state show neither.
            if (state == EBabyHandbookState.EBabyHandbookState_Locked)
            {
                m_redPoint.SetActive(false);
                m_unlockImage.SetActive(true);
            }
            else if (state == EBabyHandbookState.EBabyHandbookState_Finished)
            {
                m_redPoint.SetActive(true);
                m_unlockImage.SetActive(false);
            }
            else
            {
                m_redPoint.SetActive(false);
                m_unlockImage.SetActive(false);
            }
        }

        void OnGetRewardSuc(GameMsg_S2C_BabyHandbookRewardRes res)
        {
            // Clears the wait indicator before either outcome is handled.
            UIMessageMgr.ShowMsgWait(false, "");
            if (res.code == 0)
            {
                // The rewards come from the handbook config's f_RewardOfLight for this item, not
                // from the reply.
                var rewards =
                    GameHelper.ParseRewardItems(
                        Config_t_baby_travel_handbook.Singleton.GetConfig(m_itemId).f_RewardOfLight);
                UIManager.ShowUISync(UIFlag.ui_item_reward, rewards);
                Refresh(EBabyHandbookState.EBabyHandbookState_Rewarded);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(res.code.ToString());
            }
        }

        void OnDestroy()
        {
            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                // The texture reference is cleared along with the asset it came from.
                m_handbookImage.mainTexture = null;
            }
        }
    }
}
