/*
 * Stretches an effect along its x axis and scales each child particle system's start lifetime by
 * the same rate, using lifetimes cached by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class VOS_DoubleLineEffect : MonoBehaviour
{
    public bool isRootScale = true;

    private List<float> preTimes;// 缓存粒子初始生命周期，用于计算比例变化

    public void Init()
    {
        preTimes = new List<float>();
        // Init must run before any other ChangeScale call; it caches the lifetimes at rate 1.
        ChangeScale(1, true);
    }

    public void ChangeScale(float rate,bool isFirst = false)
    {
        if (isRootScale)
            transform.localScale = new Vector3(rate, 1, 1);

        ParticleSystem[] pses = GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < pses.Length; i++)
        {
            if (isFirst)
            {
                preTimes.Add(pses[i].startLifetime);
            }
            // Scales from the cached value, not the current one: a cached 2 s lifetime at rate 0.5
            // gives 1 s, and a later rate of 2 gives 4 s.
            pses[i].startLifetime = rate * preTimes[i];
        }
    }
}
