/*
 * Counts the special block powers a player has collected and, after each block, applies every
 * power with a nonzero count to that player's gun, stats, health and velocity, or to nearby
 * enemies. A Harmony postfix on the block routine finds the tracker component on the blocking
 * player's object and calls Trigger, so powers act only after Register has been called on that
 * component. Game fields that the code does not reach directly are read and written by name
 * through ReadField and WriteField. A second postfix redraws a card draw up to 40 times, so cards
 * that CardAvailabilityGate marks as ultra rare rarely survive.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace RoundsCardRerollMod
{
    /// <summary>
    /// Each counter holds how many times Register was called with the matching mode, and Trigger
    /// uses it to scale that power's strength.
    /// </summary>
    internal sealed class BlockPowerTracker : MonoBehaviour
    {
        private int _aegisField;
        private int _shockRing;
        private int _reloadCache;
        private int _medicPulse;
        private int _warpStepBlock;
        private int _gravityBubble;
        private int _mirrorShell;
        private int _ghostScreen;
        private int _siegeReserve;
        private int _shrapnelGuard;
        private int _overhealDrive;
        private int _novaBrake;
        private int _forceWall;
        private int _ricochetWard;
        private int _phaseBattery;

        /// <summary>
        /// Mode values without a case are ignored, and registering the same mode twice raises that
        /// power's scaling.
        /// </summary>
        public void Register(SpecialMode special)
        {
            switch (special)
            {
                case SpecialMode.AegisField: _aegisField += 1; break;
                case SpecialMode.ShockRing: _shockRing += 1; break;
                case SpecialMode.ReloadCache: _reloadCache += 1; break;
                case SpecialMode.MedicPulse: _medicPulse += 1; break;
                case SpecialMode.WarpStepBlock: _warpStepBlock += 1; break;
                case SpecialMode.GravityBubble: _gravityBubble += 1; break;
                case SpecialMode.MirrorShell: _mirrorShell += 1; break;
                case SpecialMode.GhostScreen: _ghostScreen += 1; break;
                case SpecialMode.SiegeReserve: _siegeReserve += 1; break;
                case SpecialMode.ShrapnelGuard: _shrapnelGuard += 1; break;
                case SpecialMode.OverhealDrive: _overhealDrive += 1; break;
                case SpecialMode.NovaBrake: _novaBrake += 1; break;
                case SpecialMode.ForceWall: _forceWall += 1; break;
                case SpecialMode.RicochetWard: _ricochetWard += 1; break;
                case SpecialMode.PhaseBattery: _phaseBattery += 1; break;
            }
        }

        /// <summary>
        /// Most powers raise a value to a floor with Mathf.Max and never lower it, so repeated
        /// blocks do not stack them. Heals, pulses, pushes, ammo refills and the reload multiplier
        /// act again on every block. Where several powers set the same gun field, the highest floor
        /// wins whatever the order.
        /// </summary>
        public void Trigger(Block block)
        {
            // Reading before the null check still works, because ReadField returns null for a null
            // target.
            var data = ReadField<CharacterData>(block, "data");
            if (block == null || data == null) return;

            var player = data.player;
            var gun = data.weaponHandler != null ? data.weaponHandler.gun : null;
            // A null gun or a missing field gives null ammo, which turns off only the two ammo
            // refills.
            var ammo = ReadField<GunAmmo>(gun, "gunAmmo");
            var stats = data.stats;
            var health = data.healthHandler;
            var velocity = data.playerVel;

            if (_aegisField > 0 && gun != null)
            {
                // With 3 stacks the size floor is 1.18 + 0.24 = 1.42.
                gun.projectileSize = Mathf.Max(gun.projectileSize, 1.18f + 0.08f * _aegisField);
                gun.explodeNearEnemyRange = Mathf.Max(gun.explodeNearEnemyRange, 0.22f + 0.08f * _aegisField);
                gun.explodeNearEnemyDamage = Mathf.Max(gun.explodeNearEnemyDamage, 0.12f + 0.05f * _aegisField);
                // Integer division: one stack adds no reflects, 3 stacks give a floor of 1, and 8
                // or more reach the cap of 4.
                gun.reflects = Mathf.Max(gun.reflects, Mathf.Min(4, _aegisField / 2));
            }

            if (_shockRing > 0)
            {
                PulseNearby(player, 3.2f + 0.4f * _shockRing, 12f * _shockRing, 16f + 4f * _shockRing);
            }

            if (_reloadCache > 0 && gun != null && ammo != null)
            {
                WriteField(ammo, "currentAmmo", ammo.maxAmmo);
                // This multiplies again on every block. At 10 stacks each block scales the reload
                // by about 0.737, so a 2 second reload falls to about 1.47 and keeps shrinking
                // down to the 0.12 floor.
                gun.reloadTime = Mathf.Max(0.12f, gun.reloadTime * Mathf.Pow(0.97f, _reloadCache));
            }

            if (_medicPulse > 0 && health != null)
            {
                health.Heal(14f * _medicPulse);
            }

            if (_warpStepBlock > 0 && velocity != null)
            {
                // Without an aim direction the push goes right for team 0 and left for any other
                // team. With 2 stacks it is 22 along the direction plus 5 upward.
                var dir = data.aimDirection.sqrMagnitude > 0.001f
                    ? ((Vector2)data.aimDirection).normalized
                    : new Vector2(player.teamID == 0 ? 1f : -1f, 0f);
                AddVelocity(velocity, dir * (14f + 4f * _warpStepBlock) + Vector2.up * (3f + _warpStepBlock));
            }

            if (_gravityBubble > 0 && stats != null)
            {
                // Gravity gets a cap rather than a floor: one stack lowers it to at most 0.86, and
                // from 10 stacks the cap stays at 0.5.
                stats.gravity = Mathf.Min(stats.gravity, Mathf.Max(0.5f, 0.9f - 0.04f * _gravityBubble));
                stats.movementSpeed = Mathf.Max(stats.movementSpeed, 1.08f + 0.05f * _gravityBubble);
            }

            if (_mirrorShell > 0 && gun != null)
            {
                gun.reflects = Mathf.Max(gun.reflects, Mathf.Min(6, 1 + _mirrorShell));
                gun.projectileSpeed = Mathf.Max(gun.projectileSpeed, 1.06f + 0.06f * _mirrorShell);
            }

            if (_ghostScreen > 0 && gun != null)
            {
                gun.ignoreWalls = true;
                // Integer division: 1 stack gives 1 portal, while 2 or 3 stacks give 2.
                gun.bulletPortal = Mathf.Max(gun.bulletPortal, 1 + _ghostScreen / 2);
            }

            if (_siegeReserve > 0 && gun != null)
            {
                gun.explodeNearEnemyRange = Mathf.Max(gun.explodeNearEnemyRange, 0.4f + 0.14f * _siegeReserve);
                gun.explodeNearEnemyDamage = Mathf.Max(gun.explodeNearEnemyDamage, 0.20f + 0.08f * _siegeReserve);
                gun.projectileSize = Mathf.Max(gun.projectileSize, 1.08f + 0.05f * _siegeReserve);
            }

            if (_shrapnelGuard > 0 && gun != null)
            {
                // The count floor is one more than the stack count, and the clamp also pulls any
                // count above 6, including one set elsewhere, down to 6.
                gun.numberOfProjectiles = Mathf.Clamp(Mathf.Max(gun.numberOfProjectiles, 1 + _shrapnelGuard), 1, 6);
                gun.projectileSize = Mathf.Max(gun.projectileSize, 1.04f + 0.02f * _shrapnelGuard);
            }

            if (_overhealDrive > 0 && stats != null && health != null)
            {
                // This raises the health stat to a floor, separately from the 10 per stack that
                // Heal restores.
                stats.health = Mathf.Max(stats.health, 1.06f + 0.05f * _overhealDrive);
                health.Heal(10f * _overhealDrive);
            }

            if (_novaBrake > 0)
            {
                // Compared with ShockRing this pulse deals less damage but pushes harder: 2 stacks
                // give radius 3.7, damage 16 and force 30.
                PulseNearby(player, 3.0f + 0.35f * _novaBrake, 8f * _novaBrake, 20f + 5f * _novaBrake);
            }

            if (_forceWall > 0 && gun != null)
            {
                gun.projectileSize = Mathf.Max(gun.projectileSize, 1.30f + 0.08f * _forceWall);
                gun.explodeNearEnemyRange = Mathf.Max(gun.explodeNearEnemyRange, 0.30f + 0.08f * _forceWall);
                gun.projectileSpeed = Mathf.Max(gun.projectileSpeed, 0.92f);
            }

            if (_ricochetWard > 0 && gun != null)
            {
                // From 5 stacks the reflect floor sits at its cap of 7.
                gun.reflects = Mathf.Max(gun.reflects, Mathf.Min(7, 2 + _ricochetWard));
                gun.explodeNearEnemyDamage = Mathf.Max(gun.explodeNearEnemyDamage, 0.14f + 0.05f * _ricochetWard);
            }

            if (_phaseBattery > 0 && gun != null && ammo != null)
            {
                gun.ignoreWalls = true;
                gun.bulletPortal = Mathf.Max(gun.bulletPortal, 1 + _phaseBattery);
                WriteField(ammo, "currentAmmo", ammo.maxAmmo);
            }
        }

        /// <summary>
        /// Damages and pushes each living player on another team within the radius, measured in 2D
        /// between transform positions, and scans every Player in the scene on each call.
        /// </summary>
        private static void PulseNearby(Player source, float radius, float damage, float force)
        {
            if (source == null) return;
            var origin = source.transform.position;
            foreach (var other in UnityEngine.Object.FindObjectsOfType<Player>())
            {
                if (other == null || other == source || other.teamID == source.teamID) continue;
                if (other.data == null || other.data.dead) continue;
                var offset = (Vector2)(other.transform.position - origin);
                if (offset.magnitude > radius) continue;

                // A target at the same spot as the source has no direction, so it is hit and
                // pushed straight up.
                var dir = offset.sqrMagnitude > 0.001f ? offset.normalized : Vector2.up;
                // The damage vector points away from the source and is as long as the damage, as
                // the game's damage call expects.
                other.data.healthHandler.CallTakeDamage(dir * damage, other.transform.position, source.gameObject, source, false);
                if (other.data.playerVel != null)
                {
                    AddVelocity(other.data.playerVel, dir * force);
                }
            }
        }

        /// <summary>
        /// If the field is missing, ReadField gives zero and WriteField does nothing, so the push
        /// is dropped.
        /// </summary>
        private static void AddVelocity(PlayerVelocity velocity, Vector2 add)
        {
            var current = ReadField<Vector2>(velocity, "velocity");
            WriteField(velocity, "velocity", current + add);
        }

        /// <summary>
        /// Returns default(T) when the target is null, when the runtime type has no such field, or
        /// when the value is not a T. Callers treat that default as absent.
        /// </summary>
        internal static T ReadField<T>(object target, string name)
        {
            if (target == null) return default(T);
            var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null) return default(T);
            var value = field.GetValue(target);
            return value is T ? (T)value : default(T);
        }

        /// <summary>
        /// Does nothing for a null target or a missing field. FieldInfo.SetValue throws if the
        /// value does not fit the field's type.
        /// </summary>
        private static void WriteField(object target, string name, object value)
        {
            if (target == null) return;
            var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) field.SetValue(target, value);
        }
    }

    [HarmonyPatch(typeof(Block), "DoBlockAtPosition")]
    internal static class BlockPowerPatch
    {
        /// <summary>
        /// Players without a tracker component are skipped, so powers apply only to players that
        /// have one.
        /// </summary>
        private static void Postfix(Block __instance)
        {
            var data = BlockPowerTracker.ReadField<CharacterData>(__instance, "data");
            var player = data != null ? data.player : null;
            if (player == null) return;
            var tracker = player.gameObject.GetComponent<BlockPowerTracker>();
            if (tracker != null) tracker.Trigger(__instance);
        }
    }

    [HarmonyPatch(typeof(CardChoice), "GetRanomCard")]
    internal static class UltraRareRollPatch
    {
        /// <summary>
        /// The chance, at each check, that an ultra rare card may stay.
        /// </summary>
        private const float UltraRareKeepChance = 0.0015f;
        private static readonly MethodInfo GetRandomCardMethod = AccessTools.Method(typeof(CardChoice), "GetRanomCard");
        /// <summary>
        /// Set while the postfix redraws through reflection, because that call runs this same
        /// postfix and would otherwise recurse.
        /// </summary>
        private static bool _suppress;

        private static void Postfix(CardChoice __instance, ref GameObject __result)
        {
            if (_suppress || __result == null)
            {
                return;
            }

            if (!CardAvailabilityGate.TryGetGeneratedIndex(__result, out var generatedIndex)
                || !CardAvailabilityGate.IsUltraRareIndex(generatedIndex))
            {
                return;
            }

            if (UnityEngine.Random.value <= UltraRareKeepChance)
            {
                return;
            }

            // A candidate that is not ultra rare replaces the result at once, while an ultra rare
            // candidate gets the same small chance. If all 40 attempts are null or rejected, the
            // original ultra rare card is kept.
            for (var attempt = 0; attempt < 40; attempt++)
            {
                _suppress = true;
                // If the method lookup failed, the null-conditional skips Invoke, so candidate is
                // null and every attempt is used up.
                var candidate = GetRandomCardMethod?.Invoke(__instance, null) as GameObject;
                _suppress = false;
                if (candidate == null)
                {
                    continue;
                }

                if (!CardAvailabilityGate.TryGetGeneratedIndex(candidate, out var candidateIndex)
                    || !CardAvailabilityGate.IsUltraRareIndex(candidateIndex))
                {
                    __result = candidate;
                    return;
                }

                if (UnityEngine.Random.value <= UltraRareKeepChance)
                {
                    __result = candidate;
                    return;
                }
            }
        }
    }
}
