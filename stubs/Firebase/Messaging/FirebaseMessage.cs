// Part of the plain Firebase stand-in: a push message.
namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; set; }

        public string MessageId { get; set; }
    }
}
