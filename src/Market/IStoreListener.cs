/*
 * Callback contract for a store listener: it is told of transaction stages, of products being
 * equipped or unequipped, and of stock rising or falling by a float quantity.
 */
namespace Market
{
	public interface IStoreListener 
	{
		void TransactionBegin (ITransaction transaction);
		void TransactionEnd   (ITransaction transaction);
		void TransactionSuccess (ITransaction transaction);
		void TransactionFail (ITransaction transaction);
		
		void ProductEquipped (Product product);
		void ProductUnequipped (Product product);
		
		void StockIncrease (Product product, float quantity);
		void StockDecrease (Product product, float quantity);
	}
}
