using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Modules.UI;
using NewPlayer;
using UnityEngine;

namespace Modules.Sys
{
    /// <summary>
    /// 界面模块: the 3D things the windows show — characters, models, fish, spirits and gods in
    /// the UI model root, each drawn into a texture — and the scenes behind some windows: the
    /// world map, the wishing well, the love tree, the rank stage and the idol stages. Each is
    /// made the first time it is asked for and let go by its Destroy call.
    /// </summary>
    public class GUIModule : IGUIModule
    {
        private UIPlayerManager m_PlayerManager;
        private WishingWellController m_WishingWell;
        private LoveTreeController m_LoveTree;
        private WorldMapController m_WorldMap;
        private RankController m_Rank;
        private IdolStageController m_IdolStage;
        private BillboardUI m_Billboard;
        private GameObject m_UIModelLight;
        private Dictionary<uint, UISpirit> m_Spirits = new Dictionary<uint, UISpirit>();
        private Dictionary<uint, UISacrificeBoss> m_Bosses = new Dictionary<uint, UISacrificeBoss>();
        private bool m_ListenDisconnect;

        public void Start()
        {
            m_ListenDisconnect = true;
        }

        public void Update()
        {
            if (m_PlayerManager != null)
            {
                m_PlayerManager.Update();
            }
            foreach (UISpirit spirit in m_Spirits.Values)
            {
                spirit.Update();
            }
            if (m_Rank != null)
            {
                m_Rank.Update();
            }
        }

        public void LateUpdate()
        {
        }

        public void OnGUI()
        {
        }

        /// <summary>The light over the UI models, made once under their root.</summary>
        public GameObject GetUIModelLight(float intensity = 0.75f)
        {
            if (m_UIModelLight == null)
            {
                m_UIModelLight = new GameObject("UIModelLight");
                m_UIModelLight.transform.parent = PlayerManager.Root;
                m_UIModelLight.transform.localRotation = Quaternion.Euler(50f, -30f, 0f);
            }
            return m_UIModelLight;
        }

        public UIPlayerManager PlayerManager
        {
            get
            {
                if (m_PlayerManager == null)
                {
                    m_PlayerManager = new UIPlayerManager();
                }
                return m_PlayerManager;
            }
        }

        public void DestoryPlayerManagerGameObject()
        {
            if (m_PlayerManager != null)
            {
                m_PlayerManager.Destroy();
                m_PlayerManager = null;
                m_UIModelLight = null;
            }
        }

        public void ShowUIPlayer(uint modelID, List<ClientItemData> costumes, Action<UIPlayer> callback, ClientSpiritData leadingSpirit = null, bool isUseSpiritSkill = false, bool isPlayEnterAnim = true, bool isShowAction = true)
        {
            PlayerManager.ShowUIPlayer(modelID, costumes, callback, leadingSpirit, isUseSpiritSkill, isPlayEnterAnim, isShowAction);
        }

        public WishingWellController WishingWellCtrl
        {
            get
            {
                if (m_WishingWell == null)
                {
                    m_WishingWell = new WishingWellController();
                }
                return m_WishingWell;
            }
        }

        public void DestroyWishingWell()
        {
            if (m_WishingWell != null)
            {
                m_WishingWell.Destroy();
                m_WishingWell = null;
            }
        }

        public LoveTreeController loveTreeCtrl
        {
            get
            {
                if (m_LoveTree == null)
                {
                    m_LoveTree = new LoveTreeController();
                }
                return m_LoveTree;
            }
        }

        public void DestroyLoveTree()
        {
            if (m_LoveTree != null)
            {
                m_LoveTree.Dispose();
                m_LoveTree = null;
            }
        }

        public WorldMapController WorldMapCtrl
        {
            get
            {
                if (m_WorldMap == null)
                {
                    m_WorldMap = new WorldMapController();
                }
                return m_WorldMap;
            }
        }

        public void DestroyWorldMap()
        {
            if (m_WorldMap != null)
            {
                m_WorldMap.Destroy();
                m_WorldMap = null;
            }
        }

        public RankController RankCtrl
        {
            get
            {
                if (m_Rank == null)
                {
                    m_Rank = new RankController();
                }
                return m_Rank;
            }
        }

        public void DestroyRankCtrl()
        {
            if (m_Rank != null)
            {
                m_Rank.Dispose();
                m_Rank = null;
            }
        }

        public void IdolStageCtrlStart(ParamIdolStage param)
        {
            DestroyIdolStageCtrl();
            m_IdolStage = new IdolStageController();
            m_IdolStage.Start(param);
        }

        public void DestroyIdolStageCtrl()
        {
            if (m_IdolStage != null)
            {
                m_IdolStage.Destroy();
                m_IdolStage = null;
            }
        }

        public IdolStageController GetIdolStageCtrl()
        {
            return m_IdolStage;
        }

        public Vector3 GetThroneChairScreenPos(int index)
        {
            return m_IdolStage == null ? Vector3.zero : m_IdolStage.GetThroneChairScreenPos(index);
        }

        /// <summary>Both partners, side by side; onLoaded gets them once both are loaded.</summary>
        public IEnumerator ShowCoupleModels(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, Action<UIPlayer, UIPlayer> onLoaded)
        {
            UIPlayer self = null;
            UIPlayer couple = null;
            ShowUIPlayer(modelID, equips, p => self = p);
            ShowUIPlayer(coupleModelID, coupleEquips, p => couple = p);
            while (self == null || couple == null)
            {
                yield return null;
            }
            onLoaded(self, couple);
        }

        /// <summary>Both partners and their two babies; the babies stand before the first partner.</summary>
        public IEnumerator ShowCoupleAndBabyModels(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, uint baby1ModelID, List<uint> baby1Equips, uint baby2ModelID, List<uint> baby2Equips, Action<UIPlayer, UIPlayer, Baby.Baby, Baby.Baby> onLoaded)
        {
            UIPlayer self = null;
            UIPlayer couple = null;
            yield return ShowCoupleModels(modelID, equips, coupleModelID, coupleEquips, (a, b) =>
            {
                self = a;
                couple = b;
            });
            Baby.Baby baby1 = new Baby.Baby(baby1ModelID);
            Baby.Baby baby2 = new Baby.Baby(baby2ModelID);
            int loaded = 0;
            baby1.BeginLoad(baby1Equips, id => loaded++);
            baby2.BeginLoad(baby2Equips, id => loaded++);
            while (loaded < 2)
            {
                yield return null;
            }
            baby1.transform.parent = self.PlayerModelTrans.parent;
            baby1.transform.localPosition = new Vector3(-0.5f, 0f, 0.5f);
            baby2.transform.parent = self.PlayerModelTrans.parent;
            baby2.transform.localPosition = new Vector3(0.5f, 0f, 0.5f);
            onLoaded(self, couple, baby1, baby2);
        }

        public void CreateUISpirit(uint spiritID, Action<UISpirit> callback)
        {
            AddSpirit(new UISpirit(PlayerManager.Root, spiritID), callback);
        }

        public void CreateUISpirit(uint spiritID, string assestName, int cameraFieldOfView, Action<UISpirit> callback)
        {
            AddSpirit(new UISpirit(PlayerManager.Root, assestName, spiritID, cameraFieldOfView), callback);
        }

        private void AddSpirit(UISpirit spirit, Action<UISpirit> callback)
        {
            m_Spirits[spirit.number] = spirit;
            spirit.BeginLoad(() =>
            {
                if (callback != null)
                {
                    callback(spirit);
                }
            });
        }

        public void DestroyUISpirit(uint number)
        {
            UISpirit spirit;
            if (m_Spirits.TryGetValue(number, out spirit))
            {
                m_Spirits.Remove(number);
                spirit.Destroy();
            }
        }

        public void CreateUISacrificeBoss(uint bossId, Action<UISacrificeBoss> callback)
        {
            UISacrificeBoss boss = new UISacrificeBoss(PlayerManager, bossId);
            m_Bosses[boss.number] = boss;
            boss.BeginLoad(() =>
            {
                if (callback != null)
                {
                    callback(boss);
                }
            });
        }

        public void DestroyUISacrificeBoss(uint number)
        {
            UISacrificeBoss boss;
            if (m_Bosses.TryGetValue(number, out boss))
            {
                m_Bosses.Remove(number);
                boss.Destroy();
            }
        }

        public BillboardUI BillboardUI
        {
            get
            {
                if (m_Billboard == null)
                {
                    m_Billboard = new BillboardUI();
                }
                return m_Billboard;
            }
        }

        public void DestroyBillboardUI()
        {
            if (m_Billboard != null)
            {
                m_Billboard.Destroy();
                m_Billboard = null;
            }
        }

        /// <summary>Whether a lost connection still brings the windows back to the login.</summary>
        public bool IsListenDisconnect
        {
            get { return m_ListenDisconnect; }
        }

        /// <summary>A connection closed on purpose does not bring the windows back to the login.</summary>
        public void RemoveDisConnetListener()
        {
            m_ListenDisconnect = false;
        }

        public void ShowUIFishing(string fishName, uint fishID, Action<UIFishing> callback)
        {
            UIFishing fish = new UIFishing(PlayerManager, fishName, fishID);
            fish.BeginLoad(() => callback(fish));
        }

        public void ShowUIModel(string assetName, Quaternion modelRot, Action<UIModel> callback)
        {
            UIModel model = new UIModel(PlayerManager, ModelAssetHelp.SubFolder_ModelOther, assetName, modelRot);
            model.BeginLoad(() => callback(model));
        }

        /// <summary>Furniture that is a model of its own lies with the furniture, the rest with the costumes.</summary>
        public void ShowUIFurnitureModel(string assetName, bool isModelRes, Room.FurnitureType furnitureType, Quaternion rotation, Action<UIModel> callback)
        {
            string folder = isModelRes ? ModelAssetHelp.SubFolder_Furniture : ModelAssetHelp.SubFolder_Cloth;
            UIModel model = new UIModel(PlayerManager, folder, assetName, rotation);
            model.BeginLoad(() => callback(model));
        }
    }
}
