using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The fish house, opened from the aquarium: where the player's caught fish wait, to be put
    /// into the water, reused for a quick surprise or sent to a family member.
    /// </summary>
    public class UI_Aquarium_FishHourse : UIWndBase, IFishHourse
    {
        [SerializeField] private GameObject m_Btn_Close;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_fishhourse;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Close).onClick = (GameObject x) =>
            {
                Close();
            };
        }

        // The client has no request that puts a caught fish into the water or reuses it.
        public void FishEnwater(RewardItemElem item)
        {
        }

        public void FishReUse(RewardItemElem item)
        {
        }

        public void FishSend(uint fishID)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_family, UIFlag.none, false, fishID);
        }
    }
}
