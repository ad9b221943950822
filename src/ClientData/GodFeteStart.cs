/*
 * Tracks which god and stage a sacrifice run is on: callers compare incoming ids with
 * CheckIsNewGod and CheckIsNewStage, store them with RefresnData, and ask whether the stage ends
 * the god's configured sequence.
 */
namespace ClientData
{
    public class GodFeteStart
    {
        /// <summary>
        /// 祭剑的关卡
        /// </summary>
        public uint stageId;

        /// <summary>
        /// 祭剑的对象神器的ID
        /// </summary>
        public uint godId;

        /// <summary>
        /// 检查该关卡是否是祭剑中最后一个阶段
        /// </summary>
        public bool CheckIsCurrGodLastStage()
        {
            Item_t_god cfg = Config_t_god.Singleton.GetConfig(godId);
            // A missing config or a null stage list yields false.
            if (cfg != null)
            {
                uint[] ids = GameHelper.ParseUIntArray(cfg.f_SacrificeStageID);
                if (ids != null)
                {
                    for (int i = 0, imax = ids.Length; i < imax; i++)
                    {
                        // True only when stageId matches the final entry; e.g. ids {11,12,13} with
                        // stageId 13 gives true, stageId 12 gives false.
                        if (stageId == ids[i] && i == imax - 1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检查是否是新的祭剑神器
        /// </summary>
        /// <param name="_godId">祭剑神器的ID</param>
        public bool CheckIsNewGod(uint _godId)
        {
            return godId != _godId;
        }

        /// <summary>
        /// 检查是否是新的祭剑的关卡
        /// </summary>
        /// <param name="_stageId">祭剑的关卡ID</param>
        public bool CheckIsNewStage(uint _stageId)
        {
            return stageId != _stageId;
        }

        /// <summary>
        /// 刷新祭剑数据
        /// </summary>
        public void RefresnData(uint _godId, uint _stageId)
        {
            // Overwrites both ids together, so later Check calls compare against these values.
            godId = _godId;
            stageId = _stageId;
        }
    }

}
