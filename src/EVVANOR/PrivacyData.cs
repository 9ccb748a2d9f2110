/*
 * Plain data for a privacy prompt; Protocols stays null until a caller assigns it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EVVANOR
{
    public class PrivacyData
    {
        public string Title = "title";
        public string Content = "content";
        public string BtnText = "OK";
        public Dictionary<string,string> Protocols;
    }


}
