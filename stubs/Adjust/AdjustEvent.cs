// Part of the plain Adjust stand-in: an event to track, which nothing here sends.
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken) { }

        public void setRevenue(double amount, string currency) { }

        public void setTransactionId(string transactionId) { }
    }
}
