/*
 * Static, in-memory save state that the research code shares: the names of active and submitted
 * assignments, objective progress stored by objective name, the current agent's id, and one flag
 * per unlockable reward. The test base class clears the lists and resets every value-type field
 * before each test, because nothing here is per instance.
 */
using System.Collections.Generic;

namespace Core.Loading
{
    public static class PlayerPreferences
    {
        /// <summary>
        /// Holds names, not assets; the holder rebuilds its active assignments by looking these
        /// names up, and it logs and skips a name it cannot find.
        /// </summary>
        public static List<string> activeAssignments = new List<string>();
        public static List<string> submittedAssignments = new List<string>();
        /// <summary>
        /// Keyed by objective name, so two objectives with the same name share one status.
        /// </summary>
        public static ObjectiveStatuses objectives = new ObjectiveStatuses();
        /// <summary>
        /// Compared with Agent.id: only objectives for this agent, or for no agent, count levels
        /// and victories.
        /// </summary>
        public static int currentAgent;

        /// <summary>
        /// Set when an assignment whose name names this reward is submitted, for example
        /// Augmentations_GatlingGun.
        /// </summary>
        public static bool isAugUnlockedGatlingGun;
        public static bool isAugUnlockedRazorBlade;
        public static bool isAugUnlockedPlasmaCannon;
        public static bool isAugUnlockedSatelliteBomb;
        public static bool isAugUnlockedIonBarrier;
        public static bool isAugUnlockedCyberBurst;
        public static bool isAugUnlockedPhotonBlaster;
        public static bool isAugUnlockedLaserOrb;
        public static bool isAugUnlockedLightningGauntlet;
        public static bool isAugUnlockedMissileRain;
        public static bool isAugUnlockedProjectileSpeed;
        public static bool isAugUnlockedCooldown;
        public static bool isAugUnlockedMoveSpeed;
        public static bool isAugUnlockedPickupRange;
        public static bool isAugUnlockedXpMultiplier;
        public static bool isAugUnlockedCurrencyMultiplier;
        public static bool isAugUnlockedKnockback;
        public static bool isAugUnlockedRegeneration;
        public static bool isAugUnlockedDamage;
        public static bool isAugUnlockedDmgReduction;
        public static bool isAugUnlockedDuration;
        public static bool isAugUnlockedGetHitChance;
        public static bool isAugUnlockedCritChance;
        public static bool isAugUnlockedAOE;
        public static bool isAugUnlockedMaxHealth;
        public static bool isWeaponUnlockedMissileRain;
        public static bool isWeaponUnlockedPhotonBlaster;
        public static bool isWeaponUnlockedCyberBurst;
        public static bool isModuleUnlockedAOE;
        public static bool isModuleUnlockedCritChance;
        public static bool isModuleUnlockedCurrencyMultiplier;
        public static bool isModuleUnlockedGetHitChance;
        public static bool isModuleUnlockedKnockback;
        public static bool isModuleUnlockedPickupRange;
        public static bool isModuleUnlockedRegeneration;
        public static bool isModuleUnlockedXpMultiplier;
        public static bool isSkillUnlockedEnemyOneHitChance;
        public static bool isSkillUnlockedEnemySpeedReduction;
        public static bool isSkillUnlockedExtraDraftOptionChance;
        public static bool isSkillUnlockedHealthPackDropChance;
        public static bool isSkillUnlockedRedraft;
        public static bool isSkillUnlockedRevive;
        public static bool isUltimateUnlockedBarrageFire;
        public static bool isUltimateUnlockedFlameGrenade;
        public static bool isUltimateUnlockedOverdrive;

        /// <summary>
        /// The indexer hides Dictionary's own. Reading a missing name gives 0 instead of throwing
        /// KeyNotFoundException, and writing adds or overwrites. This holds only through an
        /// ObjectiveStatuses reference; through a Dictionary&lt;string, int&gt; reference the base
        /// indexer still throws.
        /// </summary>
        public class ObjectiveStatuses : Dictionary<string, int>
        {
            public new int this[string objectiveName]
            {
                get => TryGetValue(objectiveName, out var status) ? status : 0;
                set => base[objectiveName] = value;
            }
        }
    }
}
