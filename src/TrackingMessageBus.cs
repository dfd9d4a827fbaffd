/*
 * A static event hub in which any code can raise a game event without knowing who listens. Each
 * public static Action field is a multicast delegate: listeners attach with += and detach with -=,
 * and the matching Invoke method raises it. When no listener is attached the field is null, and
 * the Invoke call does nothing. Listeners run synchronously on the caller's thread in the order
 * they were added, and an exception in one skips the rest and reaches the Invoke caller. The
 * fields are public, so any code can also replace every listener with = or raise an event directly
 * without its Invoke method.
 */
using System;
using System.Collections.Generic;

namespace Tracking
{
    /// <summary>
    /// Holds no instance state; every member is static, so subscriptions last for the life of the
    /// process until removed with -=.
    /// </summary>
    public class TrackingMessageBus
    {
        /// <summary>
        /// Parameterless events: the event itself is the whole message, so a listener learns which
        /// agent was involved only from which field it subscribed to.
        /// </summary>
        public static Action PlayWithAgentSoldier;
        public static Action UnlockAgentMechanic;
        public static Action UnlockAgentGunner;
        public static Action UnlockAgentTechnician;
        public static Action UnlockAgentSniper;
        public static Action UnlockAgentEngineer;
        public static Action UnlockAgentGunfighter;
        public static Action UnlockAgentCommander;
        public static Action UnlockAgentArtillery;
        public static Action UnlockAgentGuard;

        /// <summary>
        /// Parameterless unlock events, one field per augment, raised by the matching
        /// InvokeUnlockAug method.
        /// </summary>
        public static Action UnlockAugGatlingGun;
        public static Action UnlockAugRazorBlade;
        public static Action UnlockAugPlasmaCannon;
        public static Action UnlockAugSatelliteBomb;
        public static Action UnlockAugIonBarrier;
        public static Action UnlockAugCyberBurst;
        public static Action UnlockAugPhotonBlaster;
        public static Action UnlockAugLaserOrb;
        public static Action UnlockAugLightningGauntlet;
        public static Action UnlockAugMissileRain;

        /// <summary>
        /// More parameterless augment unlock events, each raised by its own InvokeUnlockAug method
        /// like the group above.
        /// </summary>
        public static Action UnlockAugProjectileSpeed;
        public static Action UnlockAugMaxHealth;
        public static Action UnlockAugCooldown;
        public static Action UnlockAugMoveSpeed;
        public static Action UnlockAugPickupRange;
        public static Action UnlockAugXpMultiplier;
        public static Action UnlockAugCurrencyMultiplier;
        public static Action UnlockAugKnockback;
        public static Action UnlockAugRegeneration;
        public static Action UnlockAugDamage;
        public static Action UnlockAugDmgReduction;
        public static Action UnlockAugDuration;
        public static Action UnlockAugGetHitChance;
        public static Action UnlockAugCritChance;
        public static Action UnlockAugAOE;

        /// <summary>
        /// Parameterless skill unlock events; each has its own InvokeUnlockSkill method.
        /// </summary>
        public static Action UnlockSkillEnemyOneHitChance;
        public static Action UnlockSkillEnemySpeedReduction;
        public static Action UnlockSkillExtraDraftOptionChance;
        public static Action UnlockSkillHealthPackDropChance;
        public static Action UnlockSkillRedraft;
        public static Action UnlockSkillRevive;

        /// <summary>
        /// Parameterless ultimate unlock events, each with its own InvokeUnlockUltimate method.
        /// </summary>
        public static Action UnlockUltimateOverdrive;
        public static Action UnlockUltimateBarrage;
        public static Action UnlockUltimateFlameGrenade;

        /// <summary>
        /// Carries the damage amount as a float exactly as passed to InvokeDamageDealt, with no
        /// rounding or range check.
        /// </summary>
        public static Action<float> DamageDealt; // Damage
        /// <summary>
        /// The same sequence object is handed to every listener; if it is lazily built, each
        /// listener that enumerates it runs it again.
        /// </summary>
        public static Action<IEnumerable<int>> EnemyKilled; // EnemyType
        public static Action<int> LevelUp; // LevelIndex

        /// <summary>
        /// Carries an int loot type unchanged from InvokeEnemyLootCollected.
        /// </summary>
        public static Action<int> EnemyLootCollected;
        public static Action<ResourcePickupType> PickupCollected;
        /// <summary>
        /// Pairs the pickup kind with a float amount, so a listener can filter on the kind before
        /// using the value.
        /// </summary>
        public static Action<ResourcePickupType, float> ResourceCollected;
        /// <summary>
        /// The three bools come in the order hordeMode, nightMode, eliteMode, as
        /// InvokeMissionStarted passes them; listeners must match that order by position.
        /// </summary>
        public static Action<int, bool, bool, bool> MissionStarted; // LevelIndex
        /// <summary>
        /// Same signature and argument order as MissionStarted, so one handler can be attached to
        /// both.
        /// </summary>
        public static Action<int, bool, bool, bool> MissionCleared; // LevelIndex
        /// <summary>
        /// Arguments in order: setup, location, locationType, nightMode, eliteMode; unlike the main
        /// mission events there is no horde flag.
        /// </summary>
        public static Action<int, int, int, bool, bool> SideMissionCleared; // SetupSlotIndex
        /// <summary>
        /// Carries a float amount unchanged from InvokeFollowupCurrency.
        /// </summary>
        public static Action<float> FollowupCurrency;

        public static Action UpgradeSkillsGear_1;
        public static Action UpgradeSkillsGear_2;
        /// <summary>
        /// Parameterless; which stats get reset is up to each listener.
        /// </summary>
        public static Action ResetStats;

        /// <summary>
        /// Each Invoke method below follows one pattern: raise its event with the given arguments,
        /// and do nothing when no listener is attached.
        /// </summary>
        public static void InvokePlayWithAgentSoldier()
        {
            // The ?. operator reads the field once, so a listener removed on another thread
            // between the check and the call cannot cause a NullReferenceException.
            PlayWithAgentSoldier?.Invoke();
        }

        public static void InvokeUnlockAgentMechanic()
        {
            UnlockAgentMechanic?.Invoke();
        }

        public static void InvokeUnlockAgentGunner()
        {
            UnlockAgentGunner?.Invoke();
        }

        public static void InvokeUnlockAgentTechnician()
        {
            UnlockAgentTechnician?.Invoke();
        }

        public static void InvokeUnlockAgentSniper()
        {
            UnlockAgentSniper?.Invoke();
        }

        public static void InvokeUnlockAgentEngineer()
        {
            UnlockAgentEngineer?.Invoke();
        }

        public static void InvokeUnlockAgentGunfighter()
        {
            UnlockAgentGunfighter?.Invoke();
        }

        public static void InvokeUnlockAgentCommander()
        {
            UnlockAgentCommander?.Invoke();
        }

        public static void InvokeUnlockAgentArtillery()
        {
            UnlockAgentArtillery?.Invoke();
        }

        public static void InvokeUnlockAgentGuard()
        {
            UnlockAgentGuard?.Invoke();
        }

        public static void InvokeUnlockAugGatlingGun()
        {
            UnlockAugGatlingGun?.Invoke();
        }

        public static void InvokeUnlockAugRazorBlade()
        {
            UnlockAugRazorBlade?.Invoke();
        }

        public static void InvokeUnlockAugPlasmaCannon()
        {
            UnlockAugPlasmaCannon?.Invoke();
        }

        public static void InvokeUnlockAugSatelliteBomb()
        {
            UnlockAugSatelliteBomb?.Invoke();
        }

        public static void InvokeUnlockAugIonBarrier()
        {
            UnlockAugIonBarrier?.Invoke();
        }

        public static void InvokeUnlockAugCyberBurst()
        {
            UnlockAugCyberBurst?.Invoke();
        }

        public static void InvokeUnlockAugPhotonBlaster()
        {
            UnlockAugPhotonBlaster?.Invoke();
        }

        public static void InvokeUnlockAugLaserOrb()
        {
            UnlockAugLaserOrb?.Invoke();
        }

        public static void InvokeUnlockAugLightningGauntlet()
        {
            UnlockAugLightningGauntlet?.Invoke();
        }

        public static void InvokeUnlockAugMissileRain()
        {
            UnlockAugMissileRain?.Invoke();
        }

        public static void InvokeUnlockAugProjectileSpeed()
        {
            UnlockAugProjectileSpeed?.Invoke();
        }

        public static void InvokeUnlockAugMaxHealth()
        {
            UnlockAugMaxHealth?.Invoke();
        }

        public static void InvokeUnlockAugCooldown()
        {
            UnlockAugCooldown?.Invoke();
        }

        public static void InvokeUnlockAugMoveSpeed()
        {
            UnlockAugMoveSpeed?.Invoke();
        }

        public static void InvokeUnlockAugPickupRange()
        {
            UnlockAugPickupRange?.Invoke();
        }

        public static void InvokeUnlockAugXpMultiplier()
        {
            UnlockAugXpMultiplier?.Invoke();
        }

        public static void InvokeUnlockAugCurrencyMultiplier()
        {
            UnlockAugCurrencyMultiplier?.Invoke();
        }

        public static void InvokeUnlockAugKnockback()
        {
            UnlockAugKnockback?.Invoke();
        }

        public static void InvokeUnlockAugRegeneration()
        {
            UnlockAugRegeneration?.Invoke();
        }

        public static void InvokeUnlockAugDamage()
        {
            UnlockAugDamage?.Invoke();
        }

        public static void InvokeUnlockAugDmgReduction()
        {
            UnlockAugDmgReduction?.Invoke();
        }

        public static void InvokeUnlockAugDuration()
        {
            UnlockAugDuration?.Invoke();
        }

        public static void InvokeUnlockAugGetHitChance()
        {
            UnlockAugGetHitChance?.Invoke();
        }

        public static void InvokeUnlockAugCritChance()
        {
            UnlockAugCritChance?.Invoke();
        }

        public static void InvokeUnlockAugAOE()
        {
            UnlockAugAOE?.Invoke();
        }

        public static void InvokeUnlockSkillEnemyOneHitChance()
        {
            UnlockSkillEnemyOneHitChance?.Invoke();
        }

        public static void InvokeUnlockSkillEnemySpeedReduction()
        {
            UnlockSkillEnemySpeedReduction?.Invoke();
        }

        public static void InvokeUnlockSkillExtraDraftOptionChance()
        {
            UnlockSkillExtraDraftOptionChance?.Invoke();
        }

        public static void InvokeUnlockSkillHealthPackDropChance()
        {
            UnlockSkillHealthPackDropChance?.Invoke();
        }

        public static void InvokeUnlockSkillRedraft()
        {
            UnlockSkillRedraft?.Invoke();
        }

        public static void InvokeUnlockSkillRevive()
        {
            UnlockSkillRevive?.Invoke();
        }

        public static void InvokeUnlockUltimateOverdrive()
        {
            UnlockUltimateOverdrive?.Invoke();
        }

        public static void InvokeUnlockUltimateBarrage()
        {
            UnlockUltimateBarrage?.Invoke();
        }

        public static void InvokeUnlockUltimateFlameGrenade()
        {
            UnlockUltimateFlameGrenade?.Invoke();
        }

        /// <summary>
        /// Passes the value straight through; a negative or NaN damage reaches every listener
        /// unchanged.
        /// </summary>
        public static void InvokeDamageDealt(float damage)
        {
            DamageDealt?.Invoke(damage);
        }

        /// <summary>
        /// enemyType is not checked, so a null sequence reaches listeners as null.
        /// </summary>
        public static void InvokeEnemyKilled(IEnumerable<int> enemyType)
        {
            EnemyKilled?.Invoke(enemyType);
        }

        public static void InvokeLevelUp(int newLevel)
        {
            LevelUp?.Invoke(newLevel);
        }

        public static void InvokeEnemyLootCollected(int enemyLootType)
        {
            EnemyLootCollected?.Invoke(enemyLootType);
        }

        public static void InvokePickupCollected(ResourcePickupType pickupType)
        {
            PickupCollected?.Invoke(pickupType);
        }

        /// <summary>
        /// Raises only ResourceCollected; PickupCollected is a separate event with its own Invoke
        /// method and is not raised here.
        /// </summary>
        public static void InvokeResourceCollected(ResourcePickupType pickupType, float value)
        {
            ResourceCollected?.Invoke(pickupType, value);
        }

        /// <summary>
        /// For example, InvokeMissionStarted(3, false, true, false) gives each listener level 3
        /// with only nightMode set.
        /// </summary>
        public static void InvokeMissionStarted(int level, bool hordeMode, bool nightMode, bool eliteMode)
        {
            MissionStarted?.Invoke(level, hordeMode, nightMode, eliteMode);
        }

        public static void InvokeMissionCleared(int level, bool hordeMode, bool nightMode, bool eliteMode)
        {
            MissionCleared?.Invoke(level, hordeMode, nightMode, eliteMode);
        }

        /// <summary>
        /// Forwards all five values in the same order they are received, with no checking of
        /// ranges.
        /// </summary>
        public static void InvokeSideMissionCleared(int setup, int location, int locationType, bool nightMode, bool eliteMode)
        {
            SideMissionCleared?.Invoke(setup, location, locationType, nightMode, eliteMode);
        }

        public static void InvokeFollowupCurrency(float amount)
        {
            // The amount is forwarded unchanged, including zero or negative values.
            FollowupCurrency?.Invoke(amount);
        }

        public static void InvokeUpgradeSkillsGear_1()
        {
            // Raises only UpgradeSkillsGear_1; UpgradeSkillsGear_2 is a separate event with its
            // own Invoke method.
            UpgradeSkillsGear_1?.Invoke();
        }

        public static void InvokeUpgradeSkillsGear_2()
        {
            UpgradeSkillsGear_2?.Invoke();
        }

        public static void InvokeResetStats()
        {
            // Listeners attached to ResetStats stay subscribed after it fires; raising it removes
            // no handlers.
            ResetStats?.Invoke();
        }
    }

    /// <summary>
    /// With no explicit values the members are 0, 1 and 2, so Any is also the default value of an
    /// unset ResourcePickupType.
    /// </summary>
    public enum ResourcePickupType
    {
        Any,
        Currency,
        Health
    }
}
