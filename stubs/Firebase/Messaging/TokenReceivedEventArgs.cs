// Part of the plain Firebase stand-in: the device's push token.
using System;

namespace Firebase.Messaging
{
    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }

        public TokenReceivedEventArgs(string token) { Token = token; }
    }
}
