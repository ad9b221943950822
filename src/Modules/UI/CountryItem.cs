/*
 * Sets up one chapter entry of the chapter-selection window and chains setup to the next entry in
 * countryList. Each entry counts done events over the first three event IDs of each of its levels,
 * and the next entry unlocks only when all of them are done. When the last entry is reached, the
 * window is asked to tween to its target position. Unlocking an entry increments the window's
 * static HasOpenChapterCount. Clicking an unlocked entry closes the window and broadcasts the
 * chosen chapter config.
 */
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class CountryItem : MonoBehaviour
    {
        [SerializeField]
        UILabel CountryName;

        [SerializeField]
        UITexture CountryTexture;

        [SerializeField]
        Transform ClearTag;

        [HideInInspector]
        public bool IsOpen = false;

        Common.ImageAssetItem IconAsset;

        UI_IdolRoad_SelectCountry selectCountryWnd;

        Item_t_idolroad_chapter config;

        Shader darkShader;

        public void InitItem(int index, Item_t_idolroad_chapter[] configArray, System.Collections.Generic.List<CountryItem> countryList, UI_IdolRoad_SelectCountry wnd, bool open = false)
        {
            config = configArray[index];

            selectCountryWnd = wnd;

            // The texture's current shader is stored as the dark shader before ShowDarkMode clears
            // it for unlocked entries.
            darkShader = CountryTexture.shader;

            if (index == 0)
            {
                ShowDarkMode(false);
            }
            else
            {
                ShowDarkMode(!open);
            }

            CountryName.text = config.f_ChapterName;

            // The icon is loaded only while IconAsset is null. HideItem releases it and nulls it,
            // so the next InitItem loads it again.
            if (null == IconAsset)
            {
                IconAsset = new Common.ImageAssetItem("IdolRoad/", config.f_Chapter_Res);

                IconAsset.Load(() =>
                {
                    CountryTexture.mainTexture = IconAsset.TexObject;
                });
            }

            gameObject.SetActive(true);

            int finishLevelCount = 0;

            int levelCount = config.SortedLevelList.Count;

            for (int i = 0; i < levelCount; i++)
            {
                // Reads indexes 0 to 2 of each level's EventIDList. The total equals levelCount *
                // 3 only when all are done; for example, 4 levels need 12.
                for (int j = 0; j < 3; j++)
                {
                    if (CSingleton<ClientIdol>.Singleton.HasDoneEvent(config.SortedLevelList[i].EventIDList[j]))
                    {
                        finishLevelCount++;
                    }
                }
            }

            ClearTag.gameObject.SetActive(finishLevelCount == levelCount * 3);

            // The chain continues before this entry binds its click. Only the final entry calls
            // TweenToTargetPos, so the window moves after every entry has been set up.
            if (index + 1 < countryList.Count)
            {
                countryList[index + 1].InitItem(index + 1, configArray, countryList, wnd, finishLevelCount == levelCount * 3);
            }
            else
            {
                wnd.TweenToTargetPos();
            }

            UIEventListener.Get(gameObject).onClick = (o) =>
            {
                OnSelfClick(index == 0 || open);
            };
        }

        public void HideItem()
        {
            if (null != IconAsset)
            {
                IconAsset.Destroy();
                IconAsset = null;
                CountryTexture.mainTexture = null;
            }
        }

        public void ShowDarkMode(bool isDark)
        {
            // IsOpen mirrors the lock state. Every unlock adds one to the static counter, so each
            // InitItem pass over an unlocked entry counts it again.
            IsOpen = !isDark;

            if (isDark)
            {
                if (null != darkShader)
                {
                    CountryTexture.shader = darkShader;
                }
            }
            else
            {
                CountryTexture.shader = null;
                UI_IdolRoad_SelectCountry.HasOpenChapterCount++;
            }
        }

        /// <summary>
        /// Clicks on locked entries do nothing. An unlocked click sends the chapter config to the
        /// listeners of Str_RefreshIdolRoad.
        /// </summary>
        void OnSelfClick(bool open)
        {
            if (open)
            {
                selectCountryWnd.Close();
                Common.Messenger.Messenger<Item_t_idolroad_chapter>.Broadcast("Str_RefreshIdolRoad", config);
            }
        }
    }
}
