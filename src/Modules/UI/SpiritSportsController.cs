using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The spirit race's scene, drawn by its own camera into the race window's texture: the
    /// racers stand at the window's start points and run to its finish line. The outcome is the
    /// server's reward level: above 0 the chosen racer wins, at 0 another one does. Positions
    /// follow the time since the start, so Update may run more than once a frame.
    /// </summary>
    public class SpiritSportsController : MonoBehaviour
    {
        /// <summary>Seconds the winner runs; the others arrive later.</summary>
        private const float WinnerRunTime = 3f;
        private const float LoserRunTime = 3.6f;
        /// <summary>How far in front of the camera the race runs.</summary>
        private const float SceneDepth = 10f;

        public Camera ca;

        [SerializeField]
        private Transform[] models;

        private Vector3[] beginPos;
        private Vector3 endPos;
        private float[] runTimes;
        private float beginTime = -1f;
        private Action onGameEnd;

        public void Init(Vector3[] beginScreenPos, Vector3 endScreenPos, uint spiritCatchID, Action onInitFinish)
        {
            int count = Mathf.Min(models.Length, beginScreenPos.Length);
            beginPos = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                beginPos[i] = ca.ScreenToWorldPoint(new Vector3(beginScreenPos[i].x, beginScreenPos[i].y, SceneDepth));
            }
            endPos = ca.ScreenToWorldPoint(new Vector3(endScreenPos.x, endScreenPos.y, SceneDepth));
            ResetModelPos();
            if (onInitFinish != null)
            {
                onInitFinish();
            }
        }

        public Vector3 GetModelScreenPos(int index)
        {
            return ca.WorldToScreenPoint(models[index].position);
        }

        public void BeginGame(int chooseIndex, byte rewardLvl, Action onEnd)
        {
            int winner = rewardLvl > 0 ? chooseIndex : (chooseIndex + 1) % beginPos.Length;
            runTimes = new float[beginPos.Length];
            for (int i = 0; i < runTimes.Length; i++)
            {
                runTimes[i] = i == winner ? WinnerRunTime : LoserRunTime;
            }
            onGameEnd = onEnd;
            beginTime = Time.time;
        }

        public void Update()
        {
            if (beginTime < 0f)
            {
                return;
            }
            float elapsed = Time.time - beginTime;
            bool allArrived = true;
            for (int i = 0; i < beginPos.Length; i++)
            {
                float t = Mathf.Clamp01(elapsed / runTimes[i]);
                models[i].position = new Vector3(Mathf.Lerp(beginPos[i].x, endPos.x, t), beginPos[i].y, beginPos[i].z);
                allArrived &= t >= 1f;
            }
            if (allArrived)
            {
                beginTime = -1f;
                Action end = onGameEnd;
                onGameEnd = null;
                if (end != null)
                {
                    end();
                }
            }
        }

        public void ResetModelPos()
        {
            beginTime = -1f;
            onGameEnd = null;
            for (int i = 0; i < beginPos.Length; i++)
            {
                models[i].position = beginPos[i];
            }
        }

        public void Destroy()
        {
            beginTime = -1f;
            onGameEnd = null;
        }
    }
}
