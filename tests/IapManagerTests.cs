/*
 * Checks the store: how product ids are formed, which products are on sale, and that coins or
 * characters are given only for a paid purchase with an id that parses. PayForTesting turns
 * payment in the stub store on. isCharacterPurchase, set before Instance is first used, adds the
 * character products.
 */
using UnityEngine.Purchasing;
using Xunit;

public class IapManagerTests : GameTest
{
	[Fact]
	public void ProductIdsNameCharactersByThreeDigitsAndCoinPacksByOne()
	{
		// Character ids are zero-padded to three digits, so 7 becomes 007.
		Assert.Equal("character_007", IapManager.CharacterProductId(7));
		Assert.Equal("character_123", IapManager.CharacterProductId(123));
		Assert.EndsWith(".coin3", IapManager.CoinProductId(3));

		// Only the six coin packs are on sale, in order.
		var iap = IapManager.Instance;
		Assert.True(iap.IsInitialized);
		Assert.True(iap.ProductFromId(IapManager.CoinProductId(1)).IsValid);
		Assert.True(iap.ProductFromId(IapManager.CoinProductId(6)).IsValid);
		// Coin packs run from 1 to 6. Without the flag, which the base constructor clears,
		// character products are not on sale.
		Assert.False(iap.ProductFromId(IapManager.CoinProductId(7)).IsValid);
		Assert.False(iap.ProductFromId(IapManager.CharacterProductId(2)).IsValid);
	}

	[Fact]
	public void OnlyAPaidPurchaseGivesItsCoins()
	{
		var iap = IapManager.Instance;
		iap.BuyProduct(IapManager.CoinProductId(3));
		Assert.Equal(0, GameData.Instance.CoinCount);
		// Without payment the purchase is declined and logged, and no coins are given.
		Assert.Contains(log, l => l.Contains("declined"));

		StandardPurchasingModule.PayForTesting = true;
		iap.BuyProduct(IapManager.CoinProductId(3));
		// Pack 3 gives 6500 coins, and pack 6 then adds 50000 for 56500. An unknown id adds
		// nothing.
		Assert.Equal(6500, GameData.Instance.CoinCount);
		iap.BuyProduct(IapManager.CoinProductId(6));
		Assert.Equal(56500, GameData.Instance.CoinCount);
		iap.BuyProduct("unknown");
		Assert.Equal(56500, GameData.Instance.CoinCount);
	}

	[Fact]
	public void CharacterPurchasesGiveTheCharacterAndBadIdsGiveNothing()
	{
		IapManager.isCharacterPurchase = true;
		StandardPurchasingModule.PayForTesting = true;
		var iap = IapManager.Instance;
		// The first character is never sold.
		Assert.False(iap.ProductFromId(IapManager.CharacterProductId(1)).IsValid);
		Assert.True(iap.ProductFromId(IapManager.CharacterProductId(30)).IsValid);
		iap.BuyProduct(IapManager.CharacterProductId(5));
		// Product numbers are one above character indexes: product 005 gives index 4. So 030 is
		// index 29, and 001 would be the always-owned index 0.
		Assert.True(GameData.Instance.HasCharacter(4));

		// The cast reaches the purchase processors directly, without going through the store.
		var from = (IapManagerFromImpl)iap;
		// Out-of-range, zero, wrong-prefix and empty ids all return false and give nothing.
		Assert.False(from.ProcessPurchaseCharacter("character_031"));
		Assert.False(from.ProcessPurchaseCharacter("character_000"));
		Assert.False(from.ProcessPurchaseCharacter("figure_005"));
		Assert.False(from.ProcessPurchaseCharacter(""));
		Assert.False(from.ProcessPurchaseCoin(IapManager.CoinProductId(7)));
		Assert.False(from.ProcessPurchaseCoin(IapManager.CoinProductId(0)));
		Assert.False(from.ProcessPurchaseCoin("x.coin1"));
		Assert.False(from.ProcessPurchaseCoin(IapManager.CharacterProductId(5)));
		Assert.Equal(0, GameData.Instance.CoinCount);
		// The two owned characters are index 0 and the bought index 4.
		Assert.Equal(2, GameData.Instance.GetNumCharactersOwn());
	}
}
