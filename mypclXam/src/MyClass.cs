/*
 * Checks whether a deep link has been stored in the "dlink" preference, waiting for it on the
 * first call, and builds a URL whose query string carries that link along with other stored ids.
 * Both methods only read the "dlink" key, so other code must write it before checkreferral can
 * return true.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace mypclXam
{
    public class MyClass
    {
        public async Task<bool> checkreferral()
        {
            bool isvalid = false;
            if (Preferences.Get("secopening", "") != "yes")
            {
                int i = 0;
                // Polls every 500 ms for up to 24 rounds, about 12 seconds, until "dlink" holds a
                // non-empty value.
                while (i < 24)
                {
                    if (Preferences.Get("dlink", "") == "")
                    {
                        await Task.Delay(500);
                        i = i + 1;
                    }
                    else
                    {
                        i = 25; break;
                    }
                }
                // Both loop exits leave i at 24 or 25, so the first call always sets "secopening",
                // and later calls check "dlink" once without waiting.
                if (i >= 24) { Preferences.Set("secopening", "yes"); }

                if (Preferences.Get("dlink", "") != "")
                {
                    isvalid = true;
                }
            }
            else
            {
                if (Preferences.Get("dlink", "") != "")
                {
                    isvalid = true;
                }
            }
            return isvalid;
        }

        public string buildurl(string pkgname, string deviceid, string subdomain)
        {
            // The subdomain becomes the first label of the host, and every value below is joined
            // into the URL as given, without escaping.
            string htmlLnk = "https://" + subdomain + ".cloudfront.net/";
            htmlLnk = htmlLnk + "?packageName=" + pkgname;
            htmlLnk = htmlLnk + "&AdjustId=" + Preferences.Get("adjid", "");
            htmlLnk = htmlLnk + "&flowName=xamBA&lang=en&deviceId=" + deviceid;
            htmlLnk = htmlLnk + "&isPremium=false&gpsAdid=" + Preferences.Get("advid", "") + "&referringLink=" + Preferences.Get("dlink", "");
            return htmlLnk;
        }

    }
}
