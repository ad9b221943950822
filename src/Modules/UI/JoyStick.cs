/*
 * Drives an on-screen joystick. It captures the first touch that lands inside the stick's screen
 * rectangle and turns that touch's offset from the stick centre into an angle and a run ratio,
 * which it publishes through the static Ev_JsCont event. Update finds the centre once, then feeds
 * the captured touch to TouchControlJoys. ControlSpr moves the head sprite, clamped to the stick
 * radius, and turns the tail sprite. When the press is released, OnPress clears the capture and
 * re-centres the head.
 */
using UnityEngine;

namespace Modules.UI
{
    public class JoyStick : MonoBehaviour
    {
        /// <summary>
        /// Built once in Update as a screen-pixel box of the collider's size centred on Ve2_Center;
        /// a touch that is not inside it cannot take control of the stick.
        /// </summary>
        private Rect rect_Joystick;//所有的触点都不在该Rect则小键盘无效果
        private Vector2 Ve2_Center;//小键盘中心点,计算的依据
        private Vector2 Ve2_Move = Vector2.zero;//小键盘移动的方向向量
        private Transform Tra_Pre; //小键盘头部   
        private Transform Tra_Tail; //小键盘尾部
        /// <summary>
        /// Index into Input.GetTouch of the touch that owns the stick, or -1 when no touch does;
        /// SetTouchIndex sets it and OnPress resets it.
        /// </summary>
        private int int_TouchIndex = -1;
        private Vector3 Ve3_PreRegin;
        /// <summary>
        /// Subscribers get the angle in degrees, measured clockwise from screen up, and a ratio
        /// from 0 to 1 of how far the head is pushed; angle 0 with ratio -1 is sent to mean stop.
        /// </summary>
        public delegate void JsControlModel(float fl_angle, float fl_runRatio);
        public static event JsControlModel Ev_JsCont;
        bool bool_InJoy = false;
        BoxCollider boxCol_js;

        public static bool isUsingJoyStick = false;
        public static bool bool_canMove = true;

        void Start()
        {
            Tra_Pre = transform.Find("Spr_Pre").transform;
            Tra_Tail = transform.Find("Spr_Tail").transform;

            boxCol_js = this.transform.GetComponent<BoxCollider>();

            Ve3_PreRegin = Tra_Pre.position;
        }

        bool isUpdate = false;
        void Update()
        {
            // While movement is disabled, the stop signal is raised every frame and no touch is
            // processed.
            if (!bool_canMove)
            {
                Ev_JsCont(0,-1);
                return;
            }
            // A zero centre means it has not been computed yet. It is found lazily from the UI
            // camera on the first frame that movement is allowed.
            if (Ve2_Center == Vector2.zero)
            {
                Ve2_Center = UICamera.currentCamera.WorldToScreenPoint(this.transform.position);
                if (boxCol_js != null)
                {
                    rect_Joystick = new Rect(Ve2_Center.x - boxCol_js.size.x / 2, Ve2_Center.y - boxCol_js.size.y / 2, boxCol_js.size.x, boxCol_js.size.y);
                }
            }
            if (bool_InJoy)
            {


                // Touches are only examined while NGUI reports the stick pressed. The first touch
                // found inside the rectangle is captured and then tracked each frame.
                for (int int_index = 0; int_index < Input.touchCount; int_index++)
                {
                    Touch touch = Input.GetTouch(int_index);
                    SetTouchIndex(touch, int_index);
                    if (int_TouchIndex == int_index)
                        TouchControlJoys(touch, int_index);
                }
            }
        }

        /// <summary>
        /// NGUI press callback. Releasing the stick drops the captured touch, sends the stop signal
        /// and puts the head back at the stick's local origin.
        /// </summary>
        void OnPress(bool bool_down)
        {
            bool_InJoy = bool_down;
            if (!bool_down)
            {
                int_TouchIndex = -1;
                Ev_JsCont(0, -1);
                Tra_Pre.localPosition = Vector3.zero;
            }
        }

        void SetTouchIndex(Touch touch, int int_index)
        {
            if (-1 == int_TouchIndex
                && rect_Joystick.Contains(touch.position))
            {
                int_TouchIndex = int_index;
            }
        }

        void TouchControlJoys(Touch touch, int int_index)
        {
            Vector2 ve2_touchPos = touch.position;
            Ve2_Move = ve2_touchPos - Ve2_Center;//在这我们姑且认为touch.position是一个相对照相机的坐标位置
            float fl_angle = Axis2Angle(false);//获得点相对Ve2_Center的角度
            

            ControlSpr(Ve2_Center, touch, fl_angle);

        }

        void ControlSpr(Vector2 ve2_center, Touch touch, float fl_angle)
        {
            // The radius is half the collider width. For a width of 200 the radius is 100, so a
            // touch 50 px right of centre gives ratio 0.5 and angle 90, and the head sits under
            // the finger.
            float fl_distance = Mathf.Sqrt(Ve2_Move.x * Ve2_Move.x + Ve2_Move.y * Ve2_Move.y);
            #region 尾部
            //boxCol_js.size.x / 2 为Header到达边缘的长度
            Vector3 v = Vector3.zero;
            if (fl_distance < boxCol_js.size.x / 2)
            {
                float fl_x = 0;
                float fl_y = 0;
                float ratio = fl_distance / (boxCol_js.size.x / 2);
                fl_x = touch.position.x;
                fl_y = touch.position.y;
                float f1_angle = Axis2Angle(true);
                Ev_JsCont(f1_angle, ratio);//当前角度
                v = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(fl_x, fl_y, 0));
            }
            else
            {
                float fl_x = 0;
                float fl_y = 0;

                // Beyond the radius the head is clamped onto the circle along the same angle. A
                // touch 150 px above centre puts the head at centre.y + 100 with ratio 1.
                fl_x = ve2_center.x + Mathf.Sin(fl_angle) * (boxCol_js.size.x / 2);
                fl_y = ve2_center.y + Mathf.Cos(fl_angle) * (boxCol_js.size.x / 2);

                v = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(fl_x, fl_y, 0));
                float ratio = 1;
                float f1_angle = Axis2Angle(true);
                Ev_JsCont(f1_angle, ratio);//当前角度

            }

            Tra_Pre.position = v;

            #endregion

            #region 头部
            // The tail keeps spinning by the current angle scaled by frame time on every frame a
            // touch is held, so its rotation accumulates.
            Tra_Tail.transform.Rotate(0, 0, -(Axis2Angle(true)) * Time.deltaTime, Space.Self);

            #endregion
        }

        /// <summary>
        /// 根据轴求角度
        /// </summary>
        /// <param name="inDegree">指示度数角度 还是 弧度</param>
        /// <returns></returns>
        public float Axis2Angle(bool inDegree = true)
        {
            // Atan2 takes x first, so the angle is measured from +Y clockwise: (1,0) gives 90° and
            // (0,-1) gives 180°.
            float fl_angle = Mathf.Atan2(Ve2_Move.x, Ve2_Move.y);
            if (inDegree)
                return fl_angle * Mathf.Rad2Deg;
            else
                return fl_angle;
        }
    }
}
