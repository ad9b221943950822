// Part of the plain Firebase stand-in: a push message that arrived.
using System;

namespace Firebase.Messaging
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }

        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }
}
