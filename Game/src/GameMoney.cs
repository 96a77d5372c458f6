/*
 * A serializable pair of chip and gold amounts with value equality, arithmetic and a
 * classification into chip-only, gold-only or mixed.
 */
using System;
using UnityEngine;

[Serializable]
public struct GameMoney {
    public int chip;
    public int gold;

    /// <summary>
    /// gold defaults to 0, so GameMoney(5) means five chips.
    /// </summary>
    public GameMoney(int chip, int gold = 0) {
        this.chip = chip;
        this.gold = gold;
    }

    public static GameMoney zero = new GameMoney(0, 0);

    /// <summary>
    /// True when at least one of the two amounts is nonzero; false only for zero.
    /// </summary>
    public bool degenerated { get { return !(chip == 0 && gold == 0); } }

    /// <summary>
    /// True unless both amounts are nonzero, so zero also counts as single-valued.
    /// </summary>
    public bool singleValue { get { return !(chip != 0 && gold != 0); } }

    /// <summary>
    /// Sums both fields regardless of type: (3, 4) gives 7, which ToString uses only for
    /// single-type values.
    /// </summary>
    public int amount { get { return chip + gold; } }

    public MoneyType moneyType {
        get {
            if (chip != 0 && gold != 0) {
                return MoneyType.MULTIPLE;
            } else if (chip != 0) {
                return MoneyType.CHIP;
            } else {
                // Zero money also lands here and reports GOLD, so GameMoney.zero prints as
                // "gold0".
                return MoneyType.GOLD;
            }
        }
    }

    public enum MoneyType {
        CHIP, GOLD, MULTIPLE
    }

    public override bool Equals(object obj) {
        if (ReferenceEquals(obj, null)) { return false; }
        if (obj.GetType() != GetType()) { return false; }
        // Equality is field-wise, and GetHashCode mixes the same two fields, so equal values hash
        // alike.
        return this == (GameMoney)obj;
    }

    public override int GetHashCode() {
        unchecked {
            int hash = 17;
            hash = hash * 23 + chip.GetHashCode();
            hash = hash * 23 + gold.GetHashCode();
            return hash;
        }
    }

    public override string ToString() {
        switch (moneyType) {
            case MoneyType.CHIP:
                return "chip" + amount;
            case MoneyType.GOLD:
                return "gold" + amount;
            case MoneyType.MULTIPLE:
                return string.Format("chip{0} gold{1}", chip, gold);
            default:
                throw new Exception("Should never here.");
        }
    }

    public static GameMoney operator *(GameMoney m, int times) {
        return new GameMoney(m.chip * times, m.gold * times);
    }

    public static GameMoney operator *(GameMoney m, float times) {
        // Each field is scaled and truncated toward zero separately: (10, 3) * 1.5f gives (15, 4).
        return new GameMoney((int)(m.chip * times), (int)(m.gold * times));
    }

    public static GameMoney operator +(GameMoney m1, GameMoney m2) {
        return new GameMoney(m1.chip + m2.chip, m1.gold + m2.gold);
    }

    public static bool operator ==(GameMoney m1, GameMoney m2) {
        return m1.chip == m2.chip && m1.gold == m2.gold;
    }

    public static bool operator !=(GameMoney m1, GameMoney m2) {
        return m1.chip != m2.chip || m1.gold != m2.gold;
    }
}
