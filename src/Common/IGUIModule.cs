/*
 * Declares the GUI module's contract for 3D content shown inside UI screens: player, couple and
 * baby models, spirits, sacrifice bosses, fishing, plain and furniture models. Most of these
 * arrive through callbacks once built, and the couple methods hand back an IEnumerator for the
 * caller to run. Several controllers, such as the wishing well, love tree, world map, rank and
 * billboard, are exposed as properties, each with a Destroy method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NewPlayer;
using Modules.UI;
using Dance.MusicTool;
using UnityGMClient;
using EventSystems;
using Device;
using Dance;
using ClientData;

namespace Common
{
    public interface IGUIModule : IModule
    {
        GameObject GetUIModelLight(float intensity = 0.75f);

        UIPlayerManager PlayerManager { get; }
        void DestoryPlayerManagerGameObject();

        /// <summary>
        /// The optional arguments default to no leading spirit, no spirit skill, and the enter
        /// animation and action shown; the built UIPlayer is passed to callback.
        /// </summary>
        void ShowUIPlayer(uint modelID, List<ClientItemData> costumes,System.Action<UIPlayer> callback,ClientSpiritData leadingSpirit = null,bool isUseSpiritSkill = false,bool isPlayEnterAnim = true, bool isShowAction = true);

        Modules.UI.WishingWellController WishingWellCtrl { get; }
        void DestroyWishingWell();

        Modules.UI.LoveTreeController loveTreeCtrl { get; }
        void DestroyLoveTree();

        Modules.UI.WorldMapController WorldMapCtrl { get; }
        void DestroyWorldMap();

        Modules.UI.RankController RankCtrl { get; }
        void DestroyRankCtrl();

        void IdolStageCtrlStart(ParamIdolStage param);
        void DestroyIdolStageCtrl();
        Modules.UI.IdolStageController GetIdolStageCtrl();
        Vector3 GetThroneChairScreenPos(int index);
        // 获取情侣模型
        IEnumerator ShowCoupleModels(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, Action<UIPlayer, UIPlayer> onLoaded);

        /// <summary>
        /// Adult costumes come as item data while each baby's equipment is a plain list of uint
        /// ids; onLoaded receives both adults and both babies together.
        /// </summary>
        IEnumerator ShowCoupleAndBabyModels(uint modelID, List<ClientItemData> equips,
            uint coupleModelID, List<ClientItemData> coupleEquips,
            uint baby1ModelID, List<uint> baby1Equips,
            uint baby2ModelID, List<uint> baby2Equips,
            Action<UIPlayer, UIPlayer, Baby.Baby, Baby.Baby> onLoaded);

        // ui精灵播放
        void CreateUISpirit(uint spiritID, Action<global::UISpirit> callback);
        /// <summary>
        /// Overload that also takes the asset name and the camera's field of view.
        /// </summary>
        void CreateUISpirit(uint spiritID, string assestName, int cameraFieldOfView, Action<global::UISpirit> callback);
        void DestroyUISpirit(uint number);

        // ui神灵献祭Boss
        void CreateUISacrificeBoss(uint bossId, Action<UISacrificeBoss> callback);
        void DestroyUISacrificeBoss(uint number);

        Modules.UI.BillboardUI BillboardUI { get; }

        void DestroyBillboardUI();
        void RemoveDisConnetListener();

        void ShowUIFishing(string fishName, uint fishID, System.Action<UIFishing> callback);

        void ShowUIModel(string assetName, Quaternion modelRot, System.Action<UIModel> callback);

        /// <summary>
        /// Unlike ShowUIModel, this also takes a furniture type and an isModelRes flag.
        /// </summary>
        void ShowUIFurnitureModel(string assetName, bool isModelRes, Room.FurnitureType furnitureType, Quaternion rotation, Action<UIModel> callback);
    }
}
