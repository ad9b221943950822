using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 精灵培养: the owned spirits in rows, the leading one first; the spirit picked is framed in
    /// every row.
    /// </summary>
    public class UI_SpiritCultivateWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_cultivate;
        }

        [SerializeField]
        private UI_Cell_SpiritCultivateRow[] rows;

        private List<ClientSpiritData> spirits = new List<ClientSpiritData>();

        public ClientSpiritData SelectedSpirit { get; private set; }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            spirits = CSingleton<ClientSpirit>.Singleton.GetAllOwnedSpiritList();
            // Leading spirits first, then the higher levels; the sort is stable for equal keys.
            spirits.Sort((a, b) =>
            {
                if (a.CurrentState != b.CurrentState)
                {
                    return b.CurrentState.CompareTo(a.CurrentState);
                }
                return b.CurrentLevel.CompareTo(a.CurrentLevel);
            });
            if (SelectedSpirit == null || !spirits.Contains(SelectedSpirit))
            {
                SelectedSpirit = spirits.Count > 0 ? spirits[0] : null;
            }
            int perRow = rows.Length > 0 ? rows[0].Spirits.Length : 0;
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].InitData(i * perRow, (i + 1) * perRow - 1, spirits, this);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].HideAllItem();
            }
        }

        public void SelectSpirit(ClientSpiritData spirit)
        {
            SelectedSpirit = spirit;
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].UpdateSelected(spirit);
            }
        }
    }
}
