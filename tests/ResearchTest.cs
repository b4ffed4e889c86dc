/*
 * Base class for the research tests. xUnit creates a new instance for each test, so the
 * constructor resets the static save state and event subscribers before every test, and parallel
 * runs are switched off because that state is shared. The helpers build named assets by reflection
 * and make Unity's Awake and OnDestroy calls on the tracking handler.
 */
using System;
using System.Reflection;
using Core.Loading;
using Core.Messaging;
using Pawn.Effects.Abilities;
using Research;
using Tracking;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Research.Tests
{
    // PlayerPreferences and the buses are static: each test starts with them empty.
    public abstract class ResearchTest
    {
        private const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        protected ResearchTest()
        {
            // The collections are cleared in place; they are not value types, so the loop below
            // skips them.
            PlayerPreferences.activeAssignments.Clear();
            PlayerPreferences.submittedAssignments.Clear();
            PlayerPreferences.objectives.Clear();
            // GetFields() without flags returns the public static fields, so every bool goes back
            // to false and currentAgent to 0.
            foreach (var field in typeof(PlayerPreferences).GetFields())
                if (field.FieldType.IsValueType)
                    field.SetValue(null, Activator.CreateInstance(field.FieldType));

            // Nulls every static delegate field, private event backing fields included, so
            // handlers from earlier tests, such as a handler never destroyed, cannot react.
            foreach (var bus in new[] { typeof(AssignmentMessageBus), typeof(TrackingMessageBus), typeof(MessageBus), typeof(GameplayMessageBus), typeof(AbilityController) })
                foreach (var field in bus.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(null, null);
        }

        /// <summary>
        /// Sets fields by name; a misspelt name throws NullReferenceException from SetValue.
        /// </summary>
        protected static T Asset<T>(string name, params (string field, object value)[] fields) where T : ScriptableObject, new()
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            foreach (var (field, value) in fields)
                typeof(T).GetField(field, Fields).SetValue(asset, value);
            return asset;
        }

        protected static Assignment NewAssignment(string name, params Objective[] objectives)
        {
            var assignment = Asset<Assignment>(name);
            assignment.objectives.AddRange(objectives);
            return assignment;
        }

        /// <summary>
        /// The slot count is written to maxActiveAssignmentSlots.
        /// </summary>
        protected static AssignmentHolder Holder(int slots, params Assignment[] assignments)
        {
            var holder = Asset<AssignmentHolder>("AssignmentHolder", ("maxActiveAssignmentSlots", slots));
            holder.allAssignments.AddRange(assignments);
            return holder;
        }

        // Unity calls the component's private Awake and OnDestroy.
        protected static AssignmentTrackingHandler Wake(AssignmentHolder holder)
        {
            var handler = new AssignmentTrackingHandler();
            // Set before Awake, as Unity would have it.
            typeof(AssignmentTrackingHandler).GetField("assignmentHolder", Fields).SetValue(handler, holder);
            typeof(AssignmentTrackingHandler).GetMethod("Awake", Fields).Invoke(handler, null);
            return handler;
        }

        protected static void Destroy(AssignmentTrackingHandler handler) =>
            typeof(AssignmentTrackingHandler).GetMethod("OnDestroy", Fields).Invoke(handler, null);

        // Accepts one assignment of these objectives and wakes a handler that tracks it.
        protected static AssignmentTrackingHandler Track(params Objective[] objectives)
        {
            // The assignment is accepted before Wake, so its objectives are already active when
            // the handler starts.
            var assignment = NewAssignment("Tracked", objectives);
            var holder = Holder(1, assignment);
            holder.AcceptAssignment(assignment);
            return Wake(holder);
        }
    }
}
