/*
 * Loads a clothing or accessory prefab from the model package. Once the main asset completes, it
 * synchronously pulls in the SkinnedInfo and ClothConfigData assets through the base LoadAllSync.
 * SkinnedInfo assets carry bone names and a root bone and are kept by asset name. ClothConfigData
 * lists effect and dynamic-bone entries, described by the serializable element classes below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 服装和饰品资源
/// </summary>
public class ClothAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    public ClothConfigData ClothConfig;
    public Dictionary<string, SkinnedInfo> SkinnedInfoDics = new Dictionary<string, SkinnedInfo>();
    /// <summary>
    /// The name appears twice, as a folder and as the asset inside it: sub folder "Cloth/" and name
    /// "shirt01" give "Model/Cloth/shirt01/shirt01".
    /// </summary>
    public override string FullPath => $"{ModelAssetHelp.AssetAbsPath}{SubFolder}{Name}/{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    public ClothAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        Prefab = req.AssetObject as UnityEngine.GameObject;
        AllAssetsOperationHandle allAssetsOperationHandle = LoadAllSync<SkinnedInfo>();

        // When two SkinnedInfo assets share a name, the first one kept wins and later ones are
        // skipped. The dictionary is never cleared, so entries from an earlier completion stay.
        for (int i = 0; i < allAssetsOperationHandle.AllAssetObjects.Length; i++)
        {
            var item = allAssetsOperationHandle.AllAssetObjects[i] as SkinnedInfo;
            if (!SkinnedInfoDics.ContainsKey(item.name))
                SkinnedInfoDics[item.name] = item;
        }
        AllAssetsOperationHandle allAssetsOperationHandle2 = LoadAllSync<ClothConfigData>();
        // Only the first ClothConfigData is used, and the index expects the result to hold at
        // least one.
        ClothConfig = allAssetsOperationHandle2.AllAssetObjects[0] as ClothConfigData;
    }
    protected override void Dispose()
    {
        // Only Prefab is released; ClothConfig and SkinnedInfoDics keep their references.
        Prefab = null;
    }
}

public class SkinnedInfo : ScriptableObject
{
    public string[] BoneNames;
    public string RootBone;
}

public class ClothConfigData : ScriptableObject
{
    public EffectElement[] Effects;
    public DynamicBoneElement[] DynamicBones;
}

[Serializable]
public class EffectElement
{
    public string EffectName;
    public string RootName;
    public Vector3 LocalOffset;
    public Vector3 LocalEuler;
    /// <summary>
    /// These fields are filled at run time and are not saved with the asset.
    /// </summary>
    [NonSerialized] public GameObject effectObj;
    [NonSerialized] public GameObject rootObj;
    [NonSerialized] public UnityEngine.Object Prefab;
}
[Serializable]
public class DynamicBoneElement
{
    public string RootBone;
    public List<BoneInfo> Bones;
    public float m_Radius;
    public float m_Damping;
    public float m_Elasticity;
    public float m_Stiffness;
    public float m_Inert;
}


[Serializable]
public class BoneInfo
{
    public string BoneName;
    public string RootName;
    public Vector3 LocalPos;
    public Vector3 LocalEuler;
    public List<string> ChildList;
}
}
