namespace Market
{
	/// <summary>
	/// Buys a product with a currency of the game: the price is paid from the currency's stock.
	/// </summary>
	public class TransactionVirtual : ITransaction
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

		public TransactionVirtual(float price, float quantity, Product product, Currency exchange, bool buyOnce)
		{
			m_price = price;
			m_quantity = quantity;
			m_product = product;
			m_exchange = exchange;
			m_buyOnce = buyOnce;
		}

		/// <summary>
		/// Pays the price and adds the quantity when the stock covers the price and, with BuyOnce,
		/// the product is not bought yet; otherwise nothing changes and Fail is raised.
		/// </summary>
		public virtual void Excecute()
		{
			if ( m_exchange != null && m_exchange.Stock >= m_price && !(m_buyOnce && m_product.IsBought()) )
			{
				m_exchange.Stock -= m_price;
				m_product.Quantity += m_quantity;
				if ( Success != null )
				{
					Success(this);
				}
			}
			else if ( Fail != null )
			{
				Fail(this);
			}
		}
	}
}
