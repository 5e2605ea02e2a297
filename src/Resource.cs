/// <summary>
/// An amount of the two currencies: cash, earned in missions, and gold, mostly bought in the bank.
/// </summary>
public class Resource
{
    public int cash;
    public int gold;

    public static Resource operator *(Resource r, int n)
    {
        return new Resource { cash = r.cash * n, gold = r.gold * n };
    }

    public override string ToString()
    {
        return ((cash > 0 ? cash + " cash " : "") + (gold > 0 || cash <= 0 ? gold + " gold" : "")).Trim();
    }
}
