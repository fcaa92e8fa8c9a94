// Stand-in for the OneSignal push-notification SDK: a made-up player id, and notifications printed, not sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class OSNotificationOpenedResult { }

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    private static readonly string playerId = Guid.NewGuid().ToString();

    public class UnityBuilder
    {
        /// <summary>
        /// The delegate is dropped, so opened notifications are never handled here, unlike in
        /// OneSignal.
        /// </summary>
        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            return this;
        }

        public void EndInit() { }
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber)
    {
        return new UnityBuilder();
    }

    public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
    {
        // Called at once, before IdsAvailable returns.
        inIdsAvailableDelegate(playerId, "push-token-" + playerId);
    }

    public static void PostNotification(Dictionary<string, object> data)
    {
        string players = string.Join(",", ((IEnumerable)data["include_player_ids"]).Cast<object>());
        string contents = string.Join(" ", ((Dictionary<string, string>)data["contents"]).Values);
        Console.WriteLine("[onesignal] bildirim -> " + players + ": " + contents);
    }
}
