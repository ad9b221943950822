namespace Dance
{
    /// <summary>
    /// 角色表情接口
    /// </summary>
    public interface ICharacterEmotion
    {
        /// <summary>
        /// 设置表情权重
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        void SetEmotionState(int index, float value);

        /// <summary>
        /// 连接歌曲表情重置，清除所有表情
        /// </summary>
        void CleaAllEmotionState();
    }
}
