using Common;

namespace BGM
{
    /// <summary>
    /// 背景音乐模块: holds the game's music player and drives it every frame.
    /// </summary>
    public class BGMModule : IModule
    {
        private GameBGM m_BGM = new GameBGM();

        public GameBGM GetBGM()
        {
            return m_BGM;
        }

        public void Start()
        {
            m_BGM.Start();
        }

        public void Update()
        {
            m_BGM.Update();
        }

        public void LateUpdate()
        {
        }

        public void OnGUI()
        {
        }
    }
}
