/*
 * Shows the player's current title either as a text name on a background sprite or, for effect
 * titles, as an effect prefab instantiated under this object. Refresh picks the branch from the
 * config's title type and loads the effect asynchronously through a ModelAssetItem. It then
 * toggles whether the sprite background or the effect is visible. A messenger listener added in
 * Awake and removed in OnDestroy swaps the background sprite when a style is picked. HideUI, and
 * each effect-type Refresh, releases the asset and destroys the effect object.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;
namespace Modules.UI
{
    public class UI_TitleInfoCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite titleBG;
        [SerializeField]
        private UILabel titleName;

        private GameObject mObj;

        private Transform trans;

        private ModelAssetItem modelAssetItem;
        private GameObject effectTitleObj;

        public GameObject CachedGameObject
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }

                return mObj;
            }
        }

        public Transform cachedTransform
        {
            get
            {
                if (null == trans)
                {
                    trans = transform;
                }

                return trans;
            }
        }

        /// <summary>
        /// Format string that passes the config value through unchanged; sprite names are built
        /// with it.
        /// </summary>
        private string path = "{0}";

        private void Awake()
        {
            // Paired with RemoveListener in OnDestroy so that broadcasts stop reaching this
            // control once it is destroyed.
            Messenger <TitleInfo> .AddListener("TitleStyleSelectionBeClicked", OnChangeTitleInfo);
        }

        private void OnChangeTitleInfo(TitleInfo titleInfo)
        {
            // Only the background sprite changes; the name and positions stay as the last Refresh
            // set them.
            titleBG.spriteName = string.Format(path, titleInfo.Config.f_TextBG);
        }

        public void Refresh(TitleInfo titleInfo)
        {
            if (titleInfo != null && titleInfo.Config != null)
            {
                if (titleInfo.Config.f_TitleType == 0u)
                {
                    titleName.text = titleInfo.Config.f_TitleName;
                    titleBG.spriteName = string.Format(path, titleInfo.Config.f_TextBG);
                    // Label height depends on the title quality through ClientHonor; the
                    // background's y offset depends on the player's sex, 7 for Boy and 6
                    // otherwise.
                    titleName.cachedTransform.localPosition =
                        new Vector3(0f, CSingleton<ClientHonor>.Singleton.GetTitleLabelOffYByLevel(titleInfo.Config.f_TitleQuality));
                    var bgOffSetY = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? 7 : 6;
                    titleBG.cachedTransform.localPosition = new Vector3(0, bgOffSetY, 0f);
                }
                else if (1u == titleInfo.Config.f_TitleType)
                {
                    // Releasing first leaves modelAssetItem and effectTitleObj null, so each
                    // effect-type Refresh creates and loads a fresh asset.
                    ClearEffectTitle();

                    if (modelAssetItem == null)
                    {
                        // An empty background name creates no asset, so no effect appears, yet the
                        // sprite is still hidden by SetEffectTitleState below.
                        if(!string.IsNullOrEmpty(titleInfo.Config.f_TextBG))
                            modelAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_ModelOther, titleInfo.Config.f_TextBG.ToLowerInvariant());
                    }

                    if (modelAssetItem != null && null == effectTitleObj)
                    {
                        // The instance exists only after loading completes, so the
                        // SetEffectTitleState call below usually finds no effect yet; the effect
                        // is activated directly in this callback instead.
                        modelAssetItem.Load(() =>
                        {
                            effectTitleObj = Object.Instantiate(modelAssetItem.Prefab) as GameObject;
							NGUITools.SetLayer(effectTitleObj, 8);
                            effectTitleObj.transform.parent = transform;
                            effectTitleObj.transform.localPosition = new Vector3(-15, 7f, 0);
                            effectTitleObj.transform.localRotation = Quaternion.identity;
                            effectTitleObj.transform.localScale = Vector3.one;
                            effectTitleObj.SetActive(true);
                            effectTitleObj.AddComponent<UISelfParticalEffectAutoSort>();
                        });
                    }
                }

                // Type 1 hides the sprite background and shows the effect; any other type does the
                // reverse. Types other than 0 and 1 change no text or assets.
                SetEffectTitleState((titleInfo.Config.f_TitleType == 1u));
            }
            // Activated even when titleInfo or its config is null, in which case the previous
            // content stays.
            CachedGameObject.SetActive(true);
        }

        private void SetEffectTitleState(bool active)
        {
            if (null != effectTitleObj)
            {
                effectTitleObj.SetActive(active);
            }
            titleBG.cachedGameObject.SetActive(!active);
        }

        public void HideUI()
        {
            // Releases the effect only; the control stays active and the sprite background is not
            // shown again.
            ClearEffectTitle();
        }

        private void ClearEffectTitle()
        {
            // The asset and the instance are released separately, so either one can be present
            // alone, for example an asset whose load has not yet completed.
            if (modelAssetItem != null)
            {
                modelAssetItem.Destroy();
                modelAssetItem = null;
            }

            if (null != effectTitleObj)
            {
                Object.Destroy(effectTitleObj);
                effectTitleObj = null;
            }
        }

        void OnDestroy()
        {
            Messenger <TitleInfo>.RemoveListener("TitleStyleSelectionBeClicked", OnChangeTitleInfo);
        }
    }
}
