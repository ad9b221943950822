/// <summary>
/// One sacrifice stage row: pattern, difficulty, score, completion reward, and one drop reward
/// string for each grade D, C, B, A and S.
/// </summary>
[System.Serializable]
public class Item_t_god_sacrifice
{
    public uint f_StageID;
    public uint f_Pattern; //玩法
    public uint f_Difficulty;
    public uint f_StageScores; //关卡产出积分
    public string f_StageFinishRewards; //完成奖励
    public string f_EveryReward_D; //每局单独掉落奖励D
    public string f_EveryReward_C; //每局单独掉落奖励C
    public string f_EveryReward_B; //每局单独掉落奖励B
    public string f_EveryReward_A; //每局单独掉落奖励A
    public string f_EveryReward_S; //每局单独掉落奖励S
}
