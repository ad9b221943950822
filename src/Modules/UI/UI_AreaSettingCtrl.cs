/*
 * Area picker. A drop-down list holds one AreaItemWidget for each row of the area config table,
 * and picking a row sends its area ID to ClientMaster. The shown area name is refreshed only when
 * ClientMaster raises SetCityInfoRes. The control subscribes to that event in Awake and
 * unsubscribes in OnDestroy. When the table is empty it deactivates itself.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class AreaItemWidget : UI_BaseWidget
    {
        [SerializeField] private UILabel labelName;
        [SerializeField] private GameObject objBG;
        Item_t_area configArea;
        AreaSettingCtrl baseArea;
        void Awake()
        {
            // The whole row is the click target. InitUI must run before any click, because the
            // handler reads baseArea and configArea.
            UIEventListener.Get(gameObject).onClick = OnClickObj;
        }

        void OnClickObj(GameObject go)
        {
            baseArea.OnClickCity(configArea.f_AreaId);
        }

        public void InitUI(Item_t_area area, AreaSettingCtrl baseArea)
        {
            configArea = area;
            this.baseArea = baseArea;
            labelName.text = area.f_AreaName;
            gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 更换地区
    /// </summary>
    public class AreaSettingCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel labelContent;
        [SerializeField]
        private GameObject m_btnDropDown;
        [SerializeField]
        private GameObject m_dropList;
        [SerializeField]
        private AreaItemWidget m_template;
        [SerializeField]
        private UIGrid m_grid;

        /// <summary>
        /// False at start, so the first drop-down click opens the list, and every later click flips
        /// it.
        /// </summary>
        private bool m_dropShowing;

        private void Awake()
        {
            UIEventListener.Get(m_btnDropDown).onClick = OnClickDropDown;
            CSingleton<ClientMaster>.Singleton.SetCityInfoRes += SetCityInfoRes;
        }

        public void Start()
        {
            Item_t_area[] _cityconfig = Config_t_area.Singleton.Array;
            if (_cityconfig.Length > 0)
            {
                // Fills the label with the current city before any server reply arrives.
                SetCityInfoRes();
                for (int i = 0, max = _cityconfig.Length; i < max; i++)
                {
                    // Each clone is placed under the grid and given this control as owner, so its
                    // click comes back to OnClickCity with that row's area ID.
                    m_template.Instantiate<AreaItemWidget>(m_grid.transform).InitUI(_cityconfig[i], this);
                }
                m_grid.Reposition();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            CSingleton<ClientMaster>.Singleton.SetCityInfoRes -= SetCityInfoRes;
        }

        public void OnClickCity(uint areaId)
        {
            // Flips m_dropShowing, which closes the list when it is open.
            OnClickDropDown(null);
            // The label is not changed here. It updates when the reply raises SetCityInfoRes.
            CSingleton<ClientMaster>.Singleton.SendMasterSetCityInfo(areaId);
        }
        
        private void SetCityInfoRes()
        {
            var _master = CSingleton<ClientMaster>.Singleton.MasterInfo;
            // With a master, the city comes from the master's player base data. Otherwise it comes
            // from ClientMaster.City.
            uint _cityid = CSingleton<ClientMaster>.Singleton.HasMaster
                ? _master.Player.m_nBase.m_nCity
                : CSingleton<ClientMaster>.Singleton.City;
            labelContent.text = Config_t_area.Singleton.GetConfig(_cityid).f_AreaName;
        }

        private void OnClickDropDown(GameObject go)
        {
            m_dropShowing = !m_dropShowing;
            m_dropList.SetActive(m_dropShowing);
        }
    }
}
