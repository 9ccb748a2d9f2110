/*
 * Keeps a Unix-seconds timestamp in NTPServerTime, seeded from the device clock and then replaced
 * by time from public NTP servers. DataStandardTime starts the process, and a worker thread
 * queries the servers in a fixed order. Failures are retried by queuing onto the main thread
 * through Loom and scheduling with DelayCallAction. IsGetServerTime tells readers whether the
 * current value came from a server.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
namespace EVVANOR
{
    /// <summary>
    /// 获取服务器数据
    /// </summary>
    public class GetServerData
    {

 
        /// <summary>
        /// Gate read by NtpTime. No method in this class sets it, so while it is false each attempt
        /// just reschedules itself one second later.
        /// </summary>
        public static bool HaveNetWork = false;
        public static int NTPServerTime = 0;

        public static bool IsGetServerTime = false;
        public static void DataStandardTime()
        {
            IsGetServerTime = false;
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
            long val = Convert.ToInt64(ts.TotalSeconds);

            // Seconds since the Unix epoch from the device clock; a later server reply overwrites
            // it.
            NTPServerTime = (int)val;
            Debug.Log("-----本地时间:------ " + val + "   [" + Tools.GetDateTime(val).ToString("yyyy-MM-dd HH:mm:ss") + "]");
            ThreadNtpTime();
        }

        private static void ThreadNtpTime()
        {
            Loom.RunAsync(() =>
            {
                // Runs NtpTime on its own thread because the DNS lookup and the socket receive
                // both block.
                var thread = new Thread(NtpTime);
                thread.Start();
            });
        }

        private static void NtpTime()
        {
            if (!HaveNetWork)
            {
                // DelayCallAction is a MonoBehaviour, so the retry is queued back to the main
                // thread before it is scheduled.
                Loom.QueueOnMainThread((param) =>
                {
                    DelayCallAction.Instance.DelayStart(1, () =>
                    {
                        ThreadNtpTime();
                    });
                }, null);
                return;
            }
            // Servers are tried in this order, and the chain stops at the first that answers. If
            // all four fail, another full round starts three seconds later, with no limit on
            // rounds.
            if (!GetTime("ntp.aliyun.com"))
            {
                if (!GetTime("pool.ntp.org"))
                {
                    if (!GetTime("time.apple.com"))
                    {
                        if (!GetTime("cn.ntp.org.cn"))
                        {
                            Debug.Log("================进入主线程调用");
                            Loom.QueueOnMainThread((param) =>
                            {
                                DelayCallAction.Instance.DelayStart(3, () =>
                                {
                                    Debug.Log("=================进入主线程调用1");
                                    ThreadNtpTime();
                                });
                            }, null);
                        }

                    }
                }
            }
        }

        private static bool GetTime(string ntpServer)
        {
            bool isOkGetTime = false;
            try
            {
                var ntpData = new byte[48];
                // A 48-byte NTP request whose first byte sets leap indicator 0, version 3 and
                // client mode; the remaining bytes stay zero.
                ntpData[0] = 0x1B;
                var addresses = Dns.GetHostEntry(ntpServer).AddressList;
                // Only the first resolved address is tried, on the standard NTP port.
                var ipEndPoint = new IPEndPoint(addresses[0], 123);
                using var socket = new Socket(ipEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                // A reply slower than 3 seconds makes Receive throw, and the catch turns that into
                // false.
                socket.ReceiveTimeout = 3000;
                socket.Connect(ipEndPoint);
                socket.Send(ntpData);
                socket.Receive(ntpData);
                socket.Close();

                // Bytes 40 to 47 hold the server's transmit timestamp: whole seconds since 1900,
                // then a 32-bit binary fraction, both big-endian. BitConverter reads them in host
                // order, so they are byte-swapped next.
                ulong intPart = (ulong)BitConverter.ToUInt32(ntpData, 40);
                ulong fractPart = (ulong)BitConverter.ToUInt32(ntpData, 44);
                intPart = swapEndian(intPart);
                fractPart = swapEndian(fractPart);
                // The fraction is in units of 2^-32 seconds; for example, 0x80000000 adds 500
                // milliseconds.
                var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
                var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

                var localTime = networkDateTime.ToLocalTime();
                var time1970 = new DateTime(1970, 1, 1, 0, 0, 0).ToLocalTime();

                // Both ends are converted to local time before subtracting, so the offset cancels
                // when it is the same for both instants, giving Unix seconds.
                int atime = Convert.ToInt32((localTime - time1970).TotalSeconds);


                NTPServerTime = atime;
                Debug.Log(ntpServer + "-----已获取服务器时间:------" + atime + "   [" + Tools.GetDateTime(atime).ToString("yyyy-MM-dd HH:mm:ss") + "]");
                isOkGetTime = true;
                IsGetServerTime = true;
            }
            catch (Exception ex)
            {

                Debug.Log("-----取服务器时间失败------" + ex);
                isOkGetTime = false;
            }
            return isOkGetTime;
        }


        /// <summary>
        /// Reverses the four bytes of the low 32 bits, so 0x12345678 becomes 0x78563412; any higher
        /// bits are dropped.
        /// </summary>
        private static uint swapEndian(ulong x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }


    }
}
