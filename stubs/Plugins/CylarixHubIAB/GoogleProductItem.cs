// Stand-in for the Cylarix hub billing SDK's GoogleProductItem: one product to consume.
public class GoogleProductItem
{
	public string productId;
	public bool isConsumable;

	public GoogleProductItem(string productId, bool isConsumable)
	{
		this.productId = productId;
		this.isConsumable = isConsumable;
	}
}
