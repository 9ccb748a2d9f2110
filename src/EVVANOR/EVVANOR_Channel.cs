/*
 * Loads the EVVANOR_Channel text asset from Resources, parses it as JSON with JsonUtility, and
 * returns its channelName, or an empty string when nothing could be parsed.
 */
using System;
using UnityEngine;

namespace EVVANOR
{
    [Serializable]
    public class EVVANOR_Channel
    {
        public string channelName;

        public int channelID = -1;
        public int editorIndex = -1;

        public static string GetChannelName()
        {
            EVVANOR_Channel tempChannel = null;
             var jsonTextFile =Resources.Load<TextAsset>("EVVANOR_Channel");
            try
            {
                // A missing asset leaves jsonTextFile null, so reading text throws here; the catch
                // logs the error and the method returns "".
                tempChannel = JsonUtility.FromJson<EVVANOR_Channel>(jsonTextFile.text);
            }
            catch(Exception e)
            {
                    Debug.LogError("广告sdk 还未配置过,请配置"+e);
            }
            if (tempChannel != null)
            {
                return tempChannel.channelName;
            }
            return "";
        }
    }

}
