// Plain values: the code shows no numbers.
public enum GWarDun_Order
{
    GWarDun_Order_One,
    GWarDun_Order_Two,
}
