/*
 * Bundles an exchange config entry, the count already exchanged and a success callback taking an
 * int, stored exactly as the constructor receives them.
 */
using System;

namespace Modules.UI
{
	public class CommomExchargeData
	{
		public Item_t_activity_exchange Config;	//兑换条目配表
		public uint HasExchargeCount;	//已兑换条目次数	
		public Action<int> ExchangeSuccCallback;	//兑换回调

        public CommomExchargeData(Item_t_activity_exchange config, uint hasExchargeCount,Action<int> callback)
		{
			Config = config;
			HasExchargeCount = hasExchargeCount;
			ExchangeSuccCallback = callback;
		}
	}
}
