/*
 * Checks that manager calls reach a registered observer through the shared ObjMsgCenter as named
 * messages, and that UnRegisteAll stops delivery. The assembly attribute turns off parallel runs,
 * so tests that use the same static instances never overlap.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessageFlowTests
{
    class Listener : IObserver
    {
        /// <summary>
        /// Keeps each message in arrival order with its name, so the test can index the first and
        /// second.
        /// </summary>
        public List<(string name, object data)> Got = new List<(string, object)>();
        public void InfoUpdate(object data, string msgName) { Got.Add((msgName, data)); }
    }

    [Fact]
    public void ManagerCallsReachRegisteredObserversUntilUnRegisteAll()
    {
        var listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        var info = new MessageboxInfo();
        MessageboxManager.instance.ShowMessagebox(info);
        UIManager.instance.UpdateAchievement(3);

        Assert.Equal(MessageboxManager.MEG_SHOW_MESSAGEBOX, listener.Got[0].name);
        Assert.Same(info, listener.Got[0].data);
        Assert.Equal((UIManager.MEG_UPDATE_ACHIEVEMENT, (object)3), listener.Got[1]);

        ObjMsgCenter.instance.UnRegisteAll();
        UIManager.instance.ShowLoginUI();
        // Anything ShowLoginUI sends after UnRegisteAll goes unrecorded, so the count stays at the
        // two earlier messages.
        Assert.Equal(2, listener.Got.Count);
    }
}
