/*
 * Plain data passed to the analytics reporter. A revenue entry has its price and currency fixed by
 * its constructor, while quantity, product id, receipt and payload are optional and start null. A
 * receipt holds data, a signature and a transaction id.
 */
using System;
using UnityEngine;

[Serializable]
public struct YandexAppMetricaRevenue
{
    public double Price { get; private set; }
    public int? Quantity { get; set; }
    public string Currency { get; private set; }

    public string ProductID { get; set; }
    public YandexAppMetricaReceipt? Receipt { get; set; }
    public string Payload { get; set; }

	public YandexAppMetricaRevenue(double price, string currency)
    {
        Price = price;
        Quantity = null;
        Currency = currency;

        ProductID = null;
        Receipt = null;
        Payload = null;
    }
}

[Serializable]
public struct YandexAppMetricaReceipt
{
	public string Data { get; set; }
	public string Signature { get; set; }

	public string TransactionID { get; set; }
}
