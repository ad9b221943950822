/*
 * Sends analytics events to Adjust, Firebase Analytics and an SDK manager, and subscribes to
 * Firebase Messaging callbacks. AnalysisManagerInit must run first because it sets isOpenEvent,
 * and every public event method checks that flag. Most Firebase paths also wait on firebaseInit,
 * which is set later when the asynchronous dependency check in FirebaseInit succeeds.
 * FireBaseCustomEvent and FireBaseServerEvent do not check firebaseInit. Event types are turned
 * into service names through two dictionaries, and a type missing from one dictionary is skipped
 * by that service. Most Firebase paths catch and log exceptions instead of passing them to the
 * caller.
 */
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using System;
using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine;

/// <summary>
/// 埋点统一管理类
/// </summary>
namespace Analysis
{
    public static class AnalysisManager
    {
        //firebase是否已初始化
        private static bool firebaseInit = false;
        /// <summary>
        /// Master switch for every public event method. It stays false until AnalysisManagerInit
        /// receives a folder name that is not excluded, so events sent before init, or in excluded
        /// folders, are dropped silently.
        /// </summary>
        private static bool isOpenEvent = false;
        private const string errorMsgPlatform = "[AdjustOaid]: Adjust OAID plugin can only be used in Android apps.";
        private const string AppToken = "YOUR_ADJUST_APP_TOKEN";

        /// <summary>
        /// Maps event types to Adjust event tokens. Only these nine types ever reach Adjust;
        /// CommonEvent skips any other type, such as SHARE or LEVEL_UP, without logging.
        /// </summary>
        private static readonly Dictionary<AnalysisEventType, string> adjustEventDic = new Dictionary<AnalysisEventType, string>()
        {
            { AnalysisEventType.OPEN_GAME, "EVENT_TOKEN_OPEN_GAME"},
            { AnalysisEventType.BEGIN_DOWNLOAD, "EVENT_TOKEN_BEGIN_DOWNLOAD" },
            { AnalysisEventType.DOWNLOAD_SUCCESS, "EVENT_TOKEN_DOWNLOAD_SUCCESS" },
            { AnalysisEventType.LOGIN_SUCCESS, "EVENT_TOKEN_LOGIN_SUCCESS" },
            { AnalysisEventType.CLICK_LOGIN_BUTTON, "EVENT_TOKEN_CLICK_LOGIN_BUTTON" },
            { AnalysisEventType.CLICK_CREATE_ROLE, "EVENT_TOKEN_CLICK_CREATE_ROLE" },
            { AnalysisEventType.PAYMENT_SUCCESS, "EVENT_TOKEN_PAYMENT_SUCCESS" },
            { AnalysisEventType.ENTER_MALL, "EVENT_TOKEN_ENTER_MALL" },
            { AnalysisEventType.COMPLETE_NOVICE_TUTORIAL, "EVENT_TOKEN_COMPLETE_NOVICE_TUTORIAL"}
        };

        /// <summary>
        /// Maps event types to Firebase event names. Its keys include every key of adjustEventDic
        /// plus guide, currency, share, level and server-time types, so Firebase receives a wider
        /// set of events than Adjust.
        /// </summary>
        private static Dictionary<AnalysisEventType, string> FireBaseEventDic = new Dictionary<AnalysisEventType, string>()
        {
            { AnalysisEventType.OPEN_GAME, "OPEN_GAME"},//总下载成功[新增]
                { AnalysisEventType.BEGIN_DOWNLOAD, "BEGIN_DOWNLOAD" },//启动下载[新增]
                { AnalysisEventType.DOWNLOAD_SUCCESS, "DOWNLOAD_SUCCESS" },//热更下载成功[新增]
                { AnalysisEventType.LOGIN_SUCCESS, "LOGIN_SUCCESS" },//登录成功[新增]
                { AnalysisEventType.CLICK_LOGIN_BUTTON, "CLICK_LOGIN_BUTTON" },//点击登录按钮[新增]
                { AnalysisEventType.CLICK_CREATE_ROLE, "CLICK_CREATE_ROLE" },//创角成功[新增]
                { AnalysisEventType.PAYMENT_SUCCESS, "PAYMENT_SUCCESS" },//充值成功[新增]
                { AnalysisEventType.COMPLETE_NOVICE_TUTORIAL, "COMPLETE_NOVICE_TUTORIAL" },//新手任务完成[新增]
                { AnalysisEventType.ENTER_MALL, "ENTER_MALL" },//进入钻石商城[新增]
                { AnalysisEventType.CLICK_CREATE_ROLE_START, "CLICK_CREATE_ROLE_START" },//点击创角按钮
                { AnalysisEventType.CLICK_NEW_GUIDE, "CLICK_NEW_GUIDE" },//点击新的指引
                { AnalysisEventType.CLICK_OLD_GUIDE, "CLICK_OLD_GUIDE" },//点击老指引
                { AnalysisEventType.NEW_GUIDE_STEP, "NEW_GUIDE_STEP" },//点击下一步
                 { AnalysisEventType.ENTER_RECHARGE_MALL, "ENTER_RECHARGE_MALL" },//打开充值商城
                 { AnalysisEventType.GET_VIRTUAL_SURRENCY, "GET_VIRTUAL_SURRENCY" },//获得虚拟货币
                 { AnalysisEventType.SPEND_VIRTUAL_SURRENCY, "SPEND_VIRTUAL_SURRENCY" },//消费虚拟货币
                 { AnalysisEventType.SHARE, "SHARE" },//分享
                 { AnalysisEventType.LEVEL_UP, "LEVEL_UP" },//升级
                 { AnalysisEventType.SERVER_TIME, "SERVER_TIME" },//服务器时间
    };
        /// <summary>
        /// 初始化
        /// </summary>
        public static void AnalysisManagerInit(string ftpfolder)
        {
            // Exceptions from either SDK start are logged and swallowed, so the caller never sees
            // an init failure.
            try
            {
                // Either of the two listed folder names turns all tracking off and starts neither
                // SDK. Any other value, null included, enables tracking and starts both SDKs.
                if (ftpfolder == "asset_qa" || ftpfolder == "asset_audit")
                {
                    isOpenEvent = false;
                }
                else
                {
                    // The flag is set before the SDKs start. If AdjustInit throws, isOpenEvent
                    // stays true, FirebaseInit is skipped and firebaseInit stays false, so the
                    // Firebase calls that check firebaseInit do nothing.
                    isOpenEvent = true;
                    AdjustInit();
                    FirebaseInit();
                }
            }catch(Exception e)
            {
                // The failure is written with Debug.Log, so it shows as an ordinary log line
                // rather than an error.
                UnityEngine.Debug.Log("---AnalysisManagerInit---!" + e.Message);
            }
        }

        #region 统一埋点[adjust\firebase]
        /// <summary>
        /// 埋点事件
        /// </summary>
        /// <param name="type"></param>
        public static void TrackCommonEvent(AnalysisEventType type)
        {
            // Services are called in a fixed order: Adjust through CommonEvent, then Firebase
            // through FireBaseEvent, then the SDK manager, which receives the enum's integer
            // value.
            if (isOpenEvent)
            {
                // The dictionary is read by indexer, so a type with no FireBaseEventDic entry
                // throws here before any service is called.
                UnityEngine.Debug.Log("------!" + FireBaseEventDic[type]);
                CommonEvent(type);
                FireBaseEvent(type);
                DraritoSDKManager.Singleton.SendFBEvent((int)type);
            }
        }
      

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="currency"></param>
        /// <param name="orderID"></param>
        /// <param name="productID"></param>
        public static void TrackRechargeEvent(double amount, string currency, string orderID, string productID)
        {
            // One payment goes to Adjust as revenue, to Firebase as two purchase events, and to
            // the SDK manager together with the amount.
            if (isOpenEvent)
            {
                UnityEngine.Debug.Log("------!" + orderID + "----" + amount.ToString());
                RechargeEvent(amount, currency, orderID);
                FireBasePayEvent(amount, currency, orderID, productID);
                DraritoSDKManager.Singleton.SendFBEvent(9, amount);
            }
        }
        #endregion

        #region Adjust
        /// <summary>
        /// Adjust初始化
        /// </summary>
        private static void AdjustInit()
        {
            //读取oaid
            ReadOaid();
            //装载adjust
            AdjustConfig config = new AdjustConfig(AppToken, AdjustEnvironment.Production, false);
            config.setLogLevel(AdjustLogLevel.Info);
            //需要根据实际情况设置
            config.setSendInBackground(false);
            //关闭延时检查，代码意外中断可能会导致adjust事件丢失
            config.setEventBufferingEnabled(false);
            config.setLaunchDeferredDeeplink(true);
            // All config setters run before Adjust.start, so the instance it starts is built with
            // them: production environment, info logging, no background sending, no event
            // buffering and deferred deep links opened.
            Adjust.start(config);
        }

        /// <summary>
        /// 读取oaid
        /// </summary>
        private static void ReadOaid()
        {
        }

        /// <summary>
        /// 普通事件
        /// </summary>
        /// <param name="type"></param>
        private static void CommonEvent(AnalysisEventType type)
        {
            // A type with no Adjust token returns here without logging anything.
            if (!adjustEventDic.ContainsKey(type))
            {
                return;
            }
            AdjustEvent adjustEvent = new AdjustEvent(adjustEventDic[type]);
            Adjust.trackEvent(adjustEvent);
        }

        /// <summary>
        /// 发送充值事件
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="currency"></param>
        /// <param name="orderID"></param>
        private static void RechargeEvent(double amount, string currency, string orderID)
        {
            if (!adjustEventDic.ContainsKey(AnalysisEventType.PAYMENT_SUCCESS))
            {
                return;
            }
            AdjustEvent adjustEvent = new AdjustEvent(adjustEventDic[AnalysisEventType.PAYMENT_SUCCESS]);
            // The amount and currency are attached as revenue and orderID as the transaction id on
            // the PAYMENT_SUCCESS token. If that token entry is missing, nothing is sent to
            // Adjust.
            adjustEvent.setRevenue(amount, currency);
            adjustEvent.setTransactionId(orderID);
            Adjust.trackEvent(adjustEvent);
        }
       
        #endregion
        #region Firebase
        


        /// <summary>
        /// FireBase发送统一事件
        /// </summary>
        /// <param name="type"></param>
        private static void FireBaseEvent(AnalysisEventType type)
        {
            // Exceptions are logged and swallowed, so a Firebase failure does not stop
            // TrackCommonEvent from reaching the SDK manager afterwards.
            try
            { 
                if (FireBaseEventDic.ContainsKey(type))
                {
                    // Until the dependency check in FirebaseInit succeeds, events are dropped here
                    // and are not queued for later.
                    if (firebaseInit)
                    {
                        // Four types also log the matching standard Firebase event before their
                        // own named event. For example, LOGIN_SUCCESS produces two events: the
                        // standard login event, then LOGIN_SUCCESS.
                        if (FireBaseEventDic[type].Equals("COMPLETE_NOVICE_TUTORIAL"))
                        {
                            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
                        }
                        if (FireBaseEventDic[type].Equals("LOGIN_SUCCESS"))
                        {
                            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
                        }
                        if (FireBaseEventDic[type].Equals("LEVEL_UP"))
                        {
                            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp);
                        }
                        if (FireBaseEventDic[type].Equals("SHARE"))
                        {
                            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventShare);
                        }
                        FirebaseAnalytics.LogEvent(FireBaseEventDic[type]);
                    }
                }
                else
                {
                    // This line logs the init flag, not the type that was missing from the
                    // dictionary.
                    UnityEngine.Debug.Log("----ContainsKey--!" + firebaseInit.ToString());
                }
            }catch(Exception e)
            {
                UnityEngine.Debug.Log("---FireBaseEventException---!" + e.Message);
            }

        }

        /// <summary>
        /// FireBase自定义事件
        /// </summary>
        /// <param name="key"></param>
        public static void FireBaseCustomEvent(string key)
        {
            // Only isOpenEvent is checked, not firebaseInit, so the key goes to Firebase even
            // while the dependency check is still running. There is no try block, so exceptions
            // reach the caller.
            if (isOpenEvent)
            {
                FirebaseAnalytics.LogEvent(key);
            }
        }

        /// <summary>
        /// 指引事件[1-->0]
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="stepId"></param>
        public static void FireBaseStepEvent(int moduleId, int stepId)
        {
            if (isOpenEvent)
            {
                try
                {
                    if (FireBaseEventDic.ContainsKey(AnalysisEventType.NEW_GUIDE_STEP))
                    {
                        UnityEngine.Debug.Log("---FireBaseStepEvent---!" + moduleId.ToString() + "_" + stepId.ToString());
                        // The debug line above prints even when Firebase is not ready; only the
                        // logged event depends on firebaseInit.
                        if (firebaseInit)
                        {
                            // The module and step are folded into the event name. For example,
                            // moduleId 3 and stepId 7 give NEW_GUIDE_STEP_3_7, so each module and
                            // step pair is a separate Firebase event.
                            FirebaseAnalytics.LogEvent(FireBaseEventDic[AnalysisEventType.NEW_GUIDE_STEP] + "_" + moduleId.ToString() + "_" + stepId.ToString());
                        }
                        else
                        {
                            UnityEngine.Debug.Log("----ContainsKey--!" + firebaseInit.ToString());
                        }
                    }
                }catch(Exception e)
                {
                    UnityEngine.Debug.Log("---FireBaseStepEventException---!" + e.Message);
                }
              
            }
        }

        /// <summary>
        /// Logs the event named for type with two string parameters, the role id and the time. It
        /// checks isOpenEvent and the dictionary but not firebaseInit.
        /// </summary>
        public static void FireBaseServerEvent(AnalysisEventType type, string roleid,string time)
        {
            try
            {
                if (isOpenEvent)
                {
                    if (FireBaseEventDic.ContainsKey(type))
                    {
                        Parameter[] parameters = new Parameter[] {
                        new Parameter("DraritoRoleid", roleid),
                        new Parameter("DraritoServerTime", time)
                    };
                        FirebaseAnalytics.LogEvent(FireBaseEventDic[type], parameters);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("---FireBasePayEventException---!" + e.Message);
            }

        }
        /// <summary>
        /// FireBase发送支付事件
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="currency"></param>
        /// <param name="orderID"></param>
        /// <param name="productID"></param>
        private static void FireBasePayEvent(double amount, string currency, string orderID, string productID)
        {
            try
            {
                // When Firebase is ready, two purchase events are sent with the same currency,
                // value and transaction id. Only the standard purchase event also carries the
                // items string.
                if (FireBaseEventDic.ContainsKey(AnalysisEventType.PAYMENT_SUCCESS))
                {
                    // A one-element JSON array as text. For productID p1 it holds an object whose
                    // item-id key is p1 and whose item-name key is the fixed diamond label. The
                    // whole text travels as a single string parameter.
                    string itemstr = "[{\"" + FirebaseAnalytics.ParameterItemId + "\":\"" + productID + "\",\"" + FirebaseAnalytics.ParameterItemName + "\":\"" + "钻石" + "\"}]";
                    string paramStr = "{\"" + FirebaseAnalytics.ParameterCurrency + "\":\"" + currency + "\",\"" + FirebaseAnalytics.ParameterValue + "\":" + amount.ToString()
                    + ",\"" + FirebaseAnalytics.ParameterTransactionId + "\":\"" + orderID + "\",\"" + FirebaseAnalytics.ParameterItems + "\":" + itemstr
                    + "}";
                    //OK 此处必须和fb商定好埋点格式[金额、币种、订单号]
                    Parameter[] parameters = new Parameter[] {
                        new Parameter(FirebaseAnalytics.ParameterCurrency, currency),
                        new Parameter(FirebaseAnalytics.ParameterValue, amount),
                        new Parameter(FirebaseAnalytics.ParameterTransactionId, orderID),
                        new Parameter(FirebaseAnalytics.ParameterItems, itemstr)
                    };

                    Parameter[] parameters1 = new Parameter[] {
                        new Parameter(FirebaseAnalytics.ParameterCurrency, currency),
                        new Parameter(FirebaseAnalytics.ParameterValue, amount),
                        new Parameter(FirebaseAnalytics.ParameterTransactionId, orderID)
                    };

                    // Both events are skipped while firebaseInit is false, even though the
                    // parameter arrays were already built.
                    if (firebaseInit)
                    {
                        FirebaseAnalytics.LogEvent("draritoPurchase", parameters1);
                        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPurchase, parameters);
                    }

                }
                else
                {
                    UnityEngine.Debug.Log("----ContainsKey--!" + firebaseInit.ToString());
                }
            }
            catch(Exception e)
            {
                UnityEngine.Debug.Log("---FireBasePayEventException---!" + e.Message);
            }
        }

        /// <summary>
        /// FireBase触发钻石获取事件
        /// </summary>
        /// <param name="count"></param>
        public static void FireBaseVirtual(AnalysisEventType type,uint count,string currencyId,string spendcurrencyId)
        {
            // Only the earn and spend types log a Firebase event. Other types found in the
            // dictionary just print the debug lines. Both events fix the currency to USD and send
            // count as the value. The spend event also sends spendcurrencyId as the item name.
            if (isOpenEvent)
            {
                try
                {
                    if (FireBaseEventDic.ContainsKey(type))
                    {
                        UnityEngine.Debug.Log("---FireBaseVirtual---!" + FireBaseEventDic[type]);
                        UnityEngine.Debug.Log("---countVirtual---!" + count.ToString());
                        if (firebaseInit)
                        {
                            if (FireBaseEventDic[type].Equals("GET_VIRTUAL_SURRENCY"))
                            {
                                Parameter[] parameters = new Parameter[] {
                                    new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyId),
                                    new Parameter(FirebaseAnalytics.ParameterValue, count),
                                    new Parameter(FirebaseAnalytics.ParameterCurrency, "USD")
                                };
                                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEarnVirtualCurrency, parameters);
                            }
                            // Two separate checks rather than else-if; a type can match at most
                            // one because dictionary values differ.
                            if (FireBaseEventDic[type].Equals("SPEND_VIRTUAL_SURRENCY"))
                            {
                                Parameter[] parameters = new Parameter[] {
                                    new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyId),
                                    new Parameter(FirebaseAnalytics.ParameterItemName, spendcurrencyId),
                                    new Parameter(FirebaseAnalytics.ParameterValue, count),
                                    new Parameter(FirebaseAnalytics.ParameterCurrency, "USD")
                                };
                                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSpendVirtualCurrency, parameters);
                            }
                            UnityEngine.Debug.Log("---FireBaseVirtual---!" + currencyId + "_" + spendcurrencyId);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.Log("----ContainsKey--!" + firebaseInit.ToString());
                    }
                }catch(Exception e)
                {
                    UnityEngine.Debug.Log("---FireBaseVirtualException---!" + e.Message);
                }
            }
        }

        /// <summary>
        /// 初始化firebase
        /// </summary>
        public static void FirebaseInit()
        {
            // The method returns before the dependency check finishes. firebaseInit changes only
            // inside the continuation, so events sent in the meantime are dropped by the
            // firebaseInit checks.
            try
            {
                UnityEngine.Debug.Log("---FirebaseInit---");
                // The outer try covers only starting the check, not the continuation body, which
                // runs later when the task completes.
                FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
                {
                    var dependencyStatus = task.Result;
                    // Any status other than Available marks Firebase as unusable and keeps
                    // firebaseInit false.
                    if (dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                        UnityEngine.Debug.Log("---FirebaseInit---start!");
                        //firebase初始化成功
                        firebaseInit = true;
                        // Set a flag here for indicating that your project is ready to use Firebase.
                        var app = Firebase.FirebaseApp.DefaultInstance;
                        //允许广告个性化信号
                        FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertyAllowAdPersonalizationSignals, "true");
                        //开始记录活动
                        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
                        UnityEngine.Debug.Log("---FirebaseInit---end!");
                    }
                    else
                    {
                        //firebase初始化失败
                        firebaseInit = false;
                        UnityEngine.Debug.Log("---FirebaseInit-fail--!");
                        UnityEngine.Debug.LogError(System.String.Format(
                          "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                    }
                });
                //消息通知
                Start();
            }catch(Exception e)
            {
                UnityEngine.Debug.Log("---FirebaseInitException---!" + e.Message);
            }

        }

        #region firebase消息通知
        /// <summary>
        /// Called from FirebaseInit right after the check is scheduled, without waiting for it.
        /// Each call adds another subscription, so running FirebaseInit twice makes every token and
        /// message log twice.
        /// </summary>
        public static void Start()
        {
            FirebaseMessaging.TokenReceived += OnTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;
        }

        //获取注册通知token
        public static void OnTokenReceived(object sender, TokenReceivedEventArgs token)
        {
            // The token is only logged; it is not stored or forwarded.
            UnityEngine.Debug.Log("Received Registration Token: " + token.Token);
        }

        public static void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            UnityEngine.Debug.Log("Received a new message from: " + e.Message.From);
            UnityEngine.Debug.Log("Message ID: " + e.Message.MessageId);
        }
        #endregion
        #endregion
    }
}
