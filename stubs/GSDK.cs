// Stand-in for the GSDK payment SDK (GSDKUnityLib, .Pay, .TalkingingData) and the DataEye analytics call
// DCVirtualCurrency. A billing stand-in: every payment answers unpaid (Fail) unless a test set the next answer.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace GSDKUnityLib
{
    using GSDKUnityLib.Pay;

    public class GSDK
    {
        public static GSDK Instance { get; } = new GSDK();

        // The package's channel: the environment variable GSDK_CHANNEL when it is set, else "TV".
        public string GSDKChannelName { get; set; } = Environment.GetEnvironmentVariable("GSDK_CHANNEL") ?? "TV";
        public string PackageVersionName { get; set; } = "1.0.0";
        public string ExchangeName { get; set; } = "Currency";
        public float ExchangeRate { get; set; } = 1f;

        Action<string> returnCheckOrder;
        EPayResultStatus? nextAnswer;

        public string GetExchangeName() { return ExchangeName; }

        // rmb is in fen (hundredths).
        public float GetExchangePrice(int rmb) { return rmb / 100f * ExchangeRate; }

        public void SetReturnCheckOrder(Action<string> callback) { returnCheckOrder = callback; }

        // Answers at once with a new order id; Fail unless AnswerNextPay set this one answer.
        public void StartPayAsync(PayInfo info, Action<PayResultInfo> callback)
        {
            PayResultInfo result = new PayResultInfo();
            result.OrderIDStr = Guid.NewGuid().ToString("N");
            result.Status = nextAnswer ?? EPayResultStatus.Fail;
            nextAnswer = null;
            callback(result);
        }

        // Test-only (the Tests assembly): the answer of the next StartPayAsync.
        internal void AnswerNextPay(EPayResultStatus status) { nextAnswer = status; }

        // Test-only: the SDK reporting an order back to the game.
        internal void ReturnCheckOrder(string order)
        {
            if (returnCheckOrder != null) returnCheckOrder(order);
        }
    }
}

namespace GSDKUnityLib.Pay
{
    public class PayInfo
    {
        public string PropID;
        public long PriceInCurrency;
        public string PropName;
        public string PropDesc;
        public string UserID;
        public string ServerID;
        public string UserAccount;
    }

    public class PayResultInfo
    {
        public string OrderIDStr;
        public EPayResultStatus Status;
    }

    public enum EPayResultStatus { Success, Cancel, Fail }
}

namespace GSDKUnityLib.TalkingingData
{
    // Only imported by the game; a type keeps the namespace in the compiled library.
    internal static class Placeholder { }
}

// Analytics: only logs.
public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
        Debug.Log("DCVirtualCurrency.paymentSuccess " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
    }
}
