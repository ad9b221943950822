/*
 * Offers four practice buttons, one per dance mode, and each starts the matching guide mode of the
 * dance module with the same single-player parameters. Start wires the clicks, starts loading one
 * mode icon per button from the ModeIcon/ folder, and hides the track button when its function
 * switch is closed; OnDestroy releases the icons. GetDanceParam builds new parameters on every
 * click from the player's own room data and the configured guide scene and music.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using Dance;
using Common.ScAudio;
using UnityGMClient.Network.Utility;
using ClientData;
namespace Modules.UI
{
    public class UISettingCtrl_DanceTeaching : MonoBehaviour
    {

        [SerializeField]
        private UITexture m_btnBubble;
        [SerializeField]
        private UITexture m_btnAudition;
        [SerializeField]
        private UITexture m_btnDynamic;
        [SerializeField]
        private UITexture m_btnTrack;

        private Dance.BubbleDanceGuide m_dance;

        /// <summary>
        /// The four icon loaders, in button order: Bubble, Audition, Dynamic, Track. Start creates
        /// them and OnDestroy destroys them.
        /// </summary>
        private ImageAssetItem[] m_imageAssets;

        void Start()
        {
            UIEventListener.Get(m_btnBubble.gameObject).onClick = OnClickBubble;
            UIEventListener.Get(m_btnAudition.gameObject).onClick = OnClickAudition;
            UIEventListener.Get(m_btnDynamic.gameObject).onClick = OnClickDynamic;
            UIEventListener.Get(m_btnTrack.gameObject).onClick = OnClickTrack;

            m_imageAssets = new ImageAssetItem[4];
            // Each icon's name is the mode's enum name, so renaming an eDanceGameMode member
            // changes which asset is loaded.
            m_imageAssets[0] = new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Bubble.ToString());
            m_imageAssets[1] = new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Audition.ToString());
            m_imageAssets[2] = new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Dynamic.ToString());
            m_imageAssets[3] = new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Track.ToString());
            // Textures are assigned in the load callbacks, so each button keeps its authored
            // texture until its icon arrives.
            m_imageAssets[0].Load(()=>
            {
                m_btnBubble.mainTexture = m_imageAssets[0].TexObject;
            });
            m_imageAssets[1].Load(() =>
            {
                m_btnAudition.mainTexture = m_imageAssets[1].TexObject;
            });
            m_imageAssets[2].Load(() =>
            {
                m_btnDynamic.mainTexture = m_imageAssets[2].TexObject;
            });
            m_imageAssets[3].Load(() =>
            {
                m_btnTrack.mainTexture = m_imageAssets[3].TexObject;
            });

            // Only the track button is hidden here; its icon is still loaded and destroyed like
            // the others.
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Track))
            {
                m_btnTrack.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys each loader and clears the array; the array is the one Start created.
        /// </summary>
        private void OnDestroy()
        {
            for (int i = 0; i < m_imageAssets.Length; ++i)
            {
                m_imageAssets[i].Destroy();
                m_imageAssets[i] = null;
            }
            m_imageAssets = null;
        }

        /// <summary>
        /// Builds a one-player list from the own room data, takes the scene and music IDs from the
        /// game config's dance-guide entries, and uses the scene's f_Resources as the stage name;
        /// difficulty 1 and BossId 0 are fixed.
        /// </summary>
        Dance.DanceParameter GetDanceParam()
        {
            var playerDataList = new List<ClientData.RoomPlayerData>();
            playerDataList.Add(CSingleton<ClientData.ClientRoom>.Singleton.GetSelfRoomData());
            uint sceneId = Config_t_game_config.Singleton.DanceGuide_SceneID;
            uint musicID = Config_t_game_config.Singleton.DanceGuide_MusicID;
            Item_t_scene item = Config_t_scene.Singleton.GetConfig(sceneId);
            Dance.DanceParameter param = new Dance.DanceParameter()
            {
                gameType = eDanceGameType.Common,
                MusicID = musicID,
                DancePlayerDataList = playerDataList,
                BossId = 0,
                difficulty = 1,
                StageName = item.f_Resources
            };
            return param;
        }

        /// <summary>
        /// Starts the guide variant BubbleGuide, not the Bubble mode whose icon this button shows.
        /// </summary>
        private void OnClickBubble(GameObject go)
        {
            AppInterface.DanceModule.StartDance(eDanceGameMode.BubbleGuide, GetDanceParam());
        }

        private void OnClickAudition(GameObject go)
        {
            AppInterface.DanceModule.StartDance(eDanceGameMode.AuditionGuide, GetDanceParam());
        }

        private void OnClickDynamic(GameObject go)
        {
            AppInterface.DanceModule.StartDance(eDanceGameMode.DynamicGuide, GetDanceParam());
        }

        private void OnClickTrack(GameObject go)
        {
            AppInterface.DanceModule.StartDance(eDanceGameMode.TrackGuide, GetDanceParam());
        }
    }
}
