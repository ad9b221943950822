using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Common;
using UnityGMClient.Network.Utility;

namespace SeldaLor
{
    /// <summary>
    /// Single, persistent ad manager. It spawns Advert objects under its "Canvas" child and, every
    /// _timeCold seconds, checks install tasks.
    /// </summary>
    public class AdvertConector : MonoBehaviour
    {
        public static AdvertConector _instance;

        public GameObject _advertObj;

        private Transform _canvas;

        private float _timer = 0;
        public float _timeCold = 60;

        private System.Action _adTasksReward;

        public static List<string> _adIdList = new List<string>();

        private static Dictionary<string, AdTask> _adTaskDic;

        #region UI

        public void CreateAdvertObj(string adKey, AdType adType, System.Action rewardAction = null, System.Action closeCallBack = null, bool isShowOnce = false)
        {
            Debug.Log("调用广告");
            CreateAdvertObj(adKey, adType, AdAnchor.Normal, rewardAction, closeCallBack, isShowOnce);
        }

        public void CreateAdvertObj(string adKey, AdType adType, AdAnchor adAnchor, System.Action rewardAction = null, System.Action closeCallBack = null, bool isShowOnce = false)
        {
            // Position comes from this manager; the Advert then sets its own final position in
            // SetAdPosition.
            GameObject go = GameObject.Instantiate(_advertObj, base.transform.localPosition, Quaternion.Euler(0, 0, 0));
            go.name = adType.ToString();
            go.transform.parent = _canvas;
            go.GetComponent<Advert>().InitAdvert(adKey, adType, adAnchor, rewardAction, closeCallBack, isShowOnce);
        }

        public void InitAdTasks(System.Action action = null)
        {
            _adTasksReward = action;
            Debug.Log("accccccccc" + _adTasksReward);
        }
        /// <summary>
        /// Checks at once and restarts the periodic timer; without a reward set by InitAdTasks it
        /// does nothing.
        /// </summary>
        public void CheckAdTasks()
        {
            if (_adTasksReward!=null)
            {
                _timer = 0;
                CheckAdTasks(_adTasksReward);
            }
        }
        #endregion
        private void Awake()
        {
            // Keeps only the first instance; later copies destroy themselves before loading the
            // bundle again.
            if (_instance != null)
            {
                Destroy(this.gameObject);
                return;
            }
            _canvas = this.transform.Find("Canvas");
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            _advertObj = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("advert.u", "advert");
            // Unload(false) keeps the loaded prefab alive while freeing the bundle.
            CSingleton<LoadLocalBundle>.Singleton.UnLoad("advert.u", false);
        }
        private void Update()
        {
            _timer += Time.deltaTime;
            if (_timer >= _timeCold && _adTasksReward != null)
            {
                Debug.Log("1111");
                _timer = 0;
                CheckAdTasks(_adTasksReward);
            }
        }
        #region 逻辑

        void CheckAdTasks(System.Action action = null)
        {
            if (!ZALRANEXConector.sdkInitSuccess)
            {
                return;
            }
            string ackUrl = $"https://api.sdkhost.example/advert/tasks?/&token={ZALRANEX.Token}&sign={ZALRANEX._Instance.sign}";
            string receive = ZALRANEX.GetPage(ackUrl);
            Debug.Log("TasksSendReport>>www::" + receive);
            TasksXmlParse(receive, action);
        }

        private void TasksXmlParse(string xmlStr, System.Action action)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xmlStr);
            XmlNode root = xmldoc.SelectSingleNode("Tasks");

            // 防止返回空值
            if (root == null)
            {
                return;
            }

            try
            {
                foreach (XmlNode task in root.SelectNodes("Task"))
                {
                    // 节点Task
                    string advertId = task.Attributes.GetNamedItem("AdvertId").InnerText;
                    string advertKey = task.Attributes.GetNamedItem("AdvertKey").InnerText;
                    string pfnName = task.Attributes.GetNamedItem("PfnName").InnerText;

                    if (_adTaskDic == null)
                    {
                        _adTaskDic = new Dictionary<string, AdTask>();
                    }

                    // Only the first reply for an id creates a task, so the reward given then
                    // stays tied to that task; later InitAdTasks rewards do not reach it.
                    if (!_adTaskDic.ContainsKey(advertId) && action != null)
                    {
                        AdTask adTask = new AdTask();
                        adTask.AdvertId = advertId;
                        adTask.AdvertKey = advertKey;
                        adTask.PfnName = pfnName;
                        if (action!=null)
                        {
                            adTask.installRewardEvnet += action;                            
                        }
                        _adTaskDic.Add(advertId, adTask);
                    }

                    // Detection only runs for ads the player has clicked (see Advert.AdvertClick).
                    foreach (string id in new List<string>(_adIdList))
                    {
                        if (String.Equals(id, advertId) && _adTaskDic.ContainsKey(id) && _adTaskDic[id] != null)
                        {
                            _adTaskDic[id].Detect();
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("Fail:can't get advertTaksInfo!!");
            }
        }

        #endregion
    }
    public class AdTask
    {
        public event System.Action installRewardEvnet;

        public string AdvertId;
        public string AdvertKey;
        public string PfnName;

        public bool IsCompleted;

        /// <summary>
        /// Format string: {0} is the user name, {1} the package family name.
        /// </summary>
        private const string PCLocal = "C:\\Users\\{0}\\AppData\\Local\\Packages\\{1}\\LocalState";
        public void Detect()
        {
            IsCompleted = DetectCore(PCLocal, PfnName);
            if (IsCompleted)
            {
                CallForServer();
            }
        }

        void CallForServer()
        {
            string receive = ZALRANEX.GetPage("https://api.sdkhost.example/advert/install?lstadvertkey=" + AdvertKey + "&token=" + ZALRANEX.Token + "&sign=" + ZALRANEX._Instance.sign);
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(receive);
            try
            {
                if (xmldoc.SelectSingleNode("root/result").InnerText == "success")
                {
                    if (installRewardEvnet!=null)
                    {
                        installRewardEvnet();
                    }
              
                    // Removed after a successful report so the install is not reported again; on
                    // failure the id stays and is checked on the next cycle.
                    AdvertConector._adIdList.Remove(AdvertId);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 检测粗略安装
        /// </summary>
        bool DetectCore(string path, string pfnName)
        {
            try
            {
                string str = Application.persistentDataPath;
                // Takes the user name from the segment after "Users/" in persistentDataPath. If
                // "Users/" is missing, IndexOf gives -1+6=5 and the name is read from the wrong
                // place.
                int itmp = str.IndexOf("Users/", 0) + 6;
                int ilength = str.IndexOf('/', itmp);
                string username = str.Substring(itmp, ilength - itmp);
                string[] dirs = System.IO.Directory.GetDirectories(string.Format(path, username, pfnName));
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }

}
