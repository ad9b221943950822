using Common;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 角色模型的种植动作: the object the player holds for a courtyard field's action (the seed bag,
    /// the fertilizer), an item named after the action, and the action's clip.
    /// </summary>
    public partial class Player
    {
        /// <summary>The object held for the field's action, once it has loaded.</summary>
        public GameObject PlantActionObj { get; protected set; }
        protected ModelAssetItem m_PlantActionAsset;

        /// <summary>
        /// Shows the action's object in the player's hands, in place of an earlier one, and
        /// plays the action's clip once.
        /// </summary>
        public void SetPlantActionObjAssetShow(eCourtyardPlantAction action)
        {
            if (PlantActionObj != null)
            {
                Object.Destroy(PlantActionObj);
                PlantActionObj = null;
            }
            if (m_PlantActionAsset != null)
            {
                m_PlantActionAsset.Destroy();
            }
            ModelAssetItem asset = new ModelAssetItem(ModelAssetHelp.SubFolder_Item, action.ToString());
            m_PlantActionAsset = asset;
            asset.Load(() =>
            {
                if (m_PlantActionAsset != asset || gameObject == null)
                {
                    return;
                }
                PlantActionObj = Object.Instantiate(asset.Prefab) as GameObject;
                PlantActionObj.transform.parent = transform;
                PlantActionObj.transform.localPosition = Vector3.zero;
            });
            PlayOnceAnim(action.ToString());
        }
    }
}
