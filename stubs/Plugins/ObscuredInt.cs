// Stand-in for the anti-cheat plug-in's ObscuredInt type: an int kept obscured in memory, with a
// plain decoy copy; a decoy that no longer matches means the memory was changed from outside.
// Written from the game's use: assigning an int, reading it back and putting it in a string.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int key;
        int hidden;
        int fake;

        ObscuredInt(int value)
        {
            key = Random.Shared.Next(int.MinValue, int.MaxValue);
            hidden = value ^ key;
            fake = value;
        }

        int Value
        {
            get
            {
                int value = hidden ^ key;
                if (value != fake)
                    ObscuredCheatingDetector.Detected();
                return value;
            }
        }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);

        public static implicit operator int(ObscuredInt value) => value.Value;

        public override string ToString() => Value.ToString();
    }
}
