/// <summary>
/// Hands out SecureInts, each under a fresh random key. Uses its own generator so that making
/// them does not move the game's UnityEngine.Random sequence.
/// </summary>
public class SecureIntMgr
{
	static SecureIntMgr instance;
	public static SecureIntMgr Instance
	{
		get { return instance ?? (instance = new SecureIntMgr()); }
	}

	System.Random keyGen = new System.Random();

	public SecureInt CreateSecureInt(int value)
	{
		return new SecureInt(keyGen.Next(int.MinValue, int.MaxValue), value);
	}
}
