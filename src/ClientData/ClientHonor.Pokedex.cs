using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The collection (pokedex) pages of the honour window: the entries of the type on show,
    /// three to a page, in their order, and the pages that hold a reward to take.
    /// </summary>
    public partial class ClientHonor
    {
        private const int PokedexPerPage = 3;

        /// <summary>
        /// The entries of the type last opened, in their order.
        /// </summary>
        public List<Item_t_pokedex> CurrPokdexList = new List<Item_t_pokedex>();

        public void RefreshCurrPokdexListByType(uint pokedexType)
        {
            CurrPokdexList = GetPokedexListByType(pokedexType);
        }

        /// <summary>
        /// The pages (from 1) of the type that hold an entry finished and not yet rewarded.
        /// </summary>
        public void GetCanGetPokedexPages(uint pokedexType, ref List<int> pages)
        {
            pages.Clear();
            List<Item_t_pokedex> list = GetPokedexListByType(pokedexType);
            for (int i = 0; i < list.Count; i++)
            {
                int page = i / PokedexPerPage + 1;
                if (!pages.Contains(page) && CSingleton<ClientItem>.Singleton.CheckIsCanPokedexRewardById((ushort)list[i].f_PokedexID))
                {
                    pages.Add(page);
                }
            }
        }

        private static List<Item_t_pokedex> GetPokedexListByType(uint pokedexType)
        {
            List<Item_t_pokedex> gather = Config_t_pokedex.Singleton.GetSuitGather(pokedexType);
            List<Item_t_pokedex> list = gather != null ? new List<Item_t_pokedex>(gather) : new List<Item_t_pokedex>();
            list.Sort((a, b) => a.f_Order.CompareTo(b.f_Order));
            return list;
        }
    }
}
