/*
 * Mostly static helpers: time conversion anchored on GetServerData.NTPServerTime, string
 * formatting, hashing and Base64, random shuffles, channel detection, native device queries routed
 * through AndroidJavaClassMgr, and folder copy and delete. Channel detection and the app version
 * strings are computed on first use and cached in static fields, so later calls reuse the first
 * answer. Timestamps are seconds since the Unix epoch. Every now-based method builds on
 * GetNowTimeStamp, which adds Time.realtimeSinceStartup to NTPServerTime, so those results depend
 * on that value having been set.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace EVVANOR
{
    /// <summary>
    /// 工具
    /// </summary>
    public class Tools
    {
        #region 方法

        static string channelStr = "";
        /// <summary>
        /// C_None means the channel is not yet detected. The first GetChannelID or GetChannelStr
        /// call runs GetChannel, which stores a different value in every branch, so detection
        /// happens only once.
        /// </summary>
        static ChannelID channelID = ChannelID.C_None;

        /// <summary>
        /// 深度拷贝 -- 类型必须可被XmlSerializer序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj)
        {
            // Round-trips obj through XML in memory, so T needs a public parameterless constructor
            // and only public read/write members survive; private fields come back as defaults.
            object retval;
            using (MemoryStream ms = new MemoryStream())
            {
                System.Xml.Serialization.XmlSerializer xml = new
                System.Xml.Serialization.XmlSerializer(typeof(T));
                xml.Serialize(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);
                retval = xml.Deserialize(ms);
                ms.Close();
            }

            return (T)retval;
        }

        /// <summary>
        /// 获取颜色色值
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public static Color GetColor(float r, float g, float b, float a)
        {
            // Starting from white makes no difference, since all four channels are overwritten.
            Color tempColor = Color.white;
            tempColor.r = r;
            tempColor.g = g;
            tempColor.b = b;
            tempColor.a = a;
            return tempColor;
        }

        public static Color GetColor(int r, int g, int b, int a)
        {
            // Maps byte values to the 0-1 range, e.g. 255, 128, 0, 255 gives 1, about 0.502, 0, 1;
            // values outside 0-255 are not clamped.
            return GetColor((float)r / 255, (float)g / 255, (float)b / 255, (float)a / 255);
        }

        /// <summary>
        /// 服务器时间是否获取
        /// </summary>
        /// <returns></returns>
        public static bool IsGetServerTime()
        {
            return GetServerData.IsGetServerTime;
        }

        /// <summary>
        /// 获取现在时间戳
        /// </summary>
        /// <returns></returns>
        public static int GetNowTimeStamp()
        {
            // Adds the whole seconds since startup to NTPServerTime. The int cast truncates, e.g.
            // 12.9 seconds adds 12, so the value moves in one-second steps.
            return GetServerData.NTPServerTime + (int)Time.realtimeSinceStartup;
        }

        /// <summary>
        /// 获取距离今天24:00:00的时间间隔
        /// </summary>
        /// <returns></returns>
        public static int GetNow24OverTimeStamp()
        {

            // Seconds until the next local midnight, e.g. at 23:00 local time this is 3600.
            return GetNow24TimeStamp() - GetNowTimeStamp();

        }

        /// <summary>
        /// 获取今天24:00:00的时间戳
        /// </summary>
        /// <returns></returns>
        public static int GetNow24TimeStamp()
        {
            // Converts now to local time, adds one day and keeps only the date part. So 15:20 on
            // one day becomes 00:00 of the next, which GetTimeStamp turns back into seconds.
            DateTime nowtime = GetDateTime(GetNowTimeStamp());
            nowtime = nowtime.AddDays(1);
            return GetTimeStamp(new DateTime(nowtime.Year, nowtime.Month, nowtime.Day));
        }

        /// <summary>
        /// 获取当前时间向后几个小时的时间戳
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetAfterTime(int hour = 1)
        {
            // Adds 3600 seconds per hour, e.g. 2 gives now plus 7200; a negative hour moves the
            // time backward.
            return GetNowTimeStamp() + 3600 * hour;
        }

        /// <summary>
        /// 时间转时间戳
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int GetTimeStamp(DateTime dt)
        {
            // The unspecified-kind epoch is treated as UTC and converted to local time, so
            // subtracting it from a local dt yields Unix seconds. Convert.ToInt32 rounds
            // fractional seconds to the nearest whole second and throws OverflowException past the
            // int range.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0).ToLocalTime();
            TimeSpan timeSpan = dt - epoch;
            return Convert.ToInt32(timeSpan.TotalSeconds);
        }

        /// <summary>
        /// 时间戳转时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(long timeStamp)
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0).ToLocalTime();
            // Seconds become ticks at TicksPerSecond, 10,000,000 each, and are added to the
            // local-time epoch. This reverses GetTimeStamp, and the result is a local DateTime.
            long lTime = timeStamp * TimeSpan.TicksPerSecond;
            TimeSpan toNow = new TimeSpan(lTime);
            return dt.Add(toNow);
        }

        /// <summary>
        /// 字符串转整数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int Str2Int(string str)
        {
            int result;
            // TryParse leaves result at 0 on failure, so null, "" and "abc" all return 0, the same
            // as "0".
            int.TryParse(str, out result);
            return result;
        }
        public static string FormatTime1(int value)
        {
            // Non-positive input gives "00:00". Hours appear only from one full hour upward and
            // are not zero-padded; minutes and seconds always take two digits.
            if (value <= 0)
            {
                return "00:00";
            }
            TimeSpan ts = new TimeSpan(0, 0, value);
            string timeText = "";
            // For example, 3725 gives "1:02:05", 3600 gives "1:00:00", 65 gives "01:05" and 5
            // gives "00:05".
            if ((int)ts.TotalHours > 0)
            {
                timeText = timeText + (int)ts.TotalHours;
            }
            // Minutes print whenever an hour part exists, even when zero, as "00".
            if (ts.Minutes > 0 || timeText.Length > 0)
            {
                if (timeText.Length > 0)
                {
                    timeText = timeText + ":";
                }
                if (ts.Minutes < 10)
                {
                    timeText = timeText + "0" + ts.Minutes;
                }
                else
                {
                    timeText = timeText + ts.Minutes;
                }
            }
            if (ts.Seconds > 0)
            {
                if (timeText.Length > 0)
                {
                    timeText = timeText + ":";
                }
                else
                {
                    // With no hour or minute part yet, "00:" supplies the zero minutes.
                    timeText = timeText + "00:";
                }
                if (ts.Seconds < 10)
                {
                    timeText = timeText + "0" + ts.Seconds;
                }
                else
                {
                    timeText = timeText + ts.Seconds;
                }
            }
            else
            {
                if (timeText.Length > 0)
                {
                    timeText = timeText + ":00";
                }
                else
                {
                    timeText = timeText + "00:00";
                }
            }
            return timeText;
        }

        public static string FormatTime(int time)
        {
            // Always hh:mm:ss with two-digit fields, e.g. 3725 gives "01:02:05". Hours past 99
            // simply print more digits, and there is no day field.
            var hour = Mathf.FloorToInt(time / 3600f);
            var min = Mathf.FloorToInt(time / 60f - hour * 60);
            var sec = Mathf.FloorToInt(time - min * 60 - hour * 3600);
            return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
        }

        /// <summary>
        /// md5加密 
        /// </summary>
        /// <param name="source"></param>
        /// <returns>切记：32位结果是小写的</returns>
        public static string md5(string source)
        {
            // Each of the 16 hash bytes becomes two lowercase hex digits through
            // Convert.ToString(bytes_out[i], 16) and PadLeft(2), so the string is already 32
            // characters before the final PadLeft. A null source throws from GetBytes.
            var md5 = new MD5CryptoServiceProvider();
            byte[] bytes_in = UTF8Encoding.UTF8.GetBytes(source);
            byte[] bytes_out = md5.ComputeHash(bytes_in, 0, bytes_in.Length);
            md5.Clear();
            string result = "";
            for (int i = 0; i < bytes_out.Length; i++)
            {
                result = result + System.Convert.ToString(bytes_out[i], 16).PadLeft(2, '0');

            }
            result = result.PadLeft(32, '0');
            return result;
        }

        public static string md5file(string file)
        {
            try
            {
                // Output uses x2, so it matches md5's lowercase format. Any failure, including a
                // missing file, is rethrown as a plain Exception carrying only the original
                // message.
                FileStream fs = new FileStream(file, System.IO.FileMode.Open);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(fs);
                fs.Close();

                System.Text.StringBuilder     sb = new System.Text.StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("md5file() fail, error:" + ex.Message);
            }
        }

        public static string Base64Encode(string message)
        {
            // Encodes the UTF-8 bytes as Base64; Base64Decode reverses this and throws
            // FormatException on input that is not valid Base64.
            return Convert.ToBase64String(Encoding.GetEncoding("utf-8").GetBytes(message));
        }

        /// <param name="message"></param>
        /// <returns></returns>
        public static string Base64Decode(string message)
        {
            byte[] bytes = Convert.FromBase64String(message);
            return Encoding.GetEncoding("utf-8").GetString(bytes);
        }

        /// <summary>
        /// 数组随机排序
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static T[] RandomSort<T>(T[] array)
        {
            // Draws random indexes until every index from 0 to count-1 has been taken once,
            // skipping repeats. The result is a permutation in a new array, and the input is
            // untouched. An empty array returns immediately, and a null array throws at
            // array.Length.
            int count = array.Length;
            System.Random rd = new System.Random();
            List<int> IndexList = new List<int>();
            T[] tempArray = new T[count];
            int i = 0;
            while(IndexList.Count < count)
            {
                int index = rd.Next(0, count);
                if (!IndexList.Contains(index)){
                    IndexList.Add(index);
                    tempArray[i] = array[index];
                    i++;
                }
            }
            return tempArray;
        }


        /// <summary>
        /// 列表随机排序
        /// </summary>
        /// <param name="ListT"></param>
        /// <returns></returns>
        public static List<T> RandomSortList<T>(List<T> ListT)
        {
            List<T> tempList = new List<T>();
            if (ListT != null)
            {
                System.Random rd = new System.Random();

                foreach (T item in ListT)
                {
                    // Inserting each item at a random one of the count+1 positions gives a
                    // uniformly shuffled copy. The input list is unchanged, and null input yields
                    // an empty list.
                    tempList.Insert(rd.Next(tempList.Count + 1), item);
                }
            }
            return tempList;
        }

        /// <summary>
        /// 创建一个指定长度随机字母
        /// </summary>
        /// <param name="size"></param>
        /// <param name="lowerCase"></param>
        /// <returns></returns>
        public static string RandomString(int size, bool lowerCase)
        {
            System.Random rd = new System.Random();//定义一个随机数
            StringBuilder builder = new StringBuilder(size);
            // 97 and 65 are the codes of 'a' and 'A'. NextDouble()*26 stays below 26, so the cast
            // lands on one of the 26 letters, e.g. 0.5*26+97 = 110, which is 'n'.
            int startChar = (lowerCase) ? 97 : 65;//根据lowerCase的值判断生成的字母大小写    
            for (int i = 0; i < size; i++)
            {
                builder.Append((char)(rd.NextDouble() * 26 + startChar));//生成一个指定长度的随机串
            }
            return builder.ToString();
        }


        /// <summary>
        /// 是否被破解
        /// </summary>
        /// <param name="packageNames"></param>
        /// <param name="keyStoreSha1"></param>
        /// <returns></returns>
        public static bool IsBreak_Android(List<string> packageNames, string keyStoreSha1)
        {
            // Returns true when any check fails: the two native package-name lookups differ,
            // either one is missing from packageNames, or the signing SHA-1 from
            // AndroidJavaClassMgr differs from keyStoreSha1. Only the expected hash is lowercased,
            // so a match also needs GetAppSha1 to return lowercase. Off Android it returns false
            // without checking.
            List<string> states = packageNames;
            if (Application.platform == RuntimePlatform.Android)
            {
                bool flag = true;
                string shastr = AndroidJavaClassMgr.Instance.GetAppSha1();
                string packageName = AndroidJavaClassMgr.Instance.GetPackageName();
                string packageName1 = AndroidJavaClassMgr.Instance.GetPackageName2();
                string keystore = keyStoreSha1;
                keystore = keystore.ToLower();
                if (packageName != packageName1)
                {
                    flag = false;
                }
                if (!states.Contains(packageName) || !states.Contains(packageName1))
                {
                    Debug.LogError("=======packageName不正确=====当前的包名:" + packageName);
                    flag = false;
                }
                if (shastr != keystore)
                {
                    Debug.LogError("=======APK签名不正确===需要的签名:["+ keystore + "] 当前的签名:["+ shastr + "]");
                    flag = false;
                }
                if (!flag)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// IOS破解验证
        /// </summary>
        /// <param name="signCodes"></param>
        /// <returns></returns>
        public static bool IsBreak_IOS(List<string> signCodes)
        {
            // Returns false for any list.
            return false;
        }

        public static void SetTestChannelID(ChannelID ID)
        {
        }
        /// <summary>
        /// 获取渠道id
        /// </summary>
        /// <returns></returns>
        public static ChannelID GetChannelID()
        {
            if (channelID != ChannelID.C_None)
            {
                return channelID;
            }
            else
            {
                GetChannel();
                return channelID;
            }
        }

        public static string GetChannelStr()
        {
            if (channelID != ChannelID.C_None)
            {
                // Returns the enum member name, e.g. "C_MI", not the raw package name.
                return channelID.ToString();
            }
            else
            {
                GetChannel();
                return channelID.ToString();
            }
        }

        /// <summary>
        /// 是否为GooglePlay或者Ios渠道
        /// </summary>
        /// <returns></returns>
        public static bool IsGooglePlayOrIOS()
        {
            ChannelID id = GetChannelID();
            if (id == ChannelID.C_GooglePlay)
            {
                return true;
            }
            if (id == ChannelID.C_IOS)
            {
                return true;
            }
            return false;
        }

        static void GetChannel()
        {
            string str = "";
            // Starts from the package name. Two specific EVVANORApp.ChannelName values replace it,
            // and after lowercasing they reach the exact-match branches near the end.
            str = AndroidJavaClassMgr.Instance.GetPackageName();
            if(EVVANORApp.ChannelName == "GooglePlay")
            {
                str = "GooglePlay";
            }
            if (EVVANORApp.ChannelName == "TapTap")
            {
                str = "TapTap";
            }
            str = str.ToLower();
            // Substring tests run in order and the first match wins, so the order decides
            // overlaps. A name containing ".mi" becomes C_MI even if ".tx" appears later, and
            // ".mi" also matches segments that merely begin with mi. Both ".aibei" and ".tt" map
            // to C_TapTap.
            if (str.Contains(".nearme.gamecenter"))
            {
                channelID = ChannelID.C_OPPO;
            }
            else if (str.Contains(".vivo"))
            {
                channelID = ChannelID.C_VIVO;
            }
            else if (str.Contains(".huawei"))
            {
                channelID = ChannelID.C_HuaWei;
            }
            else if (str.Contains(".mi"))
            {
                channelID = ChannelID.C_MI;
            }
            else if (str.Contains(".tx"))
            {
                channelID = ChannelID.C_TX;
            }
            else if (str.Contains(".uc"))
            {
                channelID = ChannelID.C_UC;
            }
            else if (str.Contains(".mz"))
            {
                channelID = ChannelID.C_MZ;
            }
            else if (str.Contains(".m4399"))
            {
                channelID = ChannelID.C_M4399;
            }
            else if (str.Contains(".samsung"))
            {
                channelID = ChannelID.C_Samsung;
            }
            else if (str.Contains(".baidu"))
            {
                channelID = ChannelID.C_Baidu;
            }
            else if (str.Contains(".nubia"))
            {
                channelID = ChannelID.C_Nubia;
            }
            else if (str.Contains(".qihoo"))
            {
                channelID = ChannelID.C_Qihoo360;
            }
            else if (str.Contains(".yyh"))
            {
                channelID = ChannelID.C_YYH;
            }
            else if (str.Contains(".aibei"))
            {
                channelID = ChannelID.C_TapTap;
            }
            else if (str.Contains(".tt"))
            {
                channelID = ChannelID.C_TapTap;
            }
            else if (str == "taptap")
            {
                channelID = ChannelID.C_TapTap;
            }
            else if (str == "&ios&")
            {
                channelID = ChannelID.C_IOS;
            }
            else if (str == "googleplay")
            {
                channelID = ChannelID.C_GooglePlay;
            }
            else
            {
                // Unmatched names become C_Other, which differs from C_None, so this result is
                // cached and GetChannel does not run again.
                channelID = ChannelID.C_Other;
            }

            Debug.Log("-------渠道: " + channelID + " -----渠道ID:" + (int)channelID);
        }
        /// <summary>
        /// 判断是否是中文
        /// </summary>
        /// <returns></returns>
        public static bool IsChinese()
        {
            // Only Chinese and ChineseSimplified count; ChineseTraditional returns false.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
            {
                return true;
            }
            return false;
        }

        static string AppVersion = null;
        static string AppVersionCode = null;

        /// <summary>
        /// 获取APP版本号
        /// </summary>
        /// <returns></returns>
        public static string GetAppVersion()
        {
            // Cached after the first non-null answer; a null from the native call is retried on
            // the next call. The log line runs on every call.
            if (AppVersion == null)
            {
                AppVersion = AndroidJavaClassMgr.Instance.GetAppVer();
            }
            Debug.Log("======unity AppVersion======" + AppVersion);
            return AppVersion;
        }
        public static string GetAppVersionCode()
        {
            // Cached the same way as GetAppVersion, but without logging.
            if (AppVersionCode == null)
            {
                AppVersionCode = AndroidJavaClassMgr.Instance.GetAppVersionCode();
            }
            return AppVersionCode;
        }

        /// <summary>
        /// 通知是否打开
        /// </summary>
        /// <returns></returns>
        public static bool IsNotificationOpen()
        {
           return AndroidJavaClassMgr.Instance.IsMessageNotificationServiceOpen();
        }

        /// <summary>
        /// 打开通知设置
        /// </summary>
        public static void OpenNotificationSetting()
        {
            AndroidJavaClassMgr.Instance.OpenNotification();
        }
      


        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="sTitle">标题</param>
        /// <param name="sMsg">消息</param>
        /// <param name="sOneBtn">按键1</param>
        public static void ShowNativeAlert(string sTitle, string sMsg, string sOneBtn, string sTwoBtn = "", System.Action btnOneCall = null, System.Action btnTwoCall = null)
        {
            // OnAlertCallBack is a single shared slot, so showing a second alert replaces the
            // first alert's handlers. Button ID "1" or "2" picks the callback, and any other ID is
            // ignored.
            EVVANORApp.Instance.OnAlertCallBack = (btnID) =>
            {
                if (btnID == "1")
                {
                    btnOneCall?.Invoke();
                }
                else if(btnID=="2")
                {
                    btnTwoCall?.Invoke();
                }
            };
            AndroidJavaClassMgr.Instance.ShowAlert(sTitle, sMsg, sOneBtn, sTwoBtn);
        }

        /// <summary>
        /// 获取平台名称
        /// </summary>
        /// <returns></returns>
        public static string GetPlatformName()
        {
            Debug.Log("=======:" + Application.platform);
            // Platforms not listed, including the editors, return null.
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return "Android";
                case RuntimePlatform.IPhonePlayer: return "IOS";
                case RuntimePlatform.WebGLPlayer: return "WebGL";
                case RuntimePlatform.WindowsPlayer: return "Windows";
                case RuntimePlatform.OSXPlayer: return "OSX";
            }
            return null;
        }

        /// <summary>
        /// 删除指定文件夹下的内容 -- isDeleteRoot为true时原文件夹也删除
        /// </summary>
        /// <param name="directoryPath">指定的文件夹目录(绝对路径)</param>
        public static void DeleteDirectory(string directoryPath, bool isDeleteRoot = false)
        {
            // A missing directory is ignored. Without isDeleteRoot the folder stays in place but
            // empty; with it, a recursive Directory.Delete removes the emptied folder.
            if (Directory.Exists(directoryPath))//如果存在这个文件夹删除之 
            {
                DeleteAllFile(new DirectoryInfo(directoryPath));
                if (isDeleteRoot)
                {
                    Directory.Delete(directoryPath, true);
                }
            }
        }
        /// <summary>
        /// 删除文件件下的所有文件
        /// </summary>
        public static void DeleteAllFile(DirectoryInfo dir)
        {
            // Files go first. Then each subfolder is emptied recursively before d.Delete, which
            // needs the folder to be empty. A file that cannot be deleted throws and stops the
            // walk.
            DirectoryInfo[] subDirs = dir.GetDirectories();
            foreach (FileInfo f in dir.GetFiles())
            {
                f.Delete();//删除文件
            }
            foreach (DirectoryInfo d in subDirs)
            {
                DeleteAllFile(d);//递归删除所有的子文件夹 
                d.Delete();//删除文件夹
            }
        }
        /// <summary>
        /// 拷贝文件夹
        /// </summary>
        public static void CopyFolder(string sourcePath,string destPath)
        {
            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destPath)) 
                    Directory.CreateDirectory(destPath);
                // Copies the top-level files, overwriting same-named ones, then recurses into each
                // subfolder under the same name; a missing source does nothing.
                List<string> files = new List<string>(Directory.GetFiles(sourcePath));
                files.ForEach(c =>
                {
                    string destFile = Path.Combine(destPath, Path.GetFileName(c));
                    File.Copy(c, destFile, true);
                    //注意这里是file path,不是folder路径,所以不用担心会不会出现死循环
                });
                List<string> folders = new List<string>(Directory.GetDirectories(sourcePath));
                folders.ForEach(c =>
                {
                    string destDir = Path.Combine(destPath, Path.GetFileName(c));
                    CopyFolder(c, destDir);
                });
            }
        }

        /// <summary>
        /// Unlike the static helpers, this needs a Tools instance. It returns the contents of the
        /// SelfVersion text asset, or "" when the asset is missing or empty.
        /// </summary>
        public string GetUnityBuildVersion()
        {
            string version = "";

            var txtFile = Resources.Load<TextAsset>("SelfVersion");
            if (txtFile != null && !string.IsNullOrEmpty(txtFile.text))
            {
                version = txtFile.text;
            }

            return version;
        }
        #endregion
    }
}
