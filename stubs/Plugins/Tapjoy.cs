// Stands in for the Tapjoy Unity plug-in (11.x, namespace TapjoyUnity): it connects at once, each call is
// logged, and the currency calls answer through their events with a balance of 0 (there is no offer wall
// to earn from); nothing fails, so the failure events never fire. Handlers of destroyed scripts are skipped.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string error);
		public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnSpendCurrencyResponseFailureHandler(string error);

		const string CURRENCY = "Points";
		static int sBalance;
		static OnConnectSuccessHandler sConnectSuccess;
		static OnGetCurrencyBalanceResponseHandler sBalanceResponse;
		static OnSpendCurrencyResponseHandler sSpendResponse;

		// A handler added to OnConnectSuccess hears at once that the SDK is connected.
		public static event OnConnectSuccessHandler OnConnectSuccess
		{
			add { sConnectSuccess += value; if (Live(value)) value(); }
			remove { sConnectSuccess -= value; }
		}
		public static event OnConnectFailureHandler OnConnectFailure { add { } remove { } }
		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse
		{
			add { sBalanceResponse += value; }
			remove { sBalanceResponse -= value; }
		}
		public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure { add { } remove { } }
		public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse
		{
			add { sSpendResponse += value; }
			remove { sSpendResponse -= value; }
		}
		public static event OnSpendCurrencyResponseFailureHandler OnSpendCurrencyResponseFailure { add { } remove { } }

		public static void ShowOffers()
		{
			Debug.Log("[Ad] Tapjoy.ShowOffers");
		}

		public static void GetCurrencyBalance()
		{
			Debug.Log("[Ad] Tapjoy.GetCurrencyBalance " + sBalance);
			if (sBalanceResponse == null) return;
			foreach (OnGetCurrencyBalanceResponseHandler h in sBalanceResponse.GetInvocationList())
				if (Live(h)) h(CURRENCY, sBalance);
		}

		public static void SpendCurrency(int amount)
		{
			sBalance = Math.Max(0, sBalance - amount);
			Debug.Log("[Ad] Tapjoy.SpendCurrency " + amount);
			if (sSpendResponse == null) return;
			foreach (OnSpendCurrencyResponseHandler h in sSpendResponse.GetInvocationList())
				if (Live(h)) h(CURRENCY, sBalance);
		}

		// False for a handler whose script has been destroyed.
		static bool Live(Delegate d)
		{
			return !(d.Target is UnityEngine.Object o) || o != null;
		}
	}
}
