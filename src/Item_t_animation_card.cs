using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_animation_card
{
	/// <summary>
	/// 动画卡片编号
	/// </summary>
	public uint f_id;

	/// <summary>
	/// 动作名称[旧]
	/// </summary>
	public string f_name_old;

	/// <summary>
	/// 播放动画资源名(bundle名)
	/// </summary>
	public string f_animation;

	/// <summary>
	/// 动作类型（0 接吻、1 随机、2 指定动画、3 指定动画组、4 公主陪睡）
	/// </summary>
	public byte f_type;

	/// <summary>
	/// 奖励道具ID
	/// </summary>
	public uint f_item;

	/// <summary>
	/// 加载道具
	/// </summary>
	public string f_load_item;

	/// <summary>
	/// 加载被动角色的道具（soundId）
	/// </summary>
	public string f_load_item_passive;

	/// <summary>
	/// 主场景动画类型（0 程序单方面 坐的时候播放、1 自定义主动 非坐站时播放 2被动 坐站时播放 3 互动动画）
	/// </summary>
	public byte f_anim_type;

	/// <summary>
	/// 请求玩家数量（太吾传、送礼；舞池：0主动角色 1-2被动角色）
	/// </summary>
	public byte f_player_count;

	/// <summary>
	/// 请求动画 队友的性别
	/// </summary>
	public byte f_ask_gender;

	/// <summary>
	/// 边都动画 队友的性别
	/// </summary>
	public byte f_receive_gender;

	/// <summary>
	/// 爱心消耗钻石
	/// </summary>
	public ushort f_cost;

	/// <summary>
	/// 友谊值
	/// </summary>
	public uint f_friendship;

	/// <summary>
	/// 接吻时，女孩走路速率
	/// </summary>
	public float f_speed;

	/// <summary>
	/// 是否在上面的下拉列表显示（0 是 1 否）
	/// </summary>
	public byte f_Show;

	/// <summary>
	/// 是否有被动动画（0 有 1 没有）
	/// </summary>
	public byte f_OtherAction;

	/// <summary>
	/// 1 牙塔 2 领地
	/// </summary>
	public byte f_room_type;

	/// <summary>
	/// 预览ID
	/// </summary>
	public ushort f_preview_id;

	/// <summary>
	/// Localizes f_name_old on each read. f_type and f_anim_type are separate enums, as their
	/// column notes show.
	/// </summary>
	public string f_name
	{
		get
		{
			return Localization.Get(f_name_old);
		}
	}
}
