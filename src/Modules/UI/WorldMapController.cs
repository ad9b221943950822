using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 世界地图: holds the world map view once it is created, shows and hides it, and opens its
    /// buildings.
    /// </summary>
    public class WorldMapController
    {
        private WorldMapView m_View;
        private bool m_Loading;

        public WorldMapView View
        {
            get { return m_View; }
        }

        public bool Showing
        {
            get { return m_View != null && m_View.gameObject.activeSelf; }
        }

        /// <summary>Creates the view once; callback runs when it is there.</summary>
        public void LoadModel(Action callback = null)
        {
            if (m_View != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            if (m_Loading)
            {
                return;
            }
            m_Loading = true;
            WorldMapView.Create(view =>
            {
                m_Loading = false;
                m_View = view;
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void SetActive(bool active)
        {
            if (m_View != null)
            {
                m_View.gameObject.SetActive(active);
            }
        }

        public void OpenBuilding(WorldMapView.BuildingType type, UIFlag hideFlag = UIFlag.none)
        {
            WorldMapView.OpenBuilding(type, hideFlag);
        }

        public void Destroy()
        {
            if (m_View != null)
            {
                UnityEngine.Object.Destroy(m_View.gameObject);
                m_View = null;
            }
        }
    }
}
