/*
 * Holds immutable details of a store product and an exception carrying a StoreError code. The
 * message is built from the code and any extra text.
 */
using System;
 
namespace DraneTro.Purchasing {
	public class ProductInfo {
		public ProductInfo(string productAlias, string productId, decimal localizedPrice, string isoCurrencyCode) {
			ProductAlias = productAlias;
			ProductId = productId;
			LocalizedPrice = localizedPrice;
			IsoCurrencyCode = isoCurrencyCode;
		}
 
		public string ProductAlias { get; }
		public string ProductId { get; }
		public decimal LocalizedPrice { get; }
		public string IsoCurrencyCode { get; }
	}
		public class StoreException : Exception {
		public StoreError error { get; private set; }
 
		public StoreException(StoreError error) : base(error.ToString()) {
			this.error = error;
		}
 
		/// <summary>
		/// For error E and text "t", the message reads "E: t".
		/// </summary>
		public StoreException(StoreError error, string errorMessage) : base(string.Format("{0}: {1}", error.ToString(), errorMessage)) {
			this.error = error;
		}
	}
}
