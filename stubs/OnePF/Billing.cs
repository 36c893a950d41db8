// Stand-in for the OpenIAB billing SDK (namespace OnePF): written for this build, not its maker's
// code. No store is reached and nothing is charged: every purchase answers unpaid, except one that
// a test has asked for with PayNext.
using System;
using System.Collections.Generic;

namespace OnePF
{
	/// <summary>A purchase the billing took the payment for.</summary>
	public class Purchase
	{
		internal Purchase()
		{
		}
	}

	public static class Billing
	{
		static readonly List<string> s_paid = new List<string>();

		/// <summary>Test side only: the next purchase of this in-app id answers paid.</summary>
		public static void PayNext(string sku)
		{
			s_paid.Add(sku);
		}

		/// <summary>Asks for the in-app product; the answer comes back through one of the callbacks.</summary>
		public static void Purchase(string sku, Action<Purchase> succeeded, Action<string> failed)
		{
			if (!string.IsNullOrEmpty(sku) && s_paid.Remove(sku))
				succeeded(new Purchase());
			else
				failed("Purchase of " + sku + " was not paid");
		}
	}
}
