/*
 * Base class for assignment objectives stored as assets. Status is keyed by the asset's name in
 * PlayerPreferences.objectives, so objectives with the same name share one value. Every write
 * announces an assignment status update. Subclasses define completion, type and progress text.
 */
using Core.Loading;
using UnityEngine;
using UnityEngine.Localization;

namespace Research
{
    public abstract class Objective : ScriptableObject
    {
        [SerializeField] public LocalizedString description;
        [SerializeField] public Sprite sprite;

        public abstract ObjectiveType Type { get; }
        public abstract bool Completed { get; }
        
        public virtual bool ShowInGame => true;

        public virtual int Status
        {
            get => PlayerPreferences.objectives[name];
            set
            {
                PlayerPreferences.objectives[name] = value;
                AssignmentMessageBus.InvokeOnUpdateAssignmentStatus();
            }
        }

        public virtual string GetProgressString(bool isInGame) => !ShowProgressInGameOnly || isInGame ? ProgressString : "";
        public virtual string ProgressString => "";
        public virtual bool ShowProgressInGameOnly => false;
    }
}
