/*
 * Declares a run of card types, Card132 through Card210, each a public subclass of
 * GeneratedCardBase whose only member is an override of CardIndex returning the number in its own
 * name. Everything else these cards do comes from the base class. The subclasses add no fields,
 * state or constructors of their own. The 79 indices run from 132 to 210 without a gap or a
 * repeat, so each type reports one index and each index in that range belongs to one type.
 */
namespace RoundsCardRerollMod
{
/// <summary>
/// Card132 opens the range, and no type in this file reports an index below 132.
/// </summary>
public class Card132 : GeneratedCardBase
{
    /// <summary>
    /// CardIndex is expression-bodied with no backing field, so every read on every instance
    /// returns the literal 132. The value cannot differ between calls or between instances.
    /// </summary>
    protected override int CardIndex => 132;
}
/// <summary>
/// Like every class here, Card133 has only the implicit public parameterless constructor, so new
/// Card133() is the only way to build one, and it takes no arguments.
/// </summary>
public class Card133 : GeneratedCardBase
{
    protected override int CardIndex => 133;
}
public class Card134 : GeneratedCardBase
{
    protected override int CardIndex => 134;
}
public class Card135 : GeneratedCardBase
{
    protected override int CardIndex => 135;
}
public class Card136 : GeneratedCardBase
{
    protected override int CardIndex => 136;
}
public class Card137 : GeneratedCardBase
{
    protected override int CardIndex => 137;
}
public class Card138 : GeneratedCardBase
{
    protected override int CardIndex => 138;
}
public class Card139 : GeneratedCardBase
{
    protected override int CardIndex => 139;
}
public class Card140 : GeneratedCardBase
{
    protected override int CardIndex => 140;
}
/// <summary>
/// Each literal matches the suffix of its class name, so Card141 returns 141. Changing this one to
/// 142 would leave Card141 and Card142 reporting the same index, and they could no longer be told
/// apart by CardIndex.
/// </summary>
public class Card141 : GeneratedCardBase
{
    protected override int CardIndex => 141;
}
public class Card142 : GeneratedCardBase
{
    protected override int CardIndex => 142;
}
public class Card143 : GeneratedCardBase
{
    protected override int CardIndex => 143;
}
public class Card144 : GeneratedCardBase
{
    protected override int CardIndex => 144;
}
public class Card145 : GeneratedCardBase
{
    protected override int CardIndex => 145;
}
public class Card146 : GeneratedCardBase
{
    protected override int CardIndex => 146;
}
public class Card147 : GeneratedCardBase
{
    protected override int CardIndex => 147;
}
public class Card148 : GeneratedCardBase
{
    protected override int CardIndex => 148;
}
public class Card149 : GeneratedCardBase
{
    protected override int CardIndex => 149;
}
public class Card150 : GeneratedCardBase
{
    protected override int CardIndex => 150;
}
/// <summary>
/// The override is protected, so only GeneratedCardBase and types derived from it can read
/// CardIndex. Other code cannot reach it through these classes.
/// </summary>
public class Card151 : GeneratedCardBase
{
    protected override int CardIndex => 151;
}
public class Card152 : GeneratedCardBase
{
    protected override int CardIndex => 152;
}
public class Card153 : GeneratedCardBase
{
    protected override int CardIndex => 153;
}
public class Card154 : GeneratedCardBase
{
    protected override int CardIndex => 154;
}
public class Card155 : GeneratedCardBase
{
    protected override int CardIndex => 155;
}
public class Card156 : GeneratedCardBase
{
    protected override int CardIndex => 156;
}
public class Card157 : GeneratedCardBase
{
    protected override int CardIndex => 157;
}
public class Card158 : GeneratedCardBase
{
    protected override int CardIndex => 158;
}
public class Card159 : GeneratedCardBase
{
    protected override int CardIndex => 159;
}
public class Card160 : GeneratedCardBase
{
    protected override int CardIndex => 160;
}
/// <summary>
/// None of these classes is sealed or abstract, so each can be created directly or derived from,
/// and a further subclass could override CardIndex again.
/// </summary>
public class Card161 : GeneratedCardBase
{
    protected override int CardIndex => 161;
}
public class Card162 : GeneratedCardBase
{
    protected override int CardIndex => 162;
}
public class Card163 : GeneratedCardBase
{
    protected override int CardIndex => 163;
}
public class Card164 : GeneratedCardBase
{
    protected override int CardIndex => 164;
}
public class Card165 : GeneratedCardBase
{
    protected override int CardIndex => 165;
}
public class Card166 : GeneratedCardBase
{
    protected override int CardIndex => 166;
}
public class Card167 : GeneratedCardBase
{
    protected override int CardIndex => 167;
}
public class Card168 : GeneratedCardBase
{
    protected override int CardIndex => 168;
}
public class Card169 : GeneratedCardBase
{
    protected override int CardIndex => 169;
}
public class Card170 : GeneratedCardBase
{
    protected override int CardIndex => 170;
}
/// <summary>
/// Because each property uses the override keyword, GeneratedCardBase must declare CardIndex as a
/// virtual, abstract or override int property. Changing that base signature breaks every class here
/// at once.
/// </summary>
public class Card171 : GeneratedCardBase
{
    protected override int CardIndex => 171;
}
public class Card172 : GeneratedCardBase
{
    protected override int CardIndex => 172;
}
public class Card173 : GeneratedCardBase
{
    protected override int CardIndex => 173;
}
public class Card174 : GeneratedCardBase
{
    protected override int CardIndex => 174;
}
public class Card175 : GeneratedCardBase
{
    protected override int CardIndex => 175;
}
public class Card176 : GeneratedCardBase
{
    protected override int CardIndex => 176;
}
public class Card177 : GeneratedCardBase
{
    protected override int CardIndex => 177;
}
public class Card178 : GeneratedCardBase
{
    protected override int CardIndex => 178;
}
public class Card179 : GeneratedCardBase
{
    protected override int CardIndex => 179;
}
public class Card180 : GeneratedCardBase
{
    protected override int CardIndex => 180;
}
/// <summary>
/// Counting from Card132, Card181 is the fiftieth type: 181 − 132 + 1 = 50. The same sum for
/// Card210 gives the total of 79.
/// </summary>
public class Card181 : GeneratedCardBase
{
    protected override int CardIndex => 181;
}
public class Card182 : GeneratedCardBase
{
    protected override int CardIndex => 182;
}
public class Card183 : GeneratedCardBase
{
    protected override int CardIndex => 183;
}
public class Card184 : GeneratedCardBase
{
    protected override int CardIndex => 184;
}
public class Card185 : GeneratedCardBase
{
    protected override int CardIndex => 185;
}
public class Card186 : GeneratedCardBase
{
    protected override int CardIndex => 186;
}
public class Card187 : GeneratedCardBase
{
    protected override int CardIndex => 187;
}
public class Card188 : GeneratedCardBase
{
    protected override int CardIndex => 188;
}
public class Card189 : GeneratedCardBase
{
    protected override int CardIndex => 189;
}
public class Card190 : GeneratedCardBase
{
    protected override int CardIndex => 190;
}
public class Card191 : GeneratedCardBase
{
    protected override int CardIndex => 191;
}
public class Card192 : GeneratedCardBase
{
    protected override int CardIndex => 192;
}
public class Card193 : GeneratedCardBase
{
    protected override int CardIndex => 193;
}
public class Card194 : GeneratedCardBase
{
    protected override int CardIndex => 194;
}
public class Card195 : GeneratedCardBase
{
    protected override int CardIndex => 195;
}
public class Card196 : GeneratedCardBase
{
    protected override int CardIndex => 196;
}
public class Card197 : GeneratedCardBase
{
    protected override int CardIndex => 197;
}
public class Card198 : GeneratedCardBase
{
    protected override int CardIndex => 198;
}
public class Card199 : GeneratedCardBase
{
    protected override int CardIndex => 199;
}
public class Card200 : GeneratedCardBase
{
    protected override int CardIndex => 200;
}
public class Card201 : GeneratedCardBase
{
    protected override int CardIndex => 201;
}
public class Card202 : GeneratedCardBase
{
    protected override int CardIndex => 202;
}
public class Card203 : GeneratedCardBase
{
    protected override int CardIndex => 203;
}
public class Card204 : GeneratedCardBase
{
    protected override int CardIndex => 204;
}
public class Card205 : GeneratedCardBase
{
    protected override int CardIndex => 205;
}
public class Card206 : GeneratedCardBase
{
    protected override int CardIndex => 206;
}
public class Card207 : GeneratedCardBase
{
    protected override int CardIndex => 207;
}
public class Card208 : GeneratedCardBase
{
    protected override int CardIndex => 208;
}
public class Card209 : GeneratedCardBase
{
    protected override int CardIndex => 209;
}
/// <summary>
/// Card210 closes the range, and 210 is the highest index any type in this file reports.
/// </summary>
public class Card210 : GeneratedCardBase
{
    protected override int CardIndex => 210;
}
}
