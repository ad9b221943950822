/*
 * Draws one row of the rank reward preview: a rank label and as many reward slots as the prefab
 * provides. The row reads its rank threshold and reward string from the rank reward config by
 * index. When the caller passes the previous row's index, the label shows a rank range instead of
 * a single rank.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class FetaRewardItemCtrl : MonoBehaviour
    {
        /// <summary>
        /// 排名显示
        /// </summary>
        [SerializeField]
        private UILabel rankLbl;

        /// <summary>
        /// 道具对象群
        /// </summary>
        [SerializeField]
        private GameObject[] objArray;

        /// <summary>
        /// 道具icon
        /// </summary>
        [SerializeField]
        private UISprite[] sprArray;

        /// <summary>
        /// 道具数量
        /// </summary>
        [SerializeField]
        private UILabel[] lblArray;


        #region ========================== Private Variables ==========================
        private GameObject obj;
        #endregion

        #region ========================== Private Properties =========================

        private GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        #endregion

        public void ShowInfo(uint index,int preIndex = -1)
        {
            // Every slot is hidden first so that slots from an earlier, longer reward list don't
            // linger when the cell is reused.
            for(int i = 0,cnt = objArray.Length;i < cnt;i++)
            {
                objArray[i].SetActive(false);
            }

            var rankCfg = Config_t_god_rank_reward.Singleton.GetConfig(index);
            // With no config for the index, the slots stay hidden and the row's label and active
            // state are left unchanged.
            if(rankCfg != null)
            {
                uint colRankNum = rankCfg.f_SacrificeRank;
                string rankStr = colRankNum.ToString();


                //需要减去上个奖励排名
                if (preIndex >= 0)
                {
                    var preRankCfg = Config_t_god_rank_reward.Singleton.GetConfig((uint)preIndex);
                    if(preRankCfg != null)
                    {
                        // The gap between this threshold and the previous one picks the label.
                        // Previous 10 and this 20 give "11 - 20". Previous 100 and this 1000, a
                        // gap over 500, give "100 +". A gap of 1 or 0 keeps just this rank.
                        uint diff = rankCfg.f_SacrificeRank - preRankCfg.f_SacrificeRank;
                        if (diff > 500)
                        {
                            rankStr = string.Format("{0} +", preRankCfg.f_SacrificeRank);
                        }
                        else if (diff > 1)
                        {
                            rankStr = string.Format("{0} - {1}", preRankCfg.f_SacrificeRank + 1, rankCfg.f_SacrificeRank);
                        }
                    }
                }

                //排名
                
                rankLbl.text = rankStr;

                //奖品
                var preList = GameHelper.ParseRewardItems(rankCfg.f_RankRewards);

                // Only as many rewards as there are slots are shown; extra rewards are dropped.
                for(int i = 0,cnt = Mathf.Min(preList.Count,objArray.Length);i < cnt;i++)
                {
                    var item = preList[i];
                    // Item IDs 1, 2 and 13 have their own icons; any other ID gets an empty sprite
                    // name.
                    string sprName = "";
                    if(item.m_nItemID.Equals(1)){
                        sprName = "new/gold";
                    }else if(item.m_nItemID.Equals(2))
                    {
                        sprName = "new/pt";
                    }
                    else if(item.m_nItemID.Equals(13))
                    {
                        sprName = "new/s_group_c_little";
                    }

                    sprArray[i].spriteName = sprName;
                    lblArray[i].text = item.m_nCount.ToString();
                    objArray[i].SetActive(true);
                }

                cachedGameObject.SetActive(true);
            }
        }
    }
}
