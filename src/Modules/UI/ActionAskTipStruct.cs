namespace Modules.UI
{
    /// <summary>
    /// An invitation to join an action card (a ride, a couple action) waiting in a window's queue:
    /// the card and the role who sent it.
    /// </summary>
    public class ActionAskTipStruct
    {
        public Item_t_animation_card config;
        public uint inviteRoleId;
    }
}
