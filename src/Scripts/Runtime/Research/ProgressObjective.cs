/*
 * Objective counted up toward targetAmount. IncrementProgress clamps at the target, so a status of
 * 4 of 5 plus 3 gives 5, and ResetProgress sets zero. Both write Status, so each change is saved
 * and announced.
 */
using UnityEngine;

namespace Research
{
    public abstract class ProgressObjective : Objective
    {
        [SerializeField] public bool resetEveryMission;

        [SerializeField] protected int targetAmount = 1;

        public int TargetAmount => targetAmount;
        public float Progress => (float)Status / TargetAmount;

        public virtual void IncrementProgress(int addValue = 1)
        {
            Status = Mathf.Min(Status + addValue, TargetAmount);
        }

        public virtual void ResetProgress()
        {
            Status = 0;
        }

        public override string ProgressString => $"({Status}/{TargetAmount})";
        public override bool Completed => Status >= TargetAmount;
    }
}
