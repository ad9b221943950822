using Modules.UI;
using UnityEngine;
using UnityGMClient;

namespace Aquarium
{
    /// <summary>
    /// One fish swimming in an aquarium: it wanders from point to point, swims to food it has been
    /// sent to and eats it, then wanders on. Positions are in the aquarium's local space.
    /// </summary>
    public class AquariumFishCtrl : MonoBehaviour
    {
        public FishInfo info;
        public eFishState state = eFishState.idle;
        public eFishChangeState changeState = eFishChangeState.AutoMove;

        private AquariumCtrl m_Aquarium;
        private GameObject m_Food;
        private Vector3 m_Target;
        private float m_IdleTime;
        private float m_Speed = 60f;
        private const float EatDistance = 10f;
        private const float EatTime = 1f;

        public void Init(AquariumCtrl aquarium, FishInfo fishInfo)
        {
            m_Aquarium = aquarium;
            info = fishInfo;
            transform.localPosition = aquarium.RandomPoint();
            NextTarget();
        }

        public bool IsFree
        {
            get { return changeState == eFishChangeState.AutoMove; }
        }

        /// <summary>
        /// Sends the fish after this food.
        /// </summary>
        public void FindFood(GameObject food)
        {
            m_Food = food;
            changeState = eFishChangeState.FindFood;
            state = eFishState.move;
        }

        private void NextTarget()
        {
            m_Target = m_Aquarium.RandomPoint();
            state = eFishState.move;
        }

        private void Update()
        {
            if (m_Aquarium == null)
            {
                return;
            }
            if (changeState == eFishChangeState.FindFood)
            {
                if (m_Food == null)
                {
                    changeState = eFishChangeState.AutoMove;
                    NextTarget();
                    return;
                }
                if (SwimTo(m_Food.transform.localPosition) <= EatDistance)
                {
                    // The food goes to the first fish that reaches it; a later one finds it gone.
                    UI_Aquarium_FoodItem food = m_Food.GetComponent<UI_Aquarium_FoodItem>();
                    if (food != null && food.EatFood(m_Aquarium.OwnerID, info.m_nFishID))
                    {
                        m_Aquarium.RemoveFood(m_Food);
                        state = eFishState.eat;
                        m_IdleTime = EatTime;
                    }
                    m_Food = null;
                    changeState = eFishChangeState.KeepHold;
                }
                return;
            }
            if (m_IdleTime > 0)
            {
                m_IdleTime -= Time.deltaTime;
                if (m_IdleTime <= 0)
                {
                    changeState = eFishChangeState.AutoMove;
                    NextTarget();
                }
                return;
            }
            if (SwimTo(m_Target) <= 1f)
            {
                state = eFishState.idle;
                m_IdleTime = Random.Range(0.5f, 2f);
                changeState = eFishChangeState.KeepHold;
            }
        }

        /// <summary>
        /// Swims a frame's way toward the point and turns to face it; gives the distance left.
        /// </summary>
        private float SwimTo(Vector3 point)
        {
            Vector3 pos = transform.localPosition;
            Vector3 way = point - pos;
            float step = m_Speed * Time.deltaTime;
            Vector3 next = way.magnitude <= step ? point : pos + way / way.magnitude * step;
            if (next.x != pos.x)
            {
                transform.localScale = new Vector3(next.x < pos.x ? -1 : 1, 1, 1);
            }
            transform.localPosition = next;
            return Vector3.Distance(next, point);
        }
    }
}
