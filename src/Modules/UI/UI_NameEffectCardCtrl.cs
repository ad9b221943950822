/*
 * Fills a grid with one name-effect card for each personal-name config entry, sorted ascending by
 * f_FirstOrder, and loads each card by its item id. Cards are created only when the grid has no
 * children yet, so a grid that is already populated is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.UI
{
    public class UI_NameEffectCardCtrl : UI_BaseWidget
    {
        [SerializeField]
        UIGrid m_grid;
        [SerializeField]
        UI_NameEffectCard m_cardTemplate;
        List<UI_NameEffectCard> nameEffectCardList = new List<UI_NameEffectCard>();
        List<Item_t_personal_name> item_NameEffectList = new List<Item_t_personal_name>();
        /// <summary>
        /// Holds the card created most recently in the Awake loop.
        /// </summary>
        UI_NameEffectCard nameEffectcard;

        void Awake()
        {
            IOrderedEnumerable<Item_t_personal_name> sortItem = Config_t_personal_name.Singleton.Array.OrderBy(s => s.f_FirstOrder);
            item_NameEffectList = sortItem.ToList();

            if (m_grid.transform.childCount == 0)
            {
                foreach (var item in item_NameEffectList)
                {
                    GameObject gameObject = NGUITools.AddChild(m_grid.gameObject, m_cardTemplate.gameObject);
                    gameObject.SetActive(true);
                    nameEffectcard = gameObject.GetComponent<UI_NameEffectCard>();
                    nameEffectcard.Load(item.f_ItemID);
                    nameEffectCardList.Add(nameEffectcard);
                }
            }
        }
    }
}
