// Stand-in for the Anti-Cheat Toolkit plug-in (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool): written from the project's calls.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Keeps the value XOR-masked with a random key of its own; both fields are serialized, so saved copies load back.
    [Serializable]
    public struct ObscuredBool
    {
        static readonly Random keys = new Random();

        int currentCryptoKey;
        int hiddenValue;

        ObscuredBool(bool value)
        {
            lock (keys) currentCryptoKey = keys.Next(1, int.MaxValue);
            hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
        }

        bool Value { get { return (hiddenValue ^ currentCryptoKey) != 0; } }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }

        public override bool Equals(object obj)
        {
            return (obj is ObscuredBool o && o.Value == Value) || (obj is bool b && b == Value);
        }

        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
