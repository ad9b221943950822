/*
 * Sets up one city node on the idol road map and chains setup forward through cityList. Each item
 * positions itself and counts how many of its level's events the idol client reports as done. It
 * then initializes the next item, passing open = true only when that count is exactly 3, so one
 * call on index 0 walks the whole list. Locked cities get the grey shader and hidden foot toggles.
 * The icon texture loads asynchronously and is released in OnDestroy.
 */
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class CityItem : MonoBehaviour
    {
        [SerializeField]
        UITexture CityTexture;

        [SerializeField]
        UILabel CityName;

        [SerializeField]
        UIToggle[] footList;

        [SerializeField]
        Shader GreyShader;

        Common.ImageAssetItem CityIconAsset;

        Item_t_idolroad_level Config;

        CityItem NextCity;

        /// <summary>
        /// Index 0 is always shown unlocked and clickable whatever open says; for other indexes,
        /// open comes from the previous item's call. configList and cityPosList need an entry for
        /// every index the chain reaches.
        /// </summary>
        public void InitItem(int index, List<Item_t_idolroad_level> configList, List<Vector3> cityPosList, List<CityItem> cityList, bool open = false)
        {
            if (index == 0)
            {
                ShowDarkMode(false);
            }
            else
            {
                ShowDarkMode(!open);
            }

            Config = configList[index];

            // The last item in cityList leaves NextCity unset, which ends the recursion there.
            if (index + 1 < cityList.Count)
            {
                NextCity = cityList[index + 1];
            }

            gameObject.transform.localPosition = cityPosList[index];

            CityName.text = Config.f_LevelName;

            List<uint> eventIDList = Config.EventIDList;

            byte finishEventCount = 0;

            for (int i = 0; i < eventIDList.Count; i++)
            {
                if (CSingleton<ClientIdol>.Singleton.HasDoneEvent(eventIDList[i]))
                {
                    finishEventCount++;
                }
            }

            // The whole chain further down is initialized before this item loads its icon or binds
            // its click. For example, with 2 of 3 events done, the next city gets open = false and
            // turns dark.
            if (null != NextCity)
            {
                NextCity.InitItem(index + 1, configList, cityPosList, cityList, finishEventCount == 3);
            }

            RefreshFinishdEventCount(finishEventCount);

            // A new asset item is created on every call, and the callback copies TexObject into
            // the texture once loading completes.
            CityIconAsset = new Common.ImageAssetItem("IdolRoad/", Config.f_Level_Res);

            CityIconAsset.Load(() =>
            {
                CityTexture.mainTexture = CityIconAsset.TexObject;
            });

            gameObject.SetActive(true);

            // The handler captures open and index from this call, so only another InitItem call
            // changes click access. Clicks on locked cities are ignored.
            UIEventListener.Get(gameObject).onClick = (o) =>
            {
                if (open || index == 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_cityevent, UIFlag.ui_idol_road, false, Config);
                }
            };
        }

        /// <summary>
        /// Dark mode swaps in GreyShader, if one is assigned, and hides the foot toggles. Light
        /// mode clears the shader and shows every toggle unchecked, ready for
        /// RefreshFinishdEventCount.
        /// </summary>
        public void ShowDarkMode(bool showDark)
        {
            if (showDark)
            {
                if (null != GreyShader)
                {
                    CityTexture.shader = GreyShader;
                }

                for (int i = 0; i < footList.Length; i++)
                {
                    footList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                CityTexture.shader = null;

                for (int i = 0; i < footList.Length; i++)
                {
                    footList[i].gameObject.SetActive(true);
                    footList[i].value = false;
                }
            }
        }

        /// <summary>
        /// Dark is read from a non-null shader on CityTexture, which is the state
        /// ShowDarkMode(true) leaves when GreyShader is assigned.
        /// </summary>
        public bool IsDarkMode
        {
            get
            {
                return CityTexture.shader != null;
            }
        }

        /// <summary>
        /// Clamps the count to 3, then checks the first count toggles. For example, count 2 with
        /// four toggles gives on, on, off, off.
        /// </summary>
        public void RefreshFinishdEventCount(int count)
        {
            if (count > 3)
            {
                count = 3;
            }

            for (int i = 0; i < footList.Length; i++)
            {
                footList[i].value = i < count;
            }
        }

        void OnDestroy()
        {
            if (null != CityIconAsset)
            {
                CityIconAsset.Destroy();
                CityTexture.mainTexture = null;
            }

            gameObject.SetActive(false);
        }
    }
}
