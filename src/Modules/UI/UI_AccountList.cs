/*
 * Shows the PC accounts saved by ClientLogin in a scrolling wrap list and copies the chosen
 * account's name and password into the login inputs. Start loads the list once, sizes the wrap
 * content to it and hooks OnUpdateItem to fill each pooled row; clicking a row fills both inputs
 * directly. Every frame, Update checks which row the centering component has centered. When that
 * row's label text changes, it fills the account input and looks up the password by name in the
 * list ClientLogin returns. The hide button only deactivates the city node.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using UnityGMClient.Network.SimpleWebRTC;
using System;

namespace Modules.UI
{
    public class UI_AccountList : MonoBehaviour
    {
        [SerializeField]
        private UIWrapContent m_WrapContent;
        [SerializeField]
        private UICenterOnChild m_CenterOnChild;
        [SerializeField]
        private UIInput m_InputAccount;
        [SerializeField]
        private UIInput m_InputPassword;
        [SerializeField]
        private GameObject m_HideBtn;
        [SerializeField]
        private GameObject m_CityNode;

        /// <summary>
        /// Saved accounts read once in Start; row indices from the wrap content index into this
        /// list.
        /// </summary>
        private List<Account> m_CityNameArray;
        /// <summary>
        /// Label text of the last centered row. UpdateCityValue acts only when the centered row
        /// changes, so input the user types is not overwritten every frame while the same row stays
        /// centered.
        /// </summary>
        private string m_LastCenteredName;

        void Start()
        {
            m_CityNameArray = CSingleton<ClientLogin>.Singleton.GetPcSavedAccountList();
            UIEventListener.Get(m_HideBtn).onClick = ClickHideBtn;

            if (null != m_WrapContent)
            {
                m_WrapContent.minIndex = 0;
                // The index range covers exactly the saved accounts: with three accounts it is
                // 0..2, and with none maxIndex becomes -1.
                m_WrapContent.maxIndex = m_CityNameArray.Count - 1;
                m_WrapContent.onInitializeItem = OnUpdateItem;
                m_WrapContent.UpdateAllItem();
            }
            // Runs once here so the inputs reflect an already centered row before the first
            // Update.
            UpdateCityValue();
        }      

        /// <summary>
        /// Wrap-content callback for one pooled row, where realIndex is the logical list position.
        /// A row with a non-null account in range gets the name as its label, a collider and scale
        /// effect so it can be clicked, and a click handler. Rows outside the range are hidden.
        /// </summary>
        private void OnUpdateItem(GameObject go, int index, int realIndex)
        {
            string carname = "";
            if (m_CityNameArray != null)
            {
                if (realIndex >= 0 && realIndex < m_CityNameArray.Count)
                {
                    if( m_CityNameArray[realIndex] != null)
                    {
                        go.SetActive(true);
                        carname = m_CityNameArray[realIndex].name;
                        go.GetComponent<UILabel>().text = carname;
                        go.AddComponent<BoxCollider>();
                        go.AddComponent<UIButtonScale>();
                        // The lambda captures carname and realIndex from this call, so a click
                        // fills the inputs for the account the row showed when it was last filled.
                        UIEventListener.Get(go).onClick = (g) =>
                        {
                            m_InputAccount.value = carname;
                            m_InputPassword.value = m_CityNameArray[realIndex].password;
                        };
                    }
                }
                else
                {
                    go.SetActive(false);//防止界面重用
                }
            }
        }

        /// <summary>
        /// Polls every frame because the centered row changes as the user drags the list; the work
        /// is skipped unless the centered label differs from the last one.
        /// </summary>
        void Update()
        {
            UpdateCityValue();
        }

        private void UpdateCityValue()
        {
            if (null != m_CenterOnChild && null != m_CenterOnChild.centeredObject)
            {
                UILabel label = m_CenterOnChild.centeredObject.GetComponent<UILabel>();
                if (null != label && m_LastCenteredName != label.text)
                {
                    m_LastCenteredName = label.text;
                    m_InputAccount.value = label.text;
                    // Takes the first saved account whose name equals the label; if none matches,
                    // the password input keeps its previous value.
                    Account log = CSingleton<ClientLogin>.Singleton.GetPcSavedAccountList().Find(p => p.name == label.text);
                    if (log != null)
                    {
                        m_InputPassword.value = log.password;
                    }
                }
            }
        }
        private void ClickHideBtn(GameObject go)
        {
            m_CityNode.SetActive(false);
        }
    }
}
