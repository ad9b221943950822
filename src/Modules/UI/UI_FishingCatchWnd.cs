/*
 * Lists the catchable fish for each fishing scene in four grids, one per TagType. InitWndOnAwake
 * builds all the cells once from Config_t_fishing_catch, choosing each catch list by whether an
 * activity is open and each grid by the scene ID. Each show loads the background and selects the
 * Spirit tag. Clicking a cell opens UI_FishInfoWnd for that cell's data, and the tag manager's
 * choice is stored in m_selectedTag.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using NewPlayer;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    public class UI_FishingCatchWnd : UIWndBase, UI_Cell_FishingCatch.IHandler
    {
        [SerializeField]
        private UI_TagManager m_TagManager;
        [SerializeField]
        private UIGrid m_JapanGrid;
        [SerializeField]
        private UIGrid m_SpiritGrid;
        [SerializeField]
        private UIGrid m_CrewGrid;
        [SerializeField]
        private UIGrid m_HawaiiGrid;
        [SerializeField]
        private UI_Cell_FishingCatch m_FishingCatchTemplate;
        [SerializeField]
        private UISprite m_BtnClose;
        [SerializeField]
        private UIFishingTextureCtrl m_fishingCtrl;
        [SerializeField]
        private UITexture m_Tex_BG;
        private UIFishing selfCharacter;
        private TagType m_selectedTag;
        private Common.ImageAssetItem BGAsset;

        private bool CheckIsStartActivity()
        {
            // Asks the activity config whether that activity is open at the current server time;
            // the answer is passed to GetFishingCatchBySceneID to choose the catch list.
            return Config_t_activity.Singleton.GetConfig(0x36).IsOpen(CSingleton<ClientPlayer>.Singleton.CurDtServerTime);
        }

        public void Reset()
        {
        }

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_catch, UIFlag.none, false, null, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_BtnClose.cachedGameObject).onClick = new UIEventListener.VoidDelegate(this.OnCloseClick);
            List<Item_t_fishing_catch> allFishingCatch = Config_t_fishing_catch.Singleton.AllFishingCatch;
            // Cells are built here rather than in OnShowWnd, so the activity state at this moment
            // decides the lists, and later shows reuse the same cells.
            for (int i = 0; i < allFishingCatch.Count; i++)
            {
                Item_t_fishing_catch data = allFishingCatch[i];
                bool isStart = this.CheckIsStartActivity();
                // Each catch entry adds the item IDs listed for its scene.
                List<uint> fishingCatchBySceneID = Config_t_fishing_catch.Singleton.GetFishingCatchBySceneID(data.f_SceneID, isStart);
                // The Japan grid is the starting parent for each entry; an unknown scene ID only
                // logs a message and leaves the parent unchanged.
                Transform parent = this.m_JapanGrid.transform;
                for (int j = 0; j < fishingCatchBySceneID.Count; j++)
                {
                    Item_t_item configData = Config_t_item.Singleton.GetConfig(fishingCatchBySceneID[j]);
                    // A cell is made only when the item has no config or is not type 1 in both
                    // type fields; items with f_Type1 and f_Type2 both equal to 1 are left out.
                    if ((configData == null) || (configData.f_Type1 != 1) || (configData.f_Type2 != 1))
                    {
                        switch (data.f_SceneID)
                        {
                            case 0x9c41:
                                parent = this.m_SpiritGrid.transform;
                                break;

                            case 0xea61:
                                parent = this.m_CrewGrid.transform;
                                break;

                            case 0x13881:
                                parent = this.m_JapanGrid.transform;
                                break;

                            case 0x15f91:
                                parent = this.m_HawaiiGrid.transform;
                                break;

                            default:
                                Debug.Log("Unknown decorate card type: " + data.f_SceneID);
                                break;
                        }
                        // Each cell gets this window as its handler, plus the catch entry and the
                        // item ID, and is named after that ID.
                        UI_Cell_FishingCatch catch2 = this.m_FishingCatchTemplate.Instantiate(parent);
                        catch2.Init(this, data, fishingCatchBySceneID[j]);
                        catch2.name = fishingCatchBySceneID[j].ToString();
                        catch2.Show = true;
                    }
                }
            }
            // Subscribed with +=, so each call of InitWndOnAwake adds one more subscription.
            this.m_TagManager.onChooseHandle += new UI_TagManager.OnChooseHandle(this.OnChooseHandle);
        }

        private void OnChooseHandle(int index)
        {
            // Turns the tab index into a string and parses it as the enum's numeric value; for
            // example, index 2 gives Japan.
            this.m_selectedTag = (TagType) Enum.Parse(typeof(TagType), index.ToString());
            this.Reset();
        }

        public void OnClickCell(UI_Cell_FishingCatch w)
        {
            if (w != null)
            {
                // Opens the item info popup with the cell's data and no special drop tip.
                UI_FishInfoWnd.Create(w.Data, null);
            }
        }

        public void OnCloseClick(GameObject go)
        {
            this.Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (this.BGAsset != null)
            {
                this.BGAsset.Destroy();
                this.BGAsset = null;
                this.m_Tex_BG.mainTexture = null;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Releases a background left from an earlier show before loading a new one.
            if (this.BGAsset != null)
            {
                this.BGAsset.Destroy();
                this.BGAsset = null;
            }
            this.BGAsset = new Common.ImageAssetItem("UI_BG/", "idol_road_popwnd", true, false);
            this.BGAsset.Load(delegate {
                this.m_Tex_BG.mainTexture = this.BGAsset.TexObject;
            });
            // Every show starts on the Spirit tag.
            this.m_selectedTag = TagType.Spirit;
            this.Reset();
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fishing_catch;
        }

        /// <summary>
        /// The declaration order gives the numeric values 0 to 3 that OnChooseHandle maps tab
        /// indexes onto.
        /// </summary>
        public enum TagType
        {
            Spirit,
            Crew,
            Japan,
            Hawaii
        }
    }
}
