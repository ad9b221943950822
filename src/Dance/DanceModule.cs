using Common;
using UnityEngine;

namespace Dance
{
    /// <summary>
    /// 跳舞模块: starts the dance of a mode (one at a time; a new one finishes the last), hands its
    /// logic out while it runs and drives it every frame.
    /// </summary>
    public class DanceModule : IDanceModule
    {
        private BaseDance m_Dance;
        private eDanceGameMode m_Mode = eDanceGameMode.All;

        public void Start()
        {
        }

        public void Update()
        {
            if (m_Dance != null)
            {
                m_Dance.Update();
            }
        }

        public void LateUpdate()
        {
            if (m_Dance != null)
            {
                m_Dance.LateUpdate();
            }
        }

        public void OnGUI()
        {
        }

        public eDanceGameMode GetMode()
        {
            return m_Mode;
        }

        /// <summary>
        /// The bubble modes dance the bubble chart; the other modes have no notes
        /// here, and dance the song on its stage to its last beat.
        /// </summary>
        private static BaseDance CreateDance(eDanceGameMode mode)
        {
            switch (mode)
            {
                case eDanceGameMode.Bubble:
                case eDanceGameMode.IdolBubble:
                case eDanceGameMode.SpiritOrdeal:
                    return new BubbleDance();
                case eDanceGameMode.BubbleGuide:
                    return new BubbleDanceGuide();
                case eDanceGameMode.StarlightTheatreBubble:
                    return new StarlightTheatreDance();
                default:
                    return new BaseDance();
            }
        }

        public void StartDance(eDanceGameMode mode, DanceParameter param)
        {
            if (m_Dance != null)
            {
                m_Dance.Finish();
            }
            m_Mode = mode;
            m_Dance = CreateDance(mode);
            m_Dance.Start(mode, param ?? new DanceParameter());
        }

        /// <summary>Ends the dance; a room's dance goes back to its room.</summary>
        public void FinishDance()
        {
            if (m_Dance != null)
            {
                m_Dance.Finish();
                m_Dance = null;
            }
            m_Mode = eDanceGameMode.All;
            AppInterface.RoomModule.BackToDanceRoom();
        }

        public BaseDance DanceLogic
        {
            get { return m_Dance; }
        }

        public int DancerCount
        {
            get { return m_Dance == null ? 0 : m_Dance.Dancers.Count; }
        }

        /// <summary>True when no dance runs, or the running one has ended.</summary>
        public bool IsDanceEnd
        {
            get { return m_Dance == null || m_Dance.IsEnd; }
        }

        public void ShowStage(bool state)
        {
            if (m_Dance != null)
            {
                m_Dance.ShowStage(state);
            }
        }

        public void EnableCameraMove(bool enable)
        {
            if (m_Dance != null)
            {
                m_Dance.EnableCameraMove(enable);
            }
        }

        public void BeginShowTime()
        {
            if (m_Dance != null)
            {
                m_Dance.BeginShowTime();
            }
        }

        public void QuitShowTime()
        {
            if (m_Dance != null)
            {
                m_Dance.QuitShowTime();
            }
        }

        public float DanceMusicTime
        {
            get { return m_Dance == null ? 0f : m_Dance.MusicTime; }
        }

        public Vector3 GetPlayerPosByScreenPoint(int pos)
        {
            return m_Dance == null ? Vector3.zero : m_Dance.GetPlayerPos(pos);
        }
    }
}
