// Plain stand-in for the Drarito account SDK (sign-in for the PC build), which is not rebuilt:
// written from the game's calls so that its code runs. No account service is reached, so every
// request answers as it does for a signed-out user: with a GenericReturn that says it failed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Drarito
{
    public class Sdk
    {
        const int NotSignedIn = -1;

        /// <summary>What a signed-in account is bound to; None for a guest that is not bound yet.</summary>
        public enum BindTypeEnum
        {
            None = 0,
        }

        public class GenericReturn
        {
            public int Code;
            public string Message;
        }

        public class LoginBack
        {
            public string UId;
            public string UserName;
            public string Token;
            public int BindType;
        }

        public class GuestLoginBack : LoginBack
        {
        }

        public class GuestBindAccountBack : LoginBack
        {
        }

        public class UpdateTokenBack
        {
            public static UpdateTokenBack GetInstance() { return new UpdateTokenBack(); }
        }

        /// <summary>The last sign-in's answer; signed out, it is empty.</summary>
        public class SdkLoginInfCache
        {
            public LoginBack LoginBack = new LoginBack();

            public static SdkLoginInfCache GetInstance() { return new SdkLoginInfCache(); }
        }

        public class QuestionGetBack
        {
            public int QuestionId;
            public string QuestionName;
        }

        public class QuestionAnswerItem
        {
            public int QuestionId;
            public string Answer;
        }

        public class SendQuestionPostBack
        {
            public List<QuestionAnswerItem> QuestionAnswer;
        }

        public class SendVerificationQuestion
        {
            public List<QuestionAnswerItem> QuestionAnswer;
            public string UserName;
        }

        public void Init(bool force) { }

        public void SetPaymentAddress(string paymentAddress) { }

        public void SetLanguage(string language) { }

        public void SetAppSecret(string appSecret) { }

        public void SetAppId(string appId) { }

        public void SetLogLevel(LogType logType) { }

        public void SetExceptionCatch(Action<string> action) { }

        public void Login(string account, string password, Action<LoginBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void GuestLogin(Action<GuestLoginBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void CheckUserName(string userName, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void BindAccount(string account, string password, Action<GuestBindAccountBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void Registration(string account, string password, Action<LoginBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void UpdateToken(string uId, string password, string token, Action<UpdateTokenBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void GetQuestion(Action<List<QuestionGetBack>> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void GetPartQuestion(string username, Action<List<QuestionGetBack>> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void PostQuestion(SendQuestionPostBack sendQuestionPostBack, Action<GenericReturn> action) { Refuse(action); }

        public void VerificationQuestion(SendVerificationQuestion sendVerificationQuestion, Action<LoginBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        public void SecurityPassword(string account, string password, string token, Action<GenericReturn> action) { Refuse(action); }

        public void ThirdLogin(string usertype, string token, string uid, Action<LoginBack> action, Action<GenericReturn> genericReturn) { Refuse(genericReturn); }

        static void Refuse(Action<GenericReturn> genericReturn)
        {
            genericReturn?.Invoke(new GenericReturn { Code = NotSignedIn, Message = "No account service: not signed in" });
        }
    }
}
