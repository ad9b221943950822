/*
 * Carries the reward preview type and the item IDs to list, starting with an empty list.
 */
using System.Collections.Generic;

namespace Modules.UI
{
	public class ParamCommonCommonRewardPreview
	{
		public eCommonRewardPreview rewardType;
		public List<uint> itemIdList = new List<uint>();
	}

}
