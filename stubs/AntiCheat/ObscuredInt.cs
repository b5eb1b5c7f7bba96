// Stand-in for the Anti-Cheat Toolkit plug-in (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt): written from the project's calls.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Keeps the value XOR-masked with a random key of its own; both fields are serialized, so saved copies load back.
    [Serializable]
    public struct ObscuredInt
    {
        static readonly Random keys = new Random();

        int currentCryptoKey;
        int hiddenValue;

        ObscuredInt(int value)
        {
            lock (keys) currentCryptoKey = keys.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        int Value { get { return hiddenValue ^ currentCryptoKey; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt(value.Value - 1); }

        public override bool Equals(object obj)
        {
            return (obj is ObscuredInt o && o.Value == Value) || (obj is int i && i == Value);
        }

        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
