using BepInEx;
using HarmonyLib;
using UnboundLib;
using UnboundLib.Cards;
using UnityEngine;

namespace RoundsCardRerollMod
{
    /// <summary>
    /// Each generated card type only fixes its index for GeneratedCardBase. Indexes run from 1 to
    /// 131 with no gaps or repeats, and the number in each class name matches its index. Both the
    /// card's data and whether it counts as ultra-rare are decided from this index, so changing a
    /// value changes which card a type becomes.
    /// </summary>
    public class Card001 : GeneratedCardBase { protected override int CardIndex { get { return 1; } } }
    public class Card002 : GeneratedCardBase { protected override int CardIndex { get { return 2; } } }
    public class Card003 : GeneratedCardBase { protected override int CardIndex { get { return 3; } } }
    public class Card004 : GeneratedCardBase { protected override int CardIndex { get { return 4; } } }
    public class Card005 : GeneratedCardBase { protected override int CardIndex { get { return 5; } } }
    public class Card006 : GeneratedCardBase { protected override int CardIndex { get { return 6; } } }
    public class Card007 : GeneratedCardBase { protected override int CardIndex { get { return 7; } } }
    public class Card008 : GeneratedCardBase { protected override int CardIndex { get { return 8; } } }
    public class Card009 : GeneratedCardBase { protected override int CardIndex { get { return 9; } } }
    public class Card010 : GeneratedCardBase { protected override int CardIndex { get { return 10; } } }
    public class Card011 : GeneratedCardBase { protected override int CardIndex { get { return 11; } } }
    public class Card012 : GeneratedCardBase { protected override int CardIndex { get { return 12; } } }
    public class Card013 : GeneratedCardBase { protected override int CardIndex { get { return 13; } } }
    public class Card014 : GeneratedCardBase { protected override int CardIndex { get { return 14; } } }
    public class Card015 : GeneratedCardBase { protected override int CardIndex { get { return 15; } } }
    public class Card016 : GeneratedCardBase { protected override int CardIndex { get { return 16; } } }
    public class Card017 : GeneratedCardBase { protected override int CardIndex { get { return 17; } } }
    public class Card018 : GeneratedCardBase { protected override int CardIndex { get { return 18; } } }
    public class Card019 : GeneratedCardBase { protected override int CardIndex { get { return 19; } } }
    public class Card020 : GeneratedCardBase { protected override int CardIndex { get { return 20; } } }
    public class Card021 : GeneratedCardBase { protected override int CardIndex { get { return 21; } } }
    public class Card022 : GeneratedCardBase { protected override int CardIndex { get { return 22; } } }
    public class Card023 : GeneratedCardBase { protected override int CardIndex { get { return 23; } } }
    public class Card024 : GeneratedCardBase { protected override int CardIndex { get { return 24; } } }
    public class Card025 : GeneratedCardBase { protected override int CardIndex { get { return 25; } } }
    public class Card026 : GeneratedCardBase { protected override int CardIndex { get { return 26; } } }
    public class Card027 : GeneratedCardBase { protected override int CardIndex { get { return 27; } } }
    public class Card028 : GeneratedCardBase { protected override int CardIndex { get { return 28; } } }
    public class Card029 : GeneratedCardBase { protected override int CardIndex { get { return 29; } } }
    public class Card030 : GeneratedCardBase { protected override int CardIndex { get { return 30; } } }
    public class Card031 : GeneratedCardBase { protected override int CardIndex { get { return 31; } } }
    public class Card032 : GeneratedCardBase { protected override int CardIndex { get { return 32; } } }
    public class Card033 : GeneratedCardBase { protected override int CardIndex { get { return 33; } } }
    public class Card034 : GeneratedCardBase { protected override int CardIndex { get { return 34; } } }
    public class Card035 : GeneratedCardBase { protected override int CardIndex { get { return 35; } } }
    public class Card036 : GeneratedCardBase { protected override int CardIndex { get { return 36; } } }
    public class Card037 : GeneratedCardBase { protected override int CardIndex { get { return 37; } } }
    public class Card038 : GeneratedCardBase { protected override int CardIndex { get { return 38; } } }
    public class Card039 : GeneratedCardBase { protected override int CardIndex { get { return 39; } } }
    public class Card040 : GeneratedCardBase { protected override int CardIndex { get { return 40; } } }
    public class Card041 : GeneratedCardBase { protected override int CardIndex { get { return 41; } } }
    public class Card042 : GeneratedCardBase { protected override int CardIndex { get { return 42; } } }
    public class Card043 : GeneratedCardBase { protected override int CardIndex { get { return 43; } } }
    public class Card044 : GeneratedCardBase { protected override int CardIndex { get { return 44; } } }
    public class Card045 : GeneratedCardBase { protected override int CardIndex { get { return 45; } } }
    public class Card046 : GeneratedCardBase { protected override int CardIndex { get { return 46; } } }
    public class Card047 : GeneratedCardBase { protected override int CardIndex { get { return 47; } } }
    public class Card048 : GeneratedCardBase { protected override int CardIndex { get { return 48; } } }
    public class Card049 : GeneratedCardBase { protected override int CardIndex { get { return 49; } } }
    public class Card050 : GeneratedCardBase { protected override int CardIndex { get { return 50; } } }
    public class Card051 : GeneratedCardBase { protected override int CardIndex { get { return 51; } } }
    public class Card052 : GeneratedCardBase { protected override int CardIndex { get { return 52; } } }
    public class Card053 : GeneratedCardBase { protected override int CardIndex { get { return 53; } } }
    public class Card054 : GeneratedCardBase { protected override int CardIndex { get { return 54; } } }
    public class Card055 : GeneratedCardBase { protected override int CardIndex { get { return 55; } } }
    public class Card056 : GeneratedCardBase { protected override int CardIndex { get { return 56; } } }
    public class Card057 : GeneratedCardBase { protected override int CardIndex { get { return 57; } } }
    public class Card058 : GeneratedCardBase { protected override int CardIndex { get { return 58; } } }
    public class Card059 : GeneratedCardBase { protected override int CardIndex { get { return 59; } } }
    public class Card060 : GeneratedCardBase { protected override int CardIndex { get { return 60; } } }
    public class Card061 : GeneratedCardBase { protected override int CardIndex { get { return 61; } } }
    public class Card062 : GeneratedCardBase { protected override int CardIndex { get { return 62; } } }
    public class Card063 : GeneratedCardBase { protected override int CardIndex { get { return 63; } } }
    public class Card064 : GeneratedCardBase { protected override int CardIndex { get { return 64; } } }
    public class Card065 : GeneratedCardBase { protected override int CardIndex { get { return 65; } } }
    public class Card066 : GeneratedCardBase { protected override int CardIndex { get { return 66; } } }
    public class Card067 : GeneratedCardBase { protected override int CardIndex { get { return 67; } } }
    public class Card068 : GeneratedCardBase { protected override int CardIndex { get { return 68; } } }
    public class Card069 : GeneratedCardBase { protected override int CardIndex { get { return 69; } } }
    public class Card070 : GeneratedCardBase { protected override int CardIndex { get { return 70; } } }
    public class Card071 : GeneratedCardBase { protected override int CardIndex { get { return 71; } } }
    public class Card072 : GeneratedCardBase { protected override int CardIndex { get { return 72; } } }
    public class Card073 : GeneratedCardBase { protected override int CardIndex { get { return 73; } } }
    public class Card074 : GeneratedCardBase { protected override int CardIndex { get { return 74; } } }
    public class Card075 : GeneratedCardBase { protected override int CardIndex { get { return 75; } } }
    public class Card076 : GeneratedCardBase { protected override int CardIndex { get { return 76; } } }
    public class Card077 : GeneratedCardBase { protected override int CardIndex { get { return 77; } } }
    public class Card078 : GeneratedCardBase { protected override int CardIndex { get { return 78; } } }
    public class Card079 : GeneratedCardBase { protected override int CardIndex { get { return 79; } } }
    public class Card080 : GeneratedCardBase { protected override int CardIndex { get { return 80; } } }
    public class Card081 : GeneratedCardBase { protected override int CardIndex { get { return 81; } } }
    public class Card082 : GeneratedCardBase { protected override int CardIndex { get { return 82; } } }
    public class Card083 : GeneratedCardBase { protected override int CardIndex { get { return 83; } } }
    public class Card084 : GeneratedCardBase { protected override int CardIndex { get { return 84; } } }
    public class Card085 : GeneratedCardBase { protected override int CardIndex { get { return 85; } } }
    public class Card086 : GeneratedCardBase { protected override int CardIndex { get { return 86; } } }
    public class Card087 : GeneratedCardBase { protected override int CardIndex { get { return 87; } } }
    public class Card088 : GeneratedCardBase { protected override int CardIndex { get { return 88; } } }
    public class Card089 : GeneratedCardBase { protected override int CardIndex { get { return 89; } } }
    public class Card090 : GeneratedCardBase { protected override int CardIndex { get { return 90; } } }
    public class Card091 : GeneratedCardBase { protected override int CardIndex { get { return 91; } } }
    public class Card092 : GeneratedCardBase { protected override int CardIndex { get { return 92; } } }
    public class Card093 : GeneratedCardBase { protected override int CardIndex { get { return 93; } } }
    public class Card094 : GeneratedCardBase { protected override int CardIndex { get { return 94; } } }
    public class Card095 : GeneratedCardBase { protected override int CardIndex { get { return 95; } } }
    public class Card096 : GeneratedCardBase { protected override int CardIndex { get { return 96; } } }
    public class Card097 : GeneratedCardBase { protected override int CardIndex { get { return 97; } } }
    public class Card098 : GeneratedCardBase { protected override int CardIndex { get { return 98; } } }
    public class Card099 : GeneratedCardBase { protected override int CardIndex { get { return 99; } } }
    public class Card100 : GeneratedCardBase { protected override int CardIndex { get { return 100; } } }
    public class Card101 : GeneratedCardBase { protected override int CardIndex { get { return 101; } } }
    public class Card102 : GeneratedCardBase { protected override int CardIndex { get { return 102; } } }
    public class Card103 : GeneratedCardBase { protected override int CardIndex { get { return 103; } } }
    public class Card104 : GeneratedCardBase { protected override int CardIndex { get { return 104; } } }
    public class Card105 : GeneratedCardBase { protected override int CardIndex { get { return 105; } } }
    public class Card106 : GeneratedCardBase { protected override int CardIndex { get { return 106; } } }
    public class Card107 : GeneratedCardBase { protected override int CardIndex { get { return 107; } } }
    public class Card108 : GeneratedCardBase { protected override int CardIndex { get { return 108; } } }
    public class Card109 : GeneratedCardBase { protected override int CardIndex { get { return 109; } } }
    public class Card110 : GeneratedCardBase { protected override int CardIndex { get { return 110; } } }
    public class Card111 : GeneratedCardBase { protected override int CardIndex { get { return 111; } } }
    public class Card112 : GeneratedCardBase { protected override int CardIndex { get { return 112; } } }
    public class Card113 : GeneratedCardBase { protected override int CardIndex { get { return 113; } } }
    public class Card114 : GeneratedCardBase { protected override int CardIndex { get { return 114; } } }
    public class Card115 : GeneratedCardBase { protected override int CardIndex { get { return 115; } } }
    public class Card116 : GeneratedCardBase { protected override int CardIndex { get { return 116; } } }
    public class Card117 : GeneratedCardBase { protected override int CardIndex { get { return 117; } } }
    public class Card118 : GeneratedCardBase { protected override int CardIndex { get { return 118; } } }
    public class Card119 : GeneratedCardBase { protected override int CardIndex { get { return 119; } } }
    public class Card120 : GeneratedCardBase { protected override int CardIndex { get { return 120; } } }
    public class Card121 : GeneratedCardBase { protected override int CardIndex { get { return 121; } } }
    public class Card122 : GeneratedCardBase { protected override int CardIndex { get { return 122; } } }
    public class Card123 : GeneratedCardBase { protected override int CardIndex { get { return 123; } } }
    public class Card124 : GeneratedCardBase { protected override int CardIndex { get { return 124; } } }
    public class Card125 : GeneratedCardBase { protected override int CardIndex { get { return 125; } } }
    public class Card126 : GeneratedCardBase { protected override int CardIndex { get { return 126; } } }
    public class Card127 : GeneratedCardBase { protected override int CardIndex { get { return 127; } } }
    public class Card128 : GeneratedCardBase { protected override int CardIndex { get { return 128; } } }
    public class Card129 : GeneratedCardBase { protected override int CardIndex { get { return 129; } } }
    public class Card130 : GeneratedCardBase { protected override int CardIndex { get { return 130; } } }
    /// <summary>
    /// Last generated type. New types must continue the numbering from 132 so every index stays
    /// unique.
    /// </summary>
    public class Card131 : GeneratedCardBase { protected override int CardIndex { get { return 131; } } }
}
