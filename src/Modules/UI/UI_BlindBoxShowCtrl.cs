/*
 * Previews the equipment in one blind box on a player model or a baby model, picked by the series
 * config. Show stores both configs and reads the preview gender from the series. For the player it
 * starts a coroutine that asks the GUI module for a UI player dressed in the box's equipment; for
 * the baby it builds the model at once. GetShowEquip fills the two shared equipment lists that
 * both loaders read, so m_config must be set before either loader runs. ClickClose tears down
 * whichever model exists, empties the lists and configs, and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Baby;
using Common;
using NewPlayer;
using UnityEngine;

namespace Modules.UI
{
    public class UI_BlindBoxShowCtrl : MonoBehaviour
    {
        [SerializeField] private UISprite m_CloseBtn;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private UI_BabyTexture m_textureBaby;
        private UIPlayer mSelfCharacter;
        private Baby.Baby mSelfBaby;
        private Item_t_blindbox m_config;
        private Item_t_blindbox_series m_seriesConfig;
        /// <summary>
        /// Gender from the series config, set in Show; LoadBabyModel maps it to a baby model id.
        /// </summary>
        private ClientData.Sex_Type m_ShowSex;
        /// <summary>
        /// Filled by GetShowEquip(false) with item data for the player path, then handed both to
        /// ShowUIPlayer and to PutOnAllCostumes once the model exists.
        /// </summary>
        List<ClientData.ClientItemData> m_ListPlayerEquip = new List<ClientData.ClientItemData>();
        /// <summary>
        /// Filled by GetShowEquip(true) with raw item ids, which the baby path passes to
        /// CreateModel.
        /// </summary>
        List<uint> m_ListBabyEquip = new List<uint>();

        public void Start()
        {
            UIEventListener.Get(m_CloseBtn.cachedGameObject).onClick = ClickClose;
        }

        public void Show(Item_t_blindbox config, Item_t_blindbox_series seriesConfig)
        {
            m_config = config;
            m_seriesConfig = seriesConfig;
            // f_Gender is cast straight into Sex_Type, so its numbering must match that enum.
            m_ShowSex = (ClientData.Sex_Type)seriesConfig.f_Gender;
            // An f_Baby of zero selects the player model; any other value selects the baby
            // texture.
            if(seriesConfig.f_Baby == 0)
            {
                m_CharacterCtr.gameObject.SetActive(true);
                m_textureBaby.gameObject.SetActive(false);
                // Runs on the shared UICoroutine runner, not on this component; this object may
                // still be inactive until the end of Show, and Unity cannot start a coroutine on
                // an inactive object.
                UICoroutine.uiCoroutine.StartCoroutine(LoadPlayerModel());
            }
            else
            {
                m_CharacterCtr.gameObject.SetActive(false);
                m_textureBaby.gameObject.SetActive(true);
                LoadBabyModel();
            }
            gameObject.SetActive(true);
        }

        System.Collections.IEnumerator LoadPlayerModel()
        {
            bool isLoad = false;
            GetShowEquip(false);
            // The callback sets isLoad, keeps the model, creates its role camera, puts the box's
            // costumes on it and gives it to m_CharacterCtr, which displays it.
            Common.AppInterface.GUIModule.ShowUIPlayer(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.ModelID, m_ListPlayerEquip, result =>
            {
                isLoad = true;
                mSelfCharacter = result;
                mSelfCharacter.CreateRoleCamera();
                mSelfCharacter.PutOnAllCostumes(m_ListPlayerEquip);
                m_CharacterCtr.TargetPlayer = mSelfCharacter;
            }, null, false, true, true );
            // Yields one frame at a time until the load callback above has run.
            while (!isLoad)
            {
                yield return null;
            }
        }

        public void LoadBabyModel()
        {
            // Stays 0 if m_ShowSex is none of Boy, Girl or Both.
            uint model = 0;
            GetShowEquip(true);
            // Boy maps to id 3 and Girl to id 4.
            if(m_ShowSex == ClientData.Sex_Type.Boy)
            {
                model = 3;
            }
            else if(m_ShowSex == ClientData.Sex_Type.Girl)
            {
                model = 4;
            }
            else if(m_ShowSex == ClientData.Sex_Type.Both)
            {
                // For Both the preview follows the first baby in ClientBaby: a Boy gives 3 and any
                // other sex gives 4.
                if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientBaby>.Singleton.Babies.Count > 0)
                {
                    if(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientBaby>.Singleton.Babies[0].EnumSex == ClientData.Sex_Type.Boy)
                    {
                        model = 3;
                    }
                    else
                    {
                        model = 4;
                    }
                }
                else
                {
                    System.Random random = new System.Random();
                    // Next(3, 5) returns 3 or 4, the two ids used above.
                    model = (uint)random.Next(3, 5);
                }
            }
            // CreateModel gets the item ids that GetShowEquip(true) just collected.
            mSelfBaby = m_textureBaby.BabyRenderer.CreateModel(model, m_ListBabyEquip);
            m_textureBaby.BabyRenderer.ShowBaby(mSelfBaby);
        }

        public void GetShowEquip(bool isBaby)
        {
            // Both lists are cleared on every call, so only the list for the requested mode holds
            // data afterwards.
            m_ListBabyEquip.Clear();
            m_ListPlayerEquip.Clear();
            if(m_config != null)
            {
                // Reward items are parsed from f_ContainItemID, and each one is turned into item
                // data so it can be checked with IsEquip; rewards that are not equipment are
                // dropped.
                List<GameHelper.RewardItem> list = GameHelper.ParseRewards(m_config.f_ContainItemID);
                for (int i = 0, icount = list.Count; i < icount; i++)
                {
                    ClientData.ClientItemData itemData = ClientData.ClientItemData.CreateItem(list[i].ItemID);
                    if (itemData.IsEquip())
                    {
                        if (isBaby)
                        {
                            m_ListBabyEquip.Add(list[i].ItemID);
                        }
                        else
                        {
                            m_ListPlayerEquip.Add(itemData);
                        }
                    }
                }
            }
            else
            {
                // With no config both lists stay empty, so the model is shown without the box's
                // equipment.
                Debug.LogError("Error Config");
            }
        }

        public void ClickClose(GameObject go)
        {
            // The controller's reference is cleared before the character is destroyed.
            m_CharacterCtr.TargetPlayer = null;
            if (mSelfCharacter != null)
            {
                // The model, its role camera and its entry in the player manager, found by number,
                // are all released, and the field is nulled so a second close skips them.
                mSelfCharacter.Destroy();
                mSelfCharacter.DestroyRoleCamera();
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }
            if(mSelfBaby != null)
            {
                mSelfBaby.PutOffAllCostumes();
                mSelfBaby.Destroy();
                mSelfBaby = null;
            }
            // Clean is called on both paths, even when only the player model was shown.
            m_textureBaby.Clean();
            m_ListPlayerEquip.Clear();
            m_ListBabyEquip.Clear();
            // With the configs nulled, GetShowEquip would log an error until Show supplies new
            // ones.
            m_config = null;
            m_seriesConfig = null;
            gameObject.SetActive(false);
        }
    }
}
