/*
 * Wraps a stand-alone anti-addiction SDK. Init registers a handler for its result codes, and Login
 * starts a user state check and keeps a callback for the success code. checkPayLimit asks whether
 * an amount may be paid and reports the answer through a stored callback. Amounts are multiplied
 * by 100 before they reach the SDK.
 */
using UnityEngine;
using System;
using AntiAddiction.StandAlone;

public class TapTapLogin
{
    public static Action<int, string> onAntiAddictionResult;
    static bool isCheck = false;
    static Action _actionLogin;
    static Action<bool> _actionPayLimit;

    public static void Init()
    {
        onAntiAddictionResult += onAntiAddictionHandler;
        //初始化防沉迷系统
        AntiAddiction.StandAlone.AntiAddiction.init(onAntiAddictionResult);    
    }


    /// <summary>
    /// 登录
    /// </summary>
    /// <returns></returns>
    public static void Login(Action actionLogin)
    {
        _actionLogin = actionLogin;
         //进入游戏时，检查用户状态
        AntiAddiction.StandAlone.AntiAddiction.checkState();
        // Marks that a check has started, which checkPayLimit requires before it queries a limit.
        isCheck = true;
    }

    public static void paySuccess(int num)
    {
        //要传变成分
        AntiAddiction.StandAlone.AntiAddiction.paySuccess(num * 100);
    }

    public static void checkPayLimit(int num, Action<bool> actionPayLimit)
    {
        if (isCheck)
        {
            _actionPayLimit = actionPayLimit;
            AntiAddiction.StandAlone.AntiAddiction.checkPayLimit(num * 100);
        }
        else
        {
            // Before any Login, this starts a state check with no login callback instead, and
            // actionPayLimit is not stored.
            Login(null);
        }

    }

    public static void getUserType()
    {
        int userType = AntiAddiction.StandAlone.AntiAddiction.getUserType();
        Debug.Log("==onAntiAddictionHandler userType = "+ userType);
    }



    private static void onAntiAddictionHandler(int resultCode, string msg)
    {
        Debug.Log("==onAntiAddictionHandler"+ resultCode + " msg = " + msg);
        switch (resultCode)
        {
            case 1040: //    已成年 游戏退出     当防沉迷开关开时，会重新检测SDK 并回调此方法
                int userType = AntiAddiction.StandAlone.AntiAddiction.getUserType();
                Debug.Log("==onAntiAddictionHandler userType ====== " + userType);
                if (_actionLogin != null)
                    _actionLogin.Invoke();
                break;
            case 1050: //    成功退出
                break;
            case 1020: //    未成年人限额(付费失败，提示玩家已达防沉迷系统规定的支付限额等信息)
                                              //静态字段：PAY_CHECK_FAILED_BY_ANTIADDICTION
                if (_actionPayLimit != null)
                {
                    // true means the payment is blocked by the limit; code 1025 passes false to
                    // allow it.
                    _actionPayLimit.Invoke(true);
                }
                break;
            case 1025: //    未成年人允许消费，可继续支付; //成年人可以支付
                                              //静态字段：PAY_CHECK_PASSED
                if (_actionPayLimit != null)
                {
                    _actionPayLimit.Invoke(false);
                }
                break;
            case 3000: //    登陆验证  登陆成功
                break;
            case 3500: //    登陆失败  登陆失败
                break;
        }
    }
}
