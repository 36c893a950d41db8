/*
 * Keeps one Store reachable through Current, plus the product and currency lists that callers fill
 * with AddProduct and AddCurrency and look up by id. The most recent Store to run Awake becomes
 * Current. Buy only starts the transaction's own Excecute. Give and Take change a currency's stock
 * or a product's quantity directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Market
{
	/// <summary>
	/// Holds the products and currencies of the game and runs the transactions that buy them.
	/// </summary>
	public class Store : MonoBehaviour
	{
		//--------------------------------------------------------------------------------------------
		// PRIVATE

		private static Store s_current = null;
		private List<Product> m_products = new List<Product>();
		private List<Currency> m_currencies = new List<Currency>();

		//--------------------------------------------------------------------------------------------
		// PUBLIC

		public static Store Current
		{
			get { return s_current; }
			set { s_current = value; }
		}

		public List<Product> Products
		{
			get { return m_products; }
		}

		//--------------------------------------------------------------------------------------------
		// METHODS

		protected void Awake()
		{
			s_current = this;
		}

		protected void Start()
		{
		}

		protected void OnDestroy()
		{
			// Current is cleared only while it still points at this store, so destroying an older
			// store leaves a store that woke later registered.
			if ( s_current == this )
			{
				s_current = null;
			}
		}

		public void AddProduct(Product product)
		{
			m_products.Add(product);
		}

		public void AddCurrency(Currency currency)
		{
			m_currencies.Add(currency);
		}

		/// <summary>
		/// The list is searched in order, so with duplicate ids the first one added wins; an
		/// unknown id gives null.
		/// </summary>
		public Product FindProduct(string id)
		{
			foreach ( Product product in m_products )
			{
				if ( product.Id == id )
				{
					return product;
				}
			}
			return null;
		}

		public Currency FindCurrency(string id)
		{
			foreach ( Currency currency in m_currencies )
			{
				if ( currency.Id == id )
				{
					return currency;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs the transaction; its outcome arrives through its Success or Fail event.
		/// </summary>
		public void Buy(ITransaction transaction)
		{
			transaction.Excecute();
		}

		public void Give(Currency currency, float amount)
		{
			currency.Stock += amount;
		}

		public void Take(Product product, float amount)
		{
			product.Quantity -= amount;
		}
	}
}
