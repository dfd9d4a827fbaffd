/*
 * Console demo of the tracking bus: it stores one listener per event signature in a local,
 * attaches each with +=, raises every event once with sample values so each listener prints its
 * arguments, then detaches them with -=.
 */
using System;
using System.Collections.Generic;
using Tracking;

// Subscribes listeners as a game's tracking code would, raises each event, then unsubscribes.
Action onMechanic = () => Console.WriteLine("UnlockAgentMechanic: unlocked");
Action<float> onDamage = damage => Console.WriteLine($"DamageDealt: {damage}");
// string.Join prints the ids as given, duplicates included, so the array below prints
// "EnemyKilled: 1, 3, 3".
Action<IEnumerable<int>> onKilled = types => Console.WriteLine($"EnemyKilled: {string.Join(", ", types)}");
Action<ResourcePickupType, float> onResource = (type, value) => Console.WriteLine($"ResourceCollected: {type} {value}");
Action<int, bool, bool, bool> onMission = (level, horde, night, elite) =>
    Console.WriteLine($"MissionStarted: level {level}, horde {horde}, night {night}, elite {elite}");
Action<int, int, int, bool, bool> onSideMission = (setup, location, locationType, night, elite) =>
    Console.WriteLine($"SideMissionCleared: setup {setup}, location {location}, locationType {locationType}, night {night}, elite {elite}");

// The listeners must be attached before the raises below, or nothing is printed.
TrackingMessageBus.UnlockAgentMechanic += onMechanic;
TrackingMessageBus.DamageDealt += onDamage;
TrackingMessageBus.EnemyKilled += onKilled;
TrackingMessageBus.ResourceCollected += onResource;
TrackingMessageBus.MissionStarted += onMission;
TrackingMessageBus.SideMissionCleared += onSideMission;

TrackingMessageBus.InvokeUnlockAgentMechanic();
TrackingMessageBus.InvokeDamageDealt(42.5f);
TrackingMessageBus.InvokeEnemyKilled(new[] { 1, 3, 3 });
TrackingMessageBus.InvokeResourceCollected(ResourcePickupType.Currency, 15f);
TrackingMessageBus.InvokeMissionStarted(4, true, false, true);
TrackingMessageBus.InvokeSideMissionCleared(0, 2, 1, true, false);

// Removal works only because the same delegate instances that were added are passed back; a new
// lambda here would not match and would stay subscribed.
TrackingMessageBus.UnlockAgentMechanic -= onMechanic;
TrackingMessageBus.DamageDealt -= onDamage;
TrackingMessageBus.EnemyKilled -= onKilled;
TrackingMessageBus.ResourceCollected -= onResource;
TrackingMessageBus.MissionStarted -= onMission;
TrackingMessageBus.SideMissionCleared -= onSideMission;
