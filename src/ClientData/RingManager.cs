using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The player's wedding rings by ring id (each at the star reached) and the ring effects by
    /// effect id, with the one of each worn. An effect opens once the stars of both partners'
    /// rings together reach its requirement.
    /// </summary>
    public class RingManager
    {
        public Dictionary<uint, Ring> ringDic = new Dictionary<uint, Ring>();
        public Dictionary<uint, RingEffect> effectDic = new Dictionary<uint, RingEffect>();

        /// <summary>The ring id worn; 0 for none.</summary>
        public uint currentUsedLevel;
        /// <summary>The effect id worn; 0 for none.</summary>
        public uint currentUsedEffectId;
        /// <summary>The stars of the partner's rings together.</summary>
        public uint coupleRingStar;

        public bool isUsedRing
        {
            get { return usedRing != null; }
        }

        public Ring usedRing
        {
            get
            {
                Ring ring;
                return currentUsedLevel != 0 && ringDic.TryGetValue(currentUsedLevel, out ring) ? ring : null;
            }
        }

        public bool isUsedRingEffect
        {
            get { return GetUsedRingEffect() != null; }
        }

        /// <summary>The stars of the player's rings together.</summary>
        public uint mineRingStar
        {
            get
            {
                uint stars = 0;
                foreach (Ring ring in ringDic.Values)
                {
                    if (ring.isOpen)
                    {
                        stars += ring.data.f_RingStar;
                    }
                }
                return stars;
            }
        }

        public RingEffect GetUsedRingEffect()
        {
            RingEffect effect;
            return currentUsedEffectId != 0 && effectDic.TryGetValue(currentUsedEffectId, out effect) ? effect : null;
        }

        /// <summary>The row index of the ring worn at its star; 0 for none.</summary>
        public ushort GetUsedRingIndex()
        {
            Ring ring = usedRing;
            return ring != null ? ring.data.f_IndexID : (ushort)0;
        }

        /// <summary>
        /// Every ring and effect of the tables, at the stars the player has (ring id to star;
        /// a ring not listed is not the player's), and the partner's stars.
        /// </summary>
        public void Reset(Dictionary<uint, uint> ringStars, uint partnerStars, uint usedRingID, uint usedEffectID)
        {
            ringDic.Clear();
            effectDic.Clear();
            coupleRingStar = partnerStars;
            if (Config_t_marry_ring.Singleton != null)
            {
                Item_t_marry_ring[] rows = Config_t_marry_ring.Singleton.Array;
                for (int i = 0; i < rows.Length; i++)
                {
                    Ring ring;
                    if (!ringDic.TryGetValue(rows[i].f_RingID, out ring))
                    {
                        ring = new Ring();
                        ringDic[rows[i].f_RingID] = ring;
                    }
                    ring.maxStar = System.Math.Max(ring.maxStar, rows[i].f_RingStar);
                    uint star;
                    bool owned = ringStars.TryGetValue(rows[i].f_RingID, out star);
                    ring.isOpen = owned;
                    // The row shown is the star owned, else the lowest.
                    if (ring.data == null || (owned ? rows[i].f_RingStar == star : rows[i].f_RingStar < ring.data.f_RingStar))
                    {
                        ring.data = rows[i];
                    }
                }
            }
            if (Config_t_marry_ring_effect.Singleton != null)
            {
                Item_t_marry_ring_effect[] rows = Config_t_marry_ring_effect.Singleton.Array;
                for (int i = 0; i < rows.Length; i++)
                {
                    RingEffect effect = new RingEffect();
                    effect.data = rows[i];
                    effectDic[rows[i].f_EffectID] = effect;
                }
            }
            RefreshEffectOpen();
            UseRing(usedRingID);
            UseEffect(usedEffectID);
        }

        /// <summary>
        /// Opens the effects the couple's stars now reach; returns those newly opened.
        /// </summary>
        public List<uint> RefreshEffectOpen()
        {
            List<uint> opened = new List<uint>();
            uint stars = mineRingStar + coupleRingStar;
            foreach (RingEffect effect in effectDic.Values)
            {
                bool open = stars >= effect.data.f_RequirementsForActivation;
                if (open && !effect.isOpen)
                {
                    opened.Add(effect.data.f_EffectID);
                }
                effect.isOpen = open;
            }
            return opened;
        }

        /// <summary>Wears this ring (by ring id); 0 takes the ring off.</summary>
        public void UseRing(uint ringID)
        {
            foreach (Ring ring in ringDic.Values)
            {
                ring.isUse = ring.data.f_RingID == ringID;
            }
            currentUsedLevel = ringDic.ContainsKey(ringID) ? ringID : 0u;
        }

        /// <summary>Wears this effect; 0 takes the effect off.</summary>
        public void UseEffect(uint effectID)
        {
            foreach (RingEffect effect in effectDic.Values)
            {
                effect.isUse = effect.data.f_EffectID == effectID;
            }
            currentUsedEffectId = effectDic.ContainsKey(effectID) ? effectID : 0u;
        }

        /// <summary>The ring goes one star up, to the next row of the table.</summary>
        public void StarLevelUp(uint ringID)
        {
            Ring ring;
            if (!ringDic.TryGetValue(ringID, out ring))
            {
                return;
            }
            Item_t_marry_ring[] rows = Config_t_marry_ring.Singleton.Array;
            for (int i = 0; i < rows.Length; i++)
            {
                if (rows[i].f_RingID == ringID && rows[i].f_RingStar == ring.data.f_RingStar + 1)
                {
                    ring.data = rows[i];
                    break;
                }
            }
            RefreshEffectOpen();
        }
    }
}
