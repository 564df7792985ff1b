/*
 * Sends fire-and-forget usage reports. Every method builds a query holding the device unique
 * identifier, or "no_name" if reading it throws, app id 3, system language, level, id_store and a
 * state code, then starts the request without waiting for or reading the response. Any exception
 * is swallowed. The state codes are 1 run, 2 game over, 3 win, 4 ad, 5 resource and 6
 * stat_recicle.
 */
using UnityEngine;
using UnityEngine.Networking;


public class stats : MonoBehaviour {

    /// <summary>
    /// Sent with every report; public and static, so other code can change it from its default of
    /// 1.
    /// </summary>
    public static int id_store = 1;
    
        /// <summary>
        /// State 1; player.Update calls it once per level load with the scene build index.
        /// </summary>
        public static void stat_run(int lev)
    {

        
        string deviceUn;

        try {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch {

            deviceUn = "no_name";
        }

        try {

            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + lev + "&id_store="+id_store+"&state=1&r_name=";
            UnityWebRequest www = new UnityWebRequest(urlStr);

            // The request object is not kept, so its result is never checked.
            www.Send();
        }

            catch {

        }

    }

    /// <summary>
    /// State 5, with res passed as r_name.
    /// </summary>
    public static void stat_resurses(string res, int lev)
    {

        string deviceUn;

        try
        {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch
        {

            deviceUn = "no_name";
        }


        try {

            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + lev + "&id_store=" + id_store + "&state=5&r_name=" + res;
            UnityWebRequest www = new UnityWebRequest(urlStr);

            www.Send();
        }

        catch
        {

        }

    }


    /// <summary>
    /// State 4, with an empty level; player.game_repeat calls it after showing an interstitial.
    /// </summary>
    public static void stat_adv()
    {

        string deviceUn;

        try
        {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch
        {

            deviceUn = "no_name";
        }


        try {

            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + "" + "&id_store="+id_store+"&state=4&r_name=";
            UnityWebRequest www = new UnityWebRequest(urlStr);

            www.Send();
        }

        catch
        {

        }

    }

    /// <summary>
    /// State 6 for the given level.
    /// </summary>
    public static void stat_recicle(int lev)
    {

        string deviceUn;

        try
        {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch
        {

            deviceUn = "no_name";
        }


        try {


            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + lev + "&id_store="+id_store+"&state=6&r_name=";
            UnityWebRequest www = new UnityWebRequest(urlStr);

            www.Send();

        }
        catch
        {

        }

    }




    /// <summary>
    /// State 2; player calls it once when the timer runs out.
    /// </summary>
    public static void stat_game_over(int lev)
    {


        string deviceUn;

        try
        {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch
        {

            deviceUn = "no_name";
        }


        try {

            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + lev + "&id_store="+id_store+"&state=2&r_name=";
            UnityWebRequest www = new UnityWebRequest(urlStr);

            www.Send();

        }
        catch
        {

        }

    }

    /// <summary>
    /// State 3; player calls it on the first win frame.
    /// </summary>
    public static void stat_winner(int lev)
    {


        string deviceUn;

        try
        {

            deviceUn = SystemInfo.deviceUniqueIdentifier;
        }
        catch
        {

            deviceUn = "no_name";
        }

        try{

            string urlStr = "http://www.stats.example/appstat/stat.php?id_user=" + deviceUn + "&id_app=3" + "&lang=" + Application.systemLanguage + "&level=" + lev + "&id_store="+id_store+"&state=3&r_name=";
            UnityWebRequest www = new UnityWebRequest(urlStr);

            www.Send();

        }
        catch {

        }

    }
}
