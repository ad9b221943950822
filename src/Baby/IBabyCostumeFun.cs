namespace Baby
{
    using System.Collections.Generic;
    using Behavior;
    using UnityEngine;

    /// <summary> 萌娃服装控制功能接口 </summary>
    public interface IBabyCostumeFun
    {
        /// <summary> GameObject接口 </summary>
        GameObject gameObject { get; set; }
        /// <summary> Transform接口 </summary>
        Transform transform { get; set; }
        /// <summary> 萌娃肤色 </summary>
        Color32 SkinColor { get; set; }
        /// <summary> 对应骨骼收集表 </summary>
        Dictionary<string, Transform> BoneCollectDic { get; }
        /// <summary> 加载服装相关人物模型请使用此列表存储，切换服装和状态时需要全部重置 </summary>
        List<SkinnedMeshRenderer> CostumeSmrList { get; }
        /// <summary> 服装动画控制状态机 </summary>
        BabyStateController StateController { get; set; }
        /// <summary> 静态状态，是否静帧 </summary>
        bool isStatic { get; set; }
        /// <summary> 获得对应骨骼节点 </summary>
        /// <param name="boneName"></param>
        Transform GetBone(string boneName);
        /// <summary> 设置对应肤色 </summary>
        /// <param name="_color"></param>
        void SetSkinColor(Color32 _color);
        /// <summary> 当前显示的萌娃是否开启优化，通常打开后不为空闲状态的萌娃否不参与换动效 </summary>
        bool IsOpenOptimize { get; set; }
        /// <summary> 萌娃脸部在动作状态切换时需要处理的操作 </summary>
        /// <param name="smr"></param>
        /// <param name="isStatic"></param>
        void ResetFaceSmr(SkinnedMeshRenderer smr, bool isStatic);
        /// <summary> 如果需要的话检测当前动作状态，如果非空闲状态则切换萌娃动作 </summary>
        void CheckAndChangeAnimState();
    }
}
