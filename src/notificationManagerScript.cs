/*
 * Sends one push message to the given OneSignal player ids, with the text under the "en" language
 * key.
 */
using System.Collections.Generic;

public class notificationManagerScript
{
    public static void versusNotificationYolla(List<string> oneSignalIDList, string mesaj)
    {
        Dictionary<string, object> bildirim = new Dictionary<string, object>();
        bildirim["contents"] = new Dictionary<string, string>() { { "en", mesaj } };
        bildirim["include_player_ids"] = oneSignalIDList;
        OneSignal.PostNotification(bildirim);
    }
}
