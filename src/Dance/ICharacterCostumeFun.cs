using UnityEngine;
using System.Collections.Generic;
using Dance.Behavior;

namespace Dance
{
    /// <summary>
    /// 角色换装功能接口
    /// </summary>
    public interface ICharacterCostumeFun
    {
        GameObject gameObject { get; set; }

        /// <transform>
        /// 该对象的transform
        /// </transform>
        Transform transform { get; set; }

        /// <summary>
        /// Material asset for the leg, held separately from the sock leg material.
        /// </summary>
        Common.MaterialAssetItem g_leg_materialAsset
        {
            get;
            set;
        }
        Common.MaterialAssetItem sock_leg_materialAsset
        {
            get;
            set;
        }

        /// <summary>
        /// State machine that drives this character's animation states.
        /// </summary>
        CharacterStateController stateController { get;set; }

        /// <summary>
        /// 部件列表
        /// </summary>
        List<SkinnedMeshRenderer> CostumeSmrList { get; }

        /// <summary>
        ///  骨骼变量
        /// </summary>
        Dictionary<string, Transform> BoneCollectDic { get; }
        /// <summary>
        /// 获取骨骼信息
        /// </summary>
        /// <param name="boneName"></param>
        /// <returns></returns>
        Transform GetBone(string boneName);

        /// <summary>
        /// 衣服物理碰撞球
        /// </summary>
        List<DynamicBoneCollider> BoneColliderList { get; }

        /// <summary>
        /// Sceneff45 左脚默认点
        /// LFoot_OE.L
        /// </summary>
        Transform FootTrans { get; }

        /// <summary>
        /// Changes the skin colour; SkinColor holds the value that is currently set.
        /// </summary>
        void SetSkinColor(Color32 _color);

        /// <summary>
        /// 检测穿装中是否有脸
        /// </summary>
        /// <param name="smr"></param>
        void SetSmrFace(SkinnedMeshRenderer smr, bool isStatic);

        Color32 SkinColor { get; set; }

        /// <summary>
        /// Switch for the optimized render path of this character.
        /// </summary>
        bool IsOpenOptimize { get; set; }

        bool IsPlayingEnterEffect { get; set; }

        /// <summary>
        /// 是否正在播放载具中的进场效果
        /// </summary>
        bool IsPlayVehicleEffect { get; set; }

    }
}
