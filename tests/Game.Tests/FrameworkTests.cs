using System;
using Common.Messenger;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void MessengerCallsTheListenersOfAnEventUntilTheyAreRemoved()
        {
            string heard = "";
            Callback<int> first = n => heard += "a" + n;
            Callback<int> second = n => heard += "b" + n;
            Messenger<int>.AddListener("TestEvent", first);
            Messenger<int>.AddListener("TestEvent", second);
            Messenger<int>.Broadcast("TestEvent", 1);
            Messenger<int>.RemoveListener("TestEvent", first);
            Messenger<int>.Broadcast("TestEvent", 2);
            Assert.Equal("a1b1b2", heard);

            // One event has one signature: another one is refused on adding and on broadcasting.
            Assert.Throws<ArgumentException>(() => Messenger.AddListener("TestEvent", () => { }));
            Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("TestEvent", "x"));

            Messenger<int>.RemoveListener("TestEvent", second);
            Messenger<int>.Broadcast("TestEvent", 3);
            Messenger.Broadcast("NobodyListens");
            Assert.Equal("a1b1b2", heard);
        }
    }
}
