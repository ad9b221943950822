/*
 * Parent of the theme tiles. Reset refreshes every tile, plays the show animation, and hands
 * LoadEffect to the animation as its on-show callback. The effect asset is loaded on the first
 * show and instantiated under the render-queue sorter. Later shows only reactivate the instance,
 * disabling hides it, and destroying releases the asset. GetLittleRedPoint yields one red-dot
 * marker per tile, and each marker checks whether that tile's theme has a reward to receive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using Dance.MusicTool;
using Common;

public class UI_StarlightTheatreThemesWidget : UI_BaseWidget
{
    [SerializeField]
    private UI_StarlightTheatreThemeWidget[] m_themeWidgets;

    [SerializeField]
    private UIRenderQueueSorter m_effectParent;

    [SerializeField]
    private BackAndForthWindow m_anim;

    private GameObject m_effectObj;
    private EffectAssetItem m_effectAsset;

    public void Reset()
    {
        for (int i = 0; i < m_themeWidgets.Length; i++)
        {
            m_themeWidgets[i].Reset();
        }

        m_anim.Show();
        m_anim.OnShow = LoadEffect;
    }

    private void LoadEffect()
    {
        // If the asset exists but the instance does not yet, the load is still pending and nothing
        // is done here. The load callback activates the object once it arrives.
        if (m_effectAsset == null)
        {
            m_effectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_StarlightTheatre, "uifx_xggy");
            m_effectAsset.Load(
                () =>
                {
                    m_effectObj = (GameObject)GameObject.Instantiate(m_effectAsset.Prefab);
                    m_effectObj.transform.parent = m_effectParent.transform;
                    m_effectObj.transform.localScale = Vector3.one;
                    m_effectObj.transform.localPosition = Vector3.zero;
                    m_effectObj.SetActive(true);
                    // Initialized only after the effect is parented under the sorter.
                    m_effectParent.Initialize();
                });
        }
        else if (m_effectObj)
            m_effectObj.SetActive(true);
    }

    private void OnDisable()
    {
        if (m_effectObj)
            m_effectObj.SetActive(false);
    }

    private void OnDestroy()
    {
        if (m_effectAsset != null)
        {
            m_effectAsset.Destroy();
            m_effectAsset = null;
        }
    }

    public IEnumerable<LittleRedPoint> GetLittleRedPoint()
    {
        for (int i = 0; i < this.m_themeWidgets.Length; i++)
        {
            // Copied into a local on each pass so every lambda captures its own tile rather than
            // the shared loop variable.
            var widget = this.m_themeWidgets[i];
            yield return new LittleRedPoint(eFuncOpenKey.StarlightThreatre, widget.LabelName, new Vector3(44, 22), () =>
            {
                // Evaluated whenever the red point checks, not when the marker is created.
                return ClientStarlightTheatre.HasRewardToReceive(widget.ConfigTheme);
            });
        }
    }
}
