using System;
using System.Collections.Generic;
using ClientData;
using NewPlayer;
using UnityEngine;

namespace Room
{
    /// <summary>
    /// 房间里的角色: a role in the room, its model, where it stands and how it moves there. Moves
    /// walk, run or fly to their point at the move type's speed.
    /// </summary>
    public class RoomPlayer
    {
        /// <summary>Metres a second of each move type, by RoomRoleMoveType.</summary>
        public static readonly float[] MoveSpeeds = new float[] { 2f, 4f, 3f, 6f, 6f, 8f, 3f };

        protected static readonly List<string> RoomActions = new List<string> { "daiji", "walk", "run", "fly" };

        public uint roleId;
        public RoomPlayerData roomPlayer;
        public Player player;
        public bool IsLocal;
        /// <summary>The ready state a wait room shows over the role.</summary>
        public RoleRoomState ReadyState;
        /// <summary>Set while the role is in the stage's water.</summary>
        public bool IsSwimming;

        private Vector3 m_Target;
        private bool m_Moving;
        private Action m_OnArrived;

        public RoomPlayer(RoomPlayerData data, bool isLocal)
        {
            roleId = data.roleId;
            roomPlayer = data;
            IsLocal = isLocal;
        }

        public bool IsLoaded
        {
            get { return player != null && player.IsLoadComplete; }
        }

        public bool IsSitDownIng
        {
            get { return roomPlayer.isSitDown; }
        }

        public bool IsMoving
        {
            get { return m_Moving; }
        }

        /// <summary>Loads the model, stands it at pos under parent, then calls back.</summary>
        public void Load(Transform parent, Vector3 pos, Action<RoomPlayer> onLoaded)
        {
            player = new Player(roomPlayer.modelIndex, RoomActions);
            player.BeginLoad(() =>
            {
                player.gameObject.name = roleId.ToString();
                player.transform.parent = parent;
                player.transform.localPosition = pos;
                player.transform.localRotation = Quaternion.identity;
                ChangeMoveType(roomPlayer.moveType);
                if (onLoaded != null)
                {
                    onLoaded(this);
                }
            }, roomPlayer.equipIdList);
        }

        public void ChangeMoveType(RoomRoleMoveType moveType)
        {
            roomPlayer.moveType = moveType;
            if (!m_Moving)
            {
                player.PlayCommonAnim(RoomActions[0]);
            }
            else
            {
                player.PlayCommonAnim(MoveAnim());
            }
        }

        private string MoveAnim()
        {
            switch (roomPlayer.moveType)
            {
                case RoomRoleMoveType.Run:
                    return "run";
                case RoomRoleMoveType.Fly:
                case RoomRoleMoveType.Flight:
                case RoomRoleMoveType.DriveFlight:
                    return "fly";
                default:
                    return "walk";
            }
        }

        public void SetPlayerRun(bool run)
        {
            ChangeMoveType(run ? RoomRoleMoveType.Run : RoomRoleMoveType.Walk);
        }

        /// <summary>Starts moving to a point on the stage; sitting roles stand up first. onArrived runs there.</summary>
        public void MoveTo(Vector3 localPos, Action onArrived = null)
        {
            m_OnArrived = onArrived;
            if (IsSitDownIng)
            {
                SendMsgStandUp();
            }
            m_Target = localPos;
            m_Moving = true;
            player.PlayCommonAnim(MoveAnim());
        }

        /// <summary>The role stands up from its seat.</summary>
        public void SendMsgStandUp()
        {
            roomPlayer.isSitDown = false;
            player.PlayCommonAnim(RoomActions[0]);
        }

        /// <summary>A flying role can land straight below where it is.</summary>
        public bool CanLanding(out Vector3 landingPos)
        {
            landingPos = player.transform.position;
            landingPos.y = 0f;
            RoomRoleMoveType moveType = roomPlayer.moveType;
            return moveType == RoomRoleMoveType.Fly || moveType == RoomRoleMoveType.Flight || moveType == RoomRoleMoveType.DriveFlight;
        }

        public void Update()
        {
            if (player == null || !player.IsLoadComplete)
            {
                return;
            }
            if (m_Moving)
            {
                Transform trans = player.transform;
                float step = MoveSpeeds[(int)roomPlayer.moveType] * Time.deltaTime;
                Vector3 delta = m_Target - trans.localPosition;
                float distance = delta.magnitude;
                if (distance > step)
                {
                    trans.localPosition += delta / distance * step;
                }
                else
                {
                    trans.localPosition = m_Target;
                    m_Moving = false;
                    player.PlayCommonAnim(RoomActions[0]);
                    Action onArrived = m_OnArrived;
                    m_OnArrived = null;
                    if (onArrived != null)
                    {
                        onArrived();
                    }
                }
            }
            player.Update();
        }

        public void Destroy()
        {
            if (player != null)
            {
                player.Destroy();
                player = null;
            }
        }
    }
}
