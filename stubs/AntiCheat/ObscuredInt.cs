// Stands in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept masked in memory
// (xor with a key picked per value) that converts to and from int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    [System.Serializable]
    public struct ObscuredInt
    {
        static readonly System.Random random = new System.Random();

        int currentCryptoKey;
        int hiddenValue;

        ObscuredInt(int value)
        {
            lock (random) currentCryptoKey = random.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue ^ value.currentCryptoKey;
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }
}
