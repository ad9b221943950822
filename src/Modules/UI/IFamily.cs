/*
 * Family screen contract: add a member, optionally as lovers; click, edit remarks or send a
 * present by byte position; check marriage; and follow member icon drags.
 */
using UnityEngine;

using Dance;
using Common;

namespace Modules.UI
{
    public interface IFamily
    {
        void AddMember(bool isLovers);

        /// <summary>
        /// 点击成员
        /// </summary>
        /// <param name="pos"></param>
        void ClickMember(byte pos);

        /// <summary>
        /// 编辑备注
        /// </summary>
        void EditRemarks(byte pos);

        void SendPresend(byte pos);

        bool IsMarried();

        /// <summary>
        /// All three drag calls take the member cell, and only the drag call also carries a Vector2
        /// delta.
        /// </summary>
        void OnStartDragMemberIcon(UI_Cell_FamilyMember member);
        void OnEndDragMemberIcon(UI_Cell_FamilyMember member);
        void OnDragMemberIcon(UI_Cell_FamilyMember member, Vector2 delta);
    }
}
