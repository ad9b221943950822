using System;
using System.Collections.Generic;
using UnityEngine;

namespace Drarito
{
    /// <summary>
    /// Thin facade over Sdk: every public call forwards unchanged to the single Sdk instance, so
    /// all argument checks and callback behaviour live in Sdk.
    /// </summary>
    public class DraritoSdkMsg
    {
        //实例
        private readonly Sdk _sdk;
        /// <summary>
        /// Private so the only way to get an instance is CreateInstance, which keeps one Sdk per
        /// process.
        /// </summary>
        private DraritoSdkMsg()
        {
            _sdk = new Sdk();
        }

        private static DraritoSdkMsg _instance;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static DraritoSdkMsg CreateInstance()
        {
            // Lazy creation with no locking; two threads calling this at once before the first
            // instance exists could each build their own Sdk, so call it first from the main
            // thread.
            return _instance ?? (_instance = new DraritoSdkMsg());
        }

        /// <summary>
        /// sdk初始化
        /// </summary>
        /// <param name="force">true为强制绑定</param>
        public void Init(bool force)
        {
            // Call this before any account call below; force is passed straight through and, per
            // its doc, requests a forced bind.
            this._sdk.Init(force);
        }

        /// <summary>
        /// 设置支付地址
        /// </summary>
        /// <param name="paymentAddress"></param>
        public void SetPaymentAddress(string paymentAddress)
        {
            // Configuration setters like this one only forward; their effect on later requests
            // depends on Sdk, so set them before Init or login.
            this._sdk.SetPaymentAddress(paymentAddress);
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="language"></param>
        public void SetLanguage(string language)
        {
            this._sdk.SetLanguage(language);
        }

        /// <summary>
        /// appSecret
        /// </summary>
        /// <param name="appSecret"></param>
        public void SetAppSecret(string appSecret)
        {
            this._sdk.SetAppSecret(appSecret);
        }

        /// <summary>
        /// appId
        /// </summary>
        /// <param name="appId"></param>
        public void SetAppId(string appId)
        {
            _sdk.SetAppId(appId);
        }

        /// <summary>
        /// 设置log日志输出级别,调用UniuSdk中的日志输出时生效
        /// </summary>
        /// <param name="logTyp">对应LogType枚举</param>
        public void SetLogLevel(LogType logTyp)
        {
            // Per the doc, this level only filters log output produced through Sdk's own logging,
            // not Unity's general log.
            _sdk.SetLogLevel(logTyp);
        }
        /// <summary>
        /// 设置log
        /// </summary>
        /// <param name="action"></param>
        public void SetExceptionCatch(Action<string> action)
        {
            // The action receives error text as a string; passing null is forwarded as is.
            this._sdk.SetExceptionCatch(action);
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void Login(string account, string password, Action< Sdk.LoginBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            // Both callbacks are optional; with null for both, the caller gets no result or error
            // notification.
            this._sdk.Login(account, password, action, genericReturn);
        }

        /// <summary>
        /// 游客登录
        /// </summary>
        public void GuestLogin(Action<Sdk.GuestLoginBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            this._sdk.GuestLogin(action, genericReturn);
        }
        /// <summary>
        /// 检查用户名是否注册
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="genericReturn"></param>
        public void CheckUserName(string userName, Action<Sdk.GenericReturn> genericReturn = null)
        {
            this._sdk.CheckUserName(userName, genericReturn);
        }
        /// <summary>
        /// 账户绑定
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void BindAccount(string account, string password, Action<Sdk.GuestBindAccountBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            // Uses GuestBindAccountBack, so it is meant to turn the current guest session into a
            // named account.
            this._sdk.BindAccount(account, password, action, genericReturn);
        }
        /// <summary>
        /// 账户注册
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void Registration(string account, string password, Action<Sdk.LoginBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
           this._sdk.Registration(account, password, action, genericReturn);
        }
        /// <summary>
        /// 密码重置
        /// </summary>
        /// <param name="uId"></param>
        /// <param name="password"></param>
        /// <param name="token"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void UpdateToken(string uId, string password, string token, Action<Sdk.UpdateTokenBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            // Part of password recovery: uId and token come from an earlier verification step and
            // must match the account being reset.
            this._sdk.UpdateToken(uId, password, token, action,genericReturn);
        }
        /// <summary>
        /// 获取问题
        /// </summary>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void GetQuestion(Action<List<Sdk.QuestionGetBack>> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            this._sdk.GetQuestion(action,genericReturn);
        }
        /// <summary>
        /// 按需获取安全问题
        /// 用于找回密码时问题的获取
        /// </summary>
        /// <param name="username"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void GetPartQuestion(string username, Action<List<Sdk.QuestionGetBack>> action, Action<Sdk.GenericReturn> genericReturn)
        {
            // Unlike GetQuestion, both callbacks here are required parameters with no null
            // default.
            this._sdk.GetPartQuestion(username, action, genericReturn);
        }
        /// <summary>
        /// 提交答案
        /// </summary>
        /// <param name="sendQuestionPostBack"></param>
        /// <param name="action"></param>
        public void PostQuestion(Sdk.SendQuestionPostBack sendQuestionPostBack, Action<Sdk.GenericReturn> action = null)
        {
            this._sdk.PostQuestion(sendQuestionPostBack, action);
        }
        /// <summary>
        /// 安全验证
        /// </summary>
        /// <param name="sendVerificationQuestion"></param>
        /// <param name="action"></param>
        /// <param name="genericReturn"></param>
        public void VerificationQuestion(Sdk.SendVerificationQuestion  sendVerificationQuestion, Action<Sdk.LoginBack> action = null, Action<Sdk.GenericReturn> genericReturn = null)
        {
            this._sdk.VerificationQuestion(sendVerificationQuestion, action,  genericReturn);
        }

        /// <summary>
        /// 安全密码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="token"></param>
        /// <param name="action"></param>
        public void SecurityPassword(string account, string password, string token, Action<Sdk.GenericReturn> action = null)
        {
            // Only one callback, of GenericReturn type, reports both success and failure.
            this._sdk.SecurityPassword(account, password, token,action);
        }

        /// <summary>
        /// 第三方登录
        /// </summary>
        /// <param name="usertype">用户登录类型</param>
        /// <param name="token">token</param>
        /// <param name="uid">第三方账号Id</param>
        /// <param name="action">回调</param>
        /// <param name="genericReturn">错误回调</param>
        public void ThirdLogin(string usertype, string token, string uid, Action<Sdk.LoginBack> action, Action<Sdk.GenericReturn> genericReturn = null)
        {
            // uid is the third-party account id, not a game account id; errors go to genericReturn
            // while action receives a normal login result.
            this._sdk.ThirdLogin(usertype,token,uid,action,genericReturn);
        }

    }
}
