/*
 * Selectable title style cell. Clicking an unlocked title marks it selected, stores it as
 * ClientHonor's current style selection and broadcasts it; clicking a locked title only shows a
 * tip.
 */
using UnityEngine;
using ClientData;
using Common.Messenger;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_Cell_TitleStyleSelection : MonoBehaviour
    {
        [SerializeField]
        private GameObject selectedEffect;

        public ClientData.TitleInfo titleInfo { get; set; }

        private void Awake()
        {
            UIEventListener.Get(gameObject).onClick = this.OnClickCell;
        }

        private void OnClickCell(GameObject go)
        {
            // titleInfo must be assigned before the first click, since it is read here.
            if (titleInfo.IsGot)
            {
                selectedEffect.SetActive(true);
                // The selection is stored before both broadcasts, so listeners that read
                // styleSelection_titleInfo already see the new value.
                CSingleton<ClientHonor>.Singleton.styleSelection_titleInfo = titleInfo;
                Messenger<UI_Cell_TitleStyleSelection>.Broadcast("HideOtherSelectedEffect", this);
                Messenger<TitleInfo>.Broadcast("TitleStyleSelectionBeClicked", titleInfo);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("款式未解锁"));
            }
        }
    }
}
