using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 点亮魔力星: the current sign's stars, each at its f_StarCoordinate ("x,y") on the plate. It
    /// is drawn again whenever a star takes sand or the sign changes.
    /// </summary>
    public class UI_ConstellationLightStarWidget : UI_BaseWidget
    {
        [SerializeField]
        private UI_ConstellationStarWidget m_starTemplate;
        [SerializeField]
        private Transform m_starRoot;
        [SerializeField]
        private UILabel m_labelName;

        private List<UI_ConstellationStarWidget> m_stars = new List<UI_ConstellationStarWidget>();

        /// <summary>starID names the star that changed, 0 when the whole plate is new.</summary>
        public void Reset(uint starID)
        {
            ClientStarSignData sign = CSingleton<ClientStarSign>.Singleton.GetStarSignData(CSingleton<ClientStarSign>.Singleton.CurrStarSignID);
            List<ClientStarData> stars = sign != null ? sign.Stars : new List<ClientStarData>();
            m_labelName.text = sign != null ? sign.Config.f_StarSignName : string.Empty;
            for (int i = 0; i < stars.Count; i++)
            {
                if (i >= m_stars.Count)
                {
                    m_stars.Add(NGUITools.AddChild(m_starRoot.gameObject, m_starTemplate.gameObject).GetComponent<UI_ConstellationStarWidget>());
                }
                string[] xy = stars[i].Config.f_StarCoordinate.Split(new char[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length == 2)
                {
                    m_stars[i].cachedTransform.localPosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0f);
                }
                m_stars[i].Show(stars[i]);
            }
            for (int i = stars.Count; i < m_stars.Count; i++)
            {
                m_stars[i].Hide();
            }
        }
    }
}
