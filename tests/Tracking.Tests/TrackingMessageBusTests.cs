/*
 * xUnit tests for the static TrackingMessageBus fields and their Invoke methods. Each test class
 * derives from BusTest, which snapshots every public static field when xUnit constructs the test
 * instance and writes it back in Dispose, so tests may overwrite fields by plain assignment. The
 * tests check that each parameterless Invoke raises only its own field, that typed events pass
 * their arguments unchanged and in position, and how a raise behaves with no listeners, several
 * listeners, a throwing listener and a removal during the raise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tracking;
using Xunit;

// Every event field is static, so no two tests may raise events at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tracking.Tests
{
    /// <summary>
    /// Saves every event field before each test and puts it back after, so a test leaves the bus
    /// as it found it.
    /// </summary>
    public abstract class BusTest : IDisposable
    {
        /// <summary>
        /// Computed once and shared, so saved[i] and Fields[i] always name the same field even
        /// though reflection does not promise any field order.
        /// </summary>
        protected static readonly FieldInfo[] Fields = typeof(TrackingMessageBus).GetFields(BindingFlags.Public | BindingFlags.Static);
        /// <summary>
        /// Runs once per test instance; delegates are immutable, so keeping the reference is enough
        /// to restore the exact listener list.
        /// </summary>
        readonly object[] saved = Fields.Select(f => f.GetValue(null)).ToArray();

        public void Dispose()
        {
            for (int i = 0; i < Fields.Length; i++)
                Fields[i].SetValue(null, saved[i]);
        }
    }

    public class NoArgumentEventTests : BusTest
    {
        [Fact]
        public void EachInvokeRaisesItsOwnFieldOnceAndNoOther()
        {
            // Only fields of exactly type Action are taken; generic Action<T> fields are tested
            // separately.
            var fields = Fields.Where(f => f.FieldType == typeof(Action)).ToArray();
            // Pins the count of parameterless events, so adding or removing one fails here until
            // this number changes.
            Assert.Equal(47, fields.Length);
            var counts = new Dictionary<string, int>();
            foreach (var field in fields)
            {
                var name = field.Name;
                counts[name] = 0;
                // Assignment replaces any existing listeners, so only the counter runs; Dispose
                // restores them. The name local is captured per field, so each lambda bumps its
                // own key.
                field.SetValue(null, (Action)(() => counts[name]++));
            }

            foreach (var field in fields)
            {
                // Resets every counter so the check below sees only the current raise; the keys
                // are copied first so the loop does not enumerate the dictionary it writes to.
                foreach (var key in counts.Keys.ToList())
                    counts[key] = 0;
                // Relies on each field X having a parameterless method named "InvokeX"; if none
                // exists GetMethod returns null and the call throws, failing the test.
                typeof(TrackingMessageBus).GetMethod("Invoke" + field.Name, Type.EmptyTypes).Invoke(null, null);
                // For example, invoking InvokeUnlockAgentMechanic must leave UnlockAgentMechanic
                // at 1 and every other counter at 0.
                Assert.All(counts, c => Assert.Equal(c.Key == field.Name ? 1 : 0, c.Value));
            }
        }
    }

    public class CombatTests : BusTest
    {
        [Fact]
        public void DamageEnemyKilledAndLevelUpReachTheirListeners()
        {
            float damage = 0;
            IEnumerable<int> killed = null;
            int level = 0;
            // The start values (0, null, 0) differ from the raised ones, so the asserts prove each
            // listener actually ran.
            TrackingMessageBus.DamageDealt = d => damage = d;
            TrackingMessageBus.EnemyKilled = e => killed = e;
            TrackingMessageBus.LevelUp = l => level = l;
            var enemies = new List<int> { 2, 5 };

            TrackingMessageBus.InvokeDamageDealt(12.5f);
            TrackingMessageBus.InvokeEnemyKilled(enemies);
            TrackingMessageBus.InvokeLevelUp(9);

            Assert.Equal(12.5f, damage);
            // Same checks reference identity, so the listener must get the caller's list instance,
            // not a copy.
            Assert.Same(enemies, killed);
            Assert.Equal(9, level);
        }
    }

    public class CollectionTests : BusTest
    {
        [Fact]
        public void LootPickupAndResourceArriveUnchanged()
        {
            int loot = 0;
            // Starts at Any rather than Health so the assert can only pass if the listener set it.
            var pickup = ResourcePickupType.Any;
            (ResourcePickupType, float) resource = default;
            TrackingMessageBus.EnemyLootCollected = l => loot = l;
            TrackingMessageBus.PickupCollected = p => pickup = p;
            TrackingMessageBus.ResourceCollected = (t, v) => resource = (t, v);

            TrackingMessageBus.InvokeEnemyLootCollected(4);
            TrackingMessageBus.InvokePickupCollected(ResourcePickupType.Health);
            TrackingMessageBus.InvokeResourceCollected(ResourcePickupType.Currency, 7.5f);

            Assert.Equal(4, loot);
            Assert.Equal(ResourcePickupType.Health, pickup);
            Assert.Equal((ResourcePickupType.Currency, 7.5f), resource);
        }
    }

    public class MissionTests : BusTest
    {
        [Fact]
        public void MissionStartedAndClearedDeliverLevelHordeNightEliteInOrder()
        {
            var started = new List<(int, bool, bool, bool)>();
            var cleared = new List<(int, bool, bool, bool)>();
            TrackingMessageBus.MissionStarted = (l, h, n, e) => started.Add((l, h, n, e));
            TrackingMessageBus.MissionCleared = (l, h, n, e) => cleared.Add((l, h, n, e));

            // Between them the two raises tell every pair of flags apart.
            TrackingMessageBus.InvokeMissionStarted(3, true, false, false);
            TrackingMessageBus.InvokeMissionStarted(4, false, true, false);
            TrackingMessageBus.InvokeMissionCleared(5, true, false, false);
            TrackingMessageBus.InvokeMissionCleared(6, false, true, false);

            // Comparing whole lists also checks that listeners ran once per raise and in raise
            // order.
            Assert.Equal(new[] { (3, true, false, false), (4, false, true, false) }, started);
            Assert.Equal(new[] { (5, true, false, false), (6, false, true, false) }, cleared);
        }

        [Fact]
        public void SideMissionClearedDeliversSetupLocationTypeNightEliteInOrder()
        {
            (int, int, int, bool, bool) received = default;
            TrackingMessageBus.SideMissionCleared = (s, l, t, n, e) => received = (s, l, t, n, e);

            // Distinct values in every position, so swapping any two ints or the two flags changes
            // the tuple and fails the assert.
            TrackingMessageBus.InvokeSideMissionCleared(1, 2, 3, true, false);

            Assert.Equal((1, 2, 3, true, false), received);
        }
    }

    public class CurrencyTests : BusTest
    {
        [Fact]
        public void FollowupCurrencyDeliversTheAmount()
        {
            float amount = 0;
            TrackingMessageBus.FollowupCurrency = a => amount = a;

            TrackingMessageBus.InvokeFollowupCurrency(30.25f);

            Assert.Equal(30.25f, amount);
        }
    }

    public class RaiseRuleTests : BusTest
    {
        [Fact]
        public void RaisingWithNoSubscribersDoesNothing()
        {
            // Passes as long as the raise below does not throw on a null field.
            TrackingMessageBus.LevelUp = null;

            TrackingMessageBus.InvokeLevelUp(1);
        }

        [Fact]
        public void ListenersRunInSubscriptionOrder()
        {
            var calls = new List<string>();
            TrackingMessageBus.LevelUp = null;
            // Adding to null yields a single-listener delegate; the second += appends after it.
            TrackingMessageBus.LevelUp += _ => calls.Add("first");
            TrackingMessageBus.LevelUp += _ => calls.Add("second");

            TrackingMessageBus.InvokeLevelUp(1);

            Assert.Equal(new[] { "first", "second" }, calls);
        }

        [Fact]
        public void AThrowingListenerSkipsTheLaterOnesAndReachesTheCaller()
        {
            bool laterRan = false;
            var thrown = new InvalidOperationException();
            TrackingMessageBus.LevelUp = null;
            TrackingMessageBus.LevelUp += _ => throw thrown;
            TrackingMessageBus.LevelUp += _ => laterRan = true;

            // Same proves the original exception reaches the caller unwrapped.
            Assert.Same(thrown, Assert.Throws<InvalidOperationException>(() => TrackingMessageBus.InvokeLevelUp(1)));
            // The second listener must not run once the first throws.
            Assert.False(laterRan);
        }

        [Fact]
        public void AListenerRemovedDuringARaiseStillRunsForThatRaise()
        {
            bool removedRan = false;
            Action<int> removed = _ => removedRan = true;
            TrackingMessageBus.LevelUp = null;
            // The -= stores a new delegate in the field while the one already being invoked stays
            // unchanged, so the test expects removed to still run during this raise.
            TrackingMessageBus.LevelUp += _ => TrackingMessageBus.LevelUp -= removed;
            TrackingMessageBus.LevelUp += removed;

            TrackingMessageBus.InvokeLevelUp(1);

            Assert.True(removedRan);
        }
    }
}
