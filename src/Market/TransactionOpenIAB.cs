/*
 * Buys a product through OpenIAB billing and reports the outcome through the Success and Fail
 * events. Excecute first checks BuyOnce against IsBought, then passes the product's IdIAP to
 * Billing.Purchase with PurchaseSucceded and PurchaseFailed as callbacks. On success, the
 * configured quantity is added to the product before Success is raised. This class never reads
 * Price or Exchange.
 */
using OnePF;

namespace Market
{
	/// <summary>
	/// Buys a product with real money through the store's billing (OpenIAB), by the product's
	/// in-app id.
	/// </summary>
	public class TransactionOpenIAB : ITransaction
	{
		//--------------------------------------------------------------------------------------------
		// PROTECTED

		protected float m_price;
		protected float m_quantity;
		protected Product m_product;
		protected Currency m_exchange;
		protected bool m_buyOnce;

		//--------------------------------------------------------------------------------------------
		// PUBLIC

		public event TransactionHandler Success;
		public event TransactionHandler Fail;

		public float Price
		{
			get { return m_price; }
			set { m_price = value; }
		}

		public float Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		public Product Product
		{
			get { return m_product; }
			set { m_product = value; }
		}

		public Currency Exchange
		{
			get { return m_exchange; }
			set { m_exchange = value; }
		}

		public bool BuyOnce
		{
			get { return m_buyOnce; }
			set { m_buyOnce = value; }
		}

		//--------------------------------------------------------------------------------------------
		// METHODS

		public TransactionOpenIAB(Product product, float quantity, bool buyOnce)
		{
			m_product = product;
			m_quantity = quantity;
			m_buyOnce = buyOnce;
		}

		public virtual void Excecute()
		{
			// A product already bought under BuyOnce fails at once, without calling billing.
			if ( m_buyOnce && m_product.IsBought() )
			{
				PurchaseFailed(string.Empty);
				return;
			}
			Billing.Purchase(m_product.IdIAP, PurchaseSucceded, PurchaseFailed);
		}

		/// <summary>
		/// The billing took the payment: the quantity is added and Success is raised.
		/// </summary>
		protected virtual void PurchaseSucceded(Purchase purchase)
		{
			// The quantity is added before Success is raised, so handlers see the updated amount.
			m_product.Quantity += m_quantity;
			if ( Success != null )
			{
				Success(this);
			}
		}

		/// <summary>
		/// The error text is dropped; Fail handlers receive only this transaction.
		/// </summary>
		private void PurchaseFailed(string error)
		{
			if ( Fail != null )
			{
				Fail(this);
			}
		}
	}
}
