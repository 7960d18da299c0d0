/*
 * Bridges in-app purchases between the game and a platform purchase implementation, which lives in
 * a singleton GameObject built lazily and kept across scenes. Calls from the game reach the
 * implementation only once it reports itself initialized. The implementation calls back through
 * the IapManagerFromImpl members to list product ids and to grant character or coin purchases.
 * Product ids are built from a prefix plus a number, and the purchase handlers parse that number
 * back out of the id, so the two formats must stay in step.
 */
using UnityEngine;
using Analytics;

[System.Serializable]
public struct IapProduct
{
	public bool availableToPurchase;
	public string localizedPriceString;
	public string productId;

	public bool IsValid
	{
		get { return !string.IsNullOrEmpty(productId); }
	}

	public readonly static IapProduct None = new IapProduct();
}

public class IapManager : MonoBehaviour, IapManagerFromImpl
{
	public static bool isCharacterPurchase = false;
	static readonly string characterItemPrefix = "character_";
	static readonly string coinItemPrefix = "com.velvimex.google.mangaadventure.coin";

	/// <summary>
	/// Pads to three digits, so id 7 gives character_007; ProcessPurchaseCharacter expects exactly
	/// three trailing digits.
	/// </summary>
	public static string CharacterProductId(int id)
	{
		return characterItemPrefix + string.Format("{0:000}", id);
	}

	/// <summary>
	/// Writes the number with no padding, so id 3 appends 3; ProcessPurchaseCoin reads back only
	/// one trailing character, so ids round-trip only from 1 to 9.
	/// </summary>
	public static string CoinProductId(int id)
	{
		return coinItemPrefix + string.Format("{0:0}", id);
	}

	#region unity app lifecycle
	static IapManager instance = null;
	public static IapManager Instance
	{
		get { return instance ?? CreateInstance(); }
	}

	/// <summary>
	/// The instance field is set before Init runs, and the object survives scene loads, so later
	/// Instance calls reuse it.
	/// </summary>
	static IapManager CreateInstance()
	{
		GameObject iapManagerGo = new GameObject();
		iapManagerGo.name = "IapManager";
		instance = iapManagerGo.AddComponent<IapManager>();
		instance.Init();
		DontDestroyOnLoad(iapManagerGo);

		return instance;
	}

	void Init()
	{
		impl = new IapManagerImpl(this);
		impl.Init();
	}
    #endregion

    #region IapManagerImpl
    IIapManagerImpl impl;

	public void CheckInit()
	{
    }

	public bool IsInitialized
    {
		get { return impl != null && impl.IsInitialized; }
	}

	public bool CanRestorePurchases
	{
		get { return IsInitialized && impl.CanRestorePurchases; }
	}

	public void RestorePurchases()
	{
		if (CanRestorePurchases)
		{
			impl.RestorePurchases();
		}
	}

	public IapProduct ProductFromId(string id)
	{
		return IsInitialized ? impl.ProductFromId(id) : IapProduct.None;
	}

	public void BuyProduct(string productId)
	{
		if (IsInitialized)
		{
			impl.BuyProduct(productId);
		}
    }
    #endregion


    #region IapManagerFromImpl

    /// <summary>
    /// Coin amounts per pack, indexed by coin id minus one; for example id 3 grants 6500.
    /// </summary>
    public int[] GetCoinDatas = new int[] { coin1, coin2, coin3, coin4, coin5, coin6 };

    string IapManagerFromImpl.GooglePlayPublicKey
	{
		get { return "YOUR_GOOGLE_PLAY_PUBLIC_KEY"; }
	}

	void IapManagerFromImpl.EnumProductName(System.Action<string> f)
	{
		if (isCharacterPurchase)
		{
			// Runs only when character purchase is switched on, and lists ids 2 through
			// NumCharacters.
			for (int i = 1; i < GameResources.Instance.NumCharacters; ++i)
			{
				int id = i + 1; // 첫 번째 캐릭터는 제외되어서 1 부터 시작함 
				string s = CharacterProductId(id);
				f(s);
			}
		}
		for (int i = 0; i < GameResources.Instance.NumCoinKinds; ++i)
		{
			int id = i + 1;
			string s = CoinProductId(id);
			f(s);
		}
	}

	bool IapManagerFromImpl.ProcessPurchaseCharacter(string idString)
	{
		if (string.IsNullOrEmpty(idString))
			return false;

		// Splits off the last three characters as the number; the rest must equal the character
		// prefix exactly.
		string s = idString.Substring(0, idString.Length - 3);
		if (s != characterItemPrefix)
			return false;

		// Leading zeros are trimmed before parsing, so 007 becomes 7 and maps to character index
		// 6; an id outside 1..NumCharacters is refused.
		string numString = idString.Substring(idString.Length - 3).TrimStart(new char[] { '0' });
		int characterId;
		if (!int.TryParse(numString, out characterId))
			return false;

		if (characterId <= 0 || characterId > GameResources.Instance.NumCharacters)
			return false;

		int characterIndex = (characterId - 1);

		GameData.Instance.SetHasCharacter(characterIndex, true);

		Debug.LogFormat("ProcessPurchaseCharacter: '{0}'", characterId);

		return true;
	}

	bool IapManagerFromImpl.ProcessPurchaseCoin(string idString)
	{
		if (string.IsNullOrEmpty(idString))
			return false;

		// Uses the same scheme as characters but with one trailing digit; an id ending in 4 adds
		// GetCoinDatas[3], 14000 coins, to the saved coin count.
		string s = idString.Substring(0, idString.Length - 1);
		if (s != coinItemPrefix)
			return false;

		string numString = idString.Substring(idString.Length - 1).TrimStart(new char[] { '0' });
		int characterId;
		if (!int.TryParse(numString, out characterId))
			return false;

		if (characterId <= 0 || characterId > GameResources.Instance.NumCoinKinds)
			return false;

		int characterIndex = (characterId - 1);

		GameData.Instance.CoinCount += GetCoinDatas[characterIndex];

		Debug.LogFormat("ProcessPurchaseCoin: '{0}'", characterId);

        return true;
	}


    static readonly int coin1 = 1000;
	static readonly int coin2 = 2500;
	static readonly int coin3 = 6500;
	static readonly int coin4 = 14000;
	static readonly int coin5 = 22500;
	static readonly int coin6 = 50000;




	#endregion
}
