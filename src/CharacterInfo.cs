/*
 * Holds one character's data: item generation, a per-item bonus, a starting item effect and an
 * item time bonus. The name comes from the translation table by index. AbilitiesString builds the
 * description by turning each set field into a translated line and joining the lines with
 * newlines. The nested structs supply debug strings and the game-over bonus math.
 */
using UnityEngine;
using System;

public class CharacterInfo {

	public int index = 0;
	public int grade = 0;

	public string desc;

	public Texture texture = null;

	public ItemGenInfo itemGen;
	public BonusInfo bonusPerItem;
	public ItemType itemEffectOnStart;
	public int bonusItemTimePercent;

	public float gachaProb = 1;

	public static readonly CharacterInfo None = new CharacterInfo();

	public string name {
		get {
			// The key is 1-based and three digits: index 0 becomes "synetro/Char001".
			string key = string.Format("synetro/Char{0:000}", index + 1);
			return Translations.Instance.GetTextValue(key);
		}
	}

	public struct ItemGenInfo {
		public ItemType itemType;
		public int itemCount;
		public float timePeriod;
		public float timePeriodVar; // time varient
		/// <summary>
		/// Returns an empty string when no item type is set, so the character's ToString leaves
		/// that slot blank.
		/// </summary>
		public override string ToString() {
			if (itemType == ItemType.None) {
				return string.Empty;
			}
			return string.Format("ItemGen({0} x {1}, {2}s+{3}s)", itemType, itemCount, timePeriod, timePeriodVar);
		}
	}

	public struct BonusInfo {
		public ItemType itemType;
		public int coin;
		public int score;

		public int coinPercent;
		public int scorePercent;

		public override string ToString() {
			if (itemType == ItemType.None) {
				return string.Empty;
			}
			return string.Format("Bonus(for {0}, g={1}+{2}%, s={3}+{4}%)", itemType, coin, coinPercent, score, scorePercent);
		}

		/// <summary>
		/// Integer math truncates: a score of 1234 with 10 percent and a flat 50 gives 123 + 50 =
		/// 173.
		/// </summary>
		public int BonusScoreForGameOver(int curScore) {
			return curScore * scorePercent / 100 + score;
		}

		public int BonusCoinForGameOver(int curCoin) {
			return curCoin * coinPercent / 100 + coin;
		}
	}
		
	/// <summary>
	/// Only the percent is applied, and itemType is not used; 10 seconds at 20 percent gives 2.0,
	/// which is the extra time rather than the new total.
	/// </summary>
	public float BonusItemTimeFor(ItemType itemType, float curTime) {
		return curTime * (bonusItemTimePercent / 100.0f);
	}

	public override string ToString() {
		return string.Format("Char({0}, {1}, {2}, startItem={3}, itemTime+{4}%)",
			name, itemGen, bonusPerItem, itemEffectOnStart , bonusItemTimePercent);
	}

	public string AbilitiesString {
		get {
			Func<string, string> translate = Translations.Instance.GetTextValue;
			string ability = string.Empty;
			switch (itemGen.itemType) {
			case ItemType.None:
				break;
				
			case ItemType.SilverCoin:
				// A negative count selects a different description for silver coin generation.
				if (itemGen.itemCount < 0) {
					ability += translate("Ability.AllSilverCoinTimeToTime");
				} else {
					ability += translate("Ability.AdditionalSilverCoin");
				}
				break;
			case ItemType.GoldCoin:
				ability += translate("Ability.AdditionalGoldCoin");
				break;
			case ItemType.BigGoldCoin:
				ability += translate("Ability.GenBigCoin");
				break;
			// Generation types not listed above fall back to an untranslated label built from the
			// enum name.
			default:
				ability += "ItemGen:" + itemGen.itemType;
				break;
			}

			switch (bonusPerItem.itemType) {
			case ItemType.None:
				break;
			case ItemType.SilverCoin:
				if (bonusPerItem.score > 0) {
					// Each part after the first is preceded by a newline, so the text has no
					// leading or trailing break.
					if (ability.Length > 0) ability += "\n";
					ability += translate("Ability.BonusScoreForSilverCoin");
				}
				break;
			case ItemType.GoldCoin:
				if (bonusPerItem.score > 0) {
					if (ability.Length > 0) ability += "\n";
					ability += translate("Ability.BonusScoreForGoldCoin");
				}
				break;
			case ItemType.Page:
				if (bonusPerItem.coin > 0) {
					if (ability.Length > 0) ability += "\n";
					ability += translate("Ability.BonusCoinForEachPage");
				}
				if (bonusPerItem.score > 0) {
					if (ability.Length > 0) ability += "\n";
					ability += translate("Ability.BonusScoreForEachPage");
				}
				break;
			// For game-over bonuses only the percentages are described; flat coin and score values
			// add no line.
			case ItemType.GameOver:
				if (bonusPerItem.coinPercent > 0) {	
					if (ability.Length > 0) ability += "\n";
					ability += string.Format(translate("Ability.BonusCoinPer"), (bonusPerItem.coinPercent));
				}
				if (bonusPerItem.scorePercent > 0) {
					if (ability.Length > 0) ability += "\n";
					ability += string.Format(translate("Ability.BonusScorePer"), (bonusPerItem.scorePercent));
				}
				break;
			}

			// Any positive item time percent adds its own line, whatever the item types are.
			if (bonusItemTimePercent > 0) {
				if (ability.Length > 0) ability += "\n";
				ability += string.Format(translate("Ability.ExtendedItemTime"), (bonusItemTimePercent));
			}

			switch (itemEffectOnStart) {
			case ItemType.None:
				break;
			case ItemType.ShieldItem:
				if (ability.Length > 0) ability += "\n";
				ability += translate("Ability.Shield");
				break;
			default:
				if (ability.Length > 0) ability += "\n";
				ability += "ItemOnStart:" + itemEffectOnStart;
				break;
			}

			return ability;
		}
	}


}
