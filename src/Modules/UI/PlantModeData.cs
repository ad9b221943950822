/*
 * Two per-cell holders for courtyard planting visuals, one for a growing plant and one for a scene
 * cell; each Clear releases what its holder owns and resets the references so the holder can be
 * filled again.
 */
using UnityEngine;
using Common;
namespace Modules.UI
{
    public class PlantModeData
    {
        public byte cellID;
        public bool isRipe;
        public ModelAssetItem modeAsset;
        public GameObject modePrefab;
        public EffectAssetItem ripeEffectAsset;
        public GameObject ripeEffectPrefab;

        public void Clear()
        {
            // Asset items are released through their own Destroy and then dropped, so a second
            // Clear does nothing.
            if (modeAsset != null)
            {
                modeAsset.Destroy();
                modeAsset = null;
            }
            if (modePrefab != null)
            {
                GameObject.DestroyImmediate(modePrefab);
            }
            // Set to null outside the check so a reference to an already destroyed object, which
            // Unity compares equal to null, is also reset.
            modePrefab = null;

            if (ripeEffectAsset != null)
            {
                ripeEffectAsset.Destroy();
                ripeEffectAsset = null;
            }
            if (ripeEffectPrefab != null)
            {
                GameObject.DestroyImmediate(ripeEffectPrefab);
            }
            ripeEffectPrefab = null;
        }
    }

    public class SceneModePlant
    {
        public byte cellID;
        public bool isLock;
        public GameObject tipModePrefab;
        public Material cellMaterial;
        public void Clear()
        {
            // The material is only dropped, not destroyed, so whoever created it keeps ownership.
            cellMaterial = null;
            if (tipModePrefab != null)
            {
                GameObject.DestroyImmediate(tipModePrefab);
            }
            tipModePrefab = null;
        }
    }
}
