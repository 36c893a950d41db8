/*
 * Contract for a purchase: price, quantity, product, exchange currency and a buy-once flag, plus
 * Excecute and Success/Fail events whose handlers receive the transaction.
 */
namespace Market
{
	public delegate void TransactionHandler (ITransaction transaction);
	
	public interface ITransaction {
		event TransactionHandler Success;
		event TransactionHandler Fail;
	
		float Price{get;set;}
		float Quantity{get;set;}
		Product Product{get;set;}
		Currency Exchange{get;set;}
		bool BuyOnce{get;set;}
		
		void Excecute();
	}
}
