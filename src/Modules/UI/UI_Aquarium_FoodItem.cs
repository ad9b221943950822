/*
 * Sends at most one eat request per food object: the first EatFood call builds a one-unit eat
 * message for the given owner and fish and passes it to ClientFish.
 */
using UnityEngine;
using UnityGMClient;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using Config;
using Common.Messenger;
using Modules.UI;

namespace Modules.UI
{
	public class UI_Aquarium_FoodItem : MonoBehaviour 
	{
        private bool haveEat=false;

        public bool EatFood(uint playerID,long fishID)
        {
            if (haveEat)
            {
                return false;
            }
            GameMsg_C2S_Eat eat = new GameMsg_C2S_Eat();
            eat.m_nOwnerID = playerID;
            eat.m_nFishID = fishID;
            eat.m_nCount = 1;
            CSingleton<ClientFish>.Singleton.SendFishEat(eat);
            // Set only after sending, so any later call returns false and sends nothing.
            haveEat = true;
            return true;
        }
	}
}
