// Stand-in for the Facebook SDK for Unity's FB class (sharing): no share dialog here, it only logs
// what would be shared.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>
        /// Logs the link, title, description and picture that the share dialog would post, then
        /// calls back, if a callback is given, as if the dialog had closed.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            Action callback)
        {
            Debug.Log("FB.ShareLink: " + contentURL + " | " + contentTitle + " | " + contentDescription + " | " + photoURL);
            if (callback != null)
            {
                callback();
            }
        }
    }
}
