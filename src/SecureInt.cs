/// <summary>
/// An int kept in memory only as its XOR with a key of its own, so scanning memory for the
/// plain number finds nothing. Made by SecureIntMgr.
/// </summary>
public class SecureInt
{
	readonly int key;
	int masked;

	public SecureInt(int key, int value)
	{
		this.key = key;
		Value = value;
	}

	public int Value
	{
		get { return masked ^ key; }
		set { masked = value ^ key; }
	}
}
