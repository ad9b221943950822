/*
 * Plain data holder that pairs a time with a text entry; it has no methods, so callers set and
 * read both public fields directly.
 */
using System;
using Common;
using Google.Protobuf.Collections;
using Model.Configs;
using Model.Data;
using Pb;
using UnityEngine;
using UnityGMClient.Network.Utility;
using View.Module;

namespace ClientData
{
    // 上次红点弹出的奖励记录信息
    public class CarnivalRouletteLogInfo
    {
        public DateTime Time;
        public string Content;
    }
}
