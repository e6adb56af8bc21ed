// Stand-in for the in-app purchase plug-in (billing): no store is reached, so every purchase answers unpaid.
// Only a test's own call to CompletePurchase makes one pay, with the sku as the message.
using System;

namespace ZalladexIAP
{
	public class IapController
	{
		static IapController _instance;

		public static IapController instance {
			get {
				if (_instance == null)
					_instance = new IapController ();
				return _instance;
			}
		}

		public Action<string, string> OnTransactionComplete;
		public string lastSku;

		public void buy (string sku)
		{
			lastSku = sku;
			if (OnTransactionComplete != null)
				OnTransactionComplete ("unpaid: no store here", null);
		}

		public void CompletePurchase (string sku)
		{
			if (OnTransactionComplete != null)
				OnTransactionComplete (null, sku);
		}

		public static void Reset ()
		{
			_instance = null;
		}
	}
}
