/*
 * Keeps assignment objectives in step with gameplay events. Awake attaches one handler per event
 * to static events on several message buses, and OnDestroy detaches the same set. Each handler
 * pulls the active objectives of its kind from assignmentHolder and filters them against the event
 * data. It copies the matches into a list, then raises their progress or sets their Status. Status
 * writes go through Objective, which stores the value in PlayerPreferences.objectives and
 * announces an update, so progress outlives this component. Scene loading resets per-mission
 * progress, and submitting an assignment sets the unlock flags tied to its name.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Loading;
using Core.Messaging;
using Pawn.Agents;
using Pawn.Effects.Abilities;
using Research.ConcreteObjectives;
using Tracking;
using UnityEngine;

namespace Research
{
    public class AssignmentTrackingHandler : MonoBehaviour
    {
        /// <summary>
        /// Supplies the active objectives. Each query property below reads ActiveObjectives again
        /// on every enumeration, so its result follows the holder's current state.
        /// </summary>
        [SerializeField] private AssignmentHolder assignmentHolder;

        /// <summary>
        /// Each filter selects by the Type value and then casts with as, so an objective is handled
        /// only if it reports the Type of its own class.
        /// </summary>
        private IEnumerable<AbilityLevelObjective> AbilityLevelObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.AbilityLevel).Select(x => x as AbilityLevelObjective);
        /// <summary>
        /// Unlike the other filters, this one tests the runtime class. It therefore covers every
        /// ProgressObjective subclass, such as pickup and resource objectives, whatever their Type.
        /// </summary>
        private IEnumerable<ProgressObjective> ProgressObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x is ProgressObjective).Select(x => x as ProgressObjective);
        private IEnumerable<EnemyLootObjective> EnemyLootObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.EnemyLoot).Select(x => x as EnemyLootObjective);
        private IEnumerable<CollectPickupsObjective> CollectPickupsObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.CollectPickups).Select(x => x as CollectPickupsObjective);
        private IEnumerable<CollectResourceObjective> CollectResourceObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.CollectResource).Select(x => x as CollectResourceObjective);
        private IEnumerable<CompleteMissionsObjective> CompleteMissionsObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.CompleteMissions).Select(x => x as CompleteMissionsObjective);
        private IEnumerable<AgentVictoryObjective> AgentVictoryObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.AgentVictory).Select(x => x as AgentVictoryObjective);
        private IEnumerable<AgentLevelObjective> AgentLevelObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.AgentLevel).Select(x => x as AgentLevelObjective);
        private IEnumerable<TerminateObjective> TerminateObjectives =>
            assignmentHolder.ActiveObjectives.Where(x => x.Type == ObjectiveType.Terminate).Select(x => x as TerminateObjective);

        /// <summary>
        /// Subscribing in Awake starts tracking as soon as the component loads, even while the
        /// component itself is disabled.
        /// </summary>
        private void Awake()
        {
            SubscribeEvents();
        }

        /// <summary>
        /// The events are static, so without this step they would keep calling a destroyed
        /// component's handlers and keep it referenced.
        /// </summary>
        private void OnDestroy()
        {
            UnsubscribeEvents();
        }

        private void HandleAbilityLevelObjectives(AbilityController.AbilityControllerData abilities)
        {
            // The matches are copied into a list before any Status write. The loop then runs over
            // the objectives found at this moment, even if the update announcement changes the
            // active set.
            var matches = new List<AbilityLevelObjective>();
            matches.AddRange(AbilityLevelObjectives);

            foreach (var objective in matches)
            {
                // The objective's ability is looked up by its asset name. When it is found, Status
                // takes the ability's current level, and the objective's setter ignores values
                // below the stored one.
                if (abilities.CheckForAbilityName(objective.Ability.name, out var ability))
                    objective.Status = ability.level;
            }
        }
        
        private void HandleEnemyLootObjectives(int enemyLootType)
        {
            
            var matches = new List<EnemyLootObjective>();
            // The loot type arrives as an int and is compared with the objective's enum value cast
            // to int.
            matches.AddRange(EnemyLootObjectives.Where(x => (int)x.enemyLootType == enemyLootType));

            foreach (var objective in matches)
            {
                objective.IncrementProgress();
            }
        }

        private void HandleCollectPickupsObjectives(ResourcePickupType resourcePickupType)
        {
            var matches = new List<CollectPickupsObjective>();
            // An objective set to All counts every pickup; any other objective counts only its own
            // type, one step per pickup.
            matches.AddRange(CollectPickupsObjectives.Where(x => x.resourceType == ResourcePickupType.All || x.resourceType == resourcePickupType));

            foreach (var objective in matches)
            {
                objective.IncrementProgress();
            }
        }
        
        private void HandleCollectResourceObjectives(ResourcePickupType resourceType, float value)
        {
            var matches = new List<CollectResourceObjective>();
            // Objectives set to All are excluded here, so a resource objective gains progress only
            // if it names one type.
            matches.AddRange(CollectResourceObjectives.Where(x => x.resourceType != ResourcePickupType.All && x.resourceType == resourceType));

            foreach (var objective in matches)
            {
                // The amount is truncated toward zero, so 2.9 adds 2 and any value under 1 adds
                // nothing. IncrementProgress then clamps the result at the target.
                objective.IncrementProgress((int)value);
            }
        }
        
        /// <summary>
        /// Advances each active mission-count objective whose mission and mode requirements are met
        /// by the cleared mission.
        /// </summary>
        private void HandleCompleteMissionsObjectives(int level, bool hordeMode, bool nightMode, bool eliteMode)
        {
            var matches = new List<CompleteMissionsObjective>();
            matches.AddRange(CompleteMissionsObjectives);

            foreach (var objective in matches)
            {
                // MissionId.Any matches every level; otherwise the enum's int value must equal the
                // cleared level.
                var matchMission = objective.mission == MissionId.Any || (int)objective.mission == level;
                // Each mode flag on the objective is a requirement, not an exclusion: false
                // accepts any mission and true needs that mode. For example, nightMode true with
                // hordeMode false matches a night horde mission but not a plain day mission.
                var matchHorde = !objective.hordeMode || hordeMode;
                var matchNight = !objective.nightMode || nightMode;
                var matchElite = !objective.eliteMode || eliteMode;
                
                if(matchMission && matchHorde && matchNight && matchElite)
                    objective.IncrementProgress();
            }
        }
        
        private void HandleAgentVictoryObjectives(int level, bool hordeMode, bool nightMode, bool eliteMode)
        {
            var matches = new List<AgentVictoryObjective>();
            // An objective matches when its agent id equals the agent currently set in
            // PlayerPreferences.
            matches.AddRange(AgentVictoryObjectives.Where(x => x.agent.id == PlayerPreferences.currentAgent));

            foreach (var objective in matches)
            {
                // Writing 1 completes the objective, since AgentVictoryObjective counts any Status
                // above zero; later victories write 1 again.
                objective.Status = 1;
            }
        }

        /// <summary>
        /// Receives the tags of a killed enemy as ints. One kill can carry several tags.
        /// </summary>
        private void HandleTerminateObjectives(IEnumerable<int> enemyTags)
        {
            var matches = new List<TerminateObjective>();
            // An objective advances by one per kill if its single tag is among the enemy's tags.
            matches.AddRange(TerminateObjectives.Where(x => enemyTags.Contains((int)x.enemyTag)));

            foreach (var objective in matches)
            {
                objective.IncrementProgress();
            }
        }
        
        private void HandleAgentLevelObjectives(int newLevel)
        {
            var matches = new List<AgentLevelObjective>();
            // An objective with no agent accepts level-ups of any agent; otherwise its agent must
            // be the current one.
            matches.AddRange(AgentLevelObjectives.Where(x => x.agent == null || x.agent.id == PlayerPreferences.currentAgent));

            foreach (var objective in matches)
            {
                // The AgentLevelObjective setter keeps the maximum, so a newLevel below the stored
                // value leaves progress unchanged.
                objective.Status = newLevel;
            }
        }
        
        /// <summary>
        /// Runs when a scene starts loading and sets per-mission objectives back to zero before the
        /// next mission.
        /// </summary>
        private void HandleSceneLoading()
        {
            var matches = new List<ProgressObjective>();
            // Completed objectives are skipped, so their progress, and with it their completion,
            // is kept.
            matches.AddRange(ProgressObjectives.Where(x => x.resetEveryMission && !x.Completed));

            foreach (var objective in matches)
            {
                objective.ResetProgress();
            }
        }
        
        /// <summary>
        /// Maps the submitted assignment's asset name to the unlock it grants. Names not listed
        /// here change nothing.
        /// </summary>
        private void HandleAssignmentSubmission(Assignment assignment)
        {
            // Matching uses exact, case-sensitive strings, so an assignment asset whose name
            // differs from these cases unlocks nothing.
            switch (assignment.name)
            {
                // Augmentation cases raise the TrackingMessageBus message before setting the
                // PlayerPreferences flag, so listeners run while the flag is still unset.
                case "Augmentations_GatlingGun":
                    TrackingMessageBus.InvokeUnlockAugGatlingGun();
                    PlayerPreferences.isAugUnlockedGatlingGun = true;
                    break;
                case "Augmentations_RazorBlade":
                    TrackingMessageBus.InvokeUnlockAugRazorBlade();
                    PlayerPreferences.isAugUnlockedRazorBlade = true;
                    break;
                case "Augmentations_PlasmaCannon":
                    TrackingMessageBus.InvokeUnlockAugPlasmaCannon();
                    PlayerPreferences.isAugUnlockedPlasmaCannon = true;
                    break;
                case "Augmentations_SatelliteBomb":
                    TrackingMessageBus.InvokeUnlockAugSatelliteBomb();
                    PlayerPreferences.isAugUnlockedSatelliteBomb = true;
                    break;
                case "Augmentations_IonBarrier":
                    TrackingMessageBus.InvokeUnlockAugIonBarrier();
                    PlayerPreferences.isAugUnlockedIonBarrier = true;
                    break;
                case "Augmentations_CyberBurst":
                    TrackingMessageBus.InvokeUnlockAugCyberBurst();
                    PlayerPreferences.isAugUnlockedCyberBurst = true;
                    break;
                case "Augmentations_PhotonBlaster":
                    TrackingMessageBus.InvokeUnlockAugPhotonBlaster();
                    PlayerPreferences.isAugUnlockedPhotonBlaster = true;
                    break;
                case "Augmentations_LaserOrb":
                    TrackingMessageBus.InvokeUnlockAugLaserOrb();
                    PlayerPreferences.isAugUnlockedLaserOrb = true;
                    break;
                case "Augmentations_LightningGauntlet":
                    TrackingMessageBus.InvokeUnlockAugLightningGauntlet();
                    PlayerPreferences.isAugUnlockedLightningGauntlet = true;
                    break;
                case "Augmentations_MissileRain":
                    TrackingMessageBus.InvokeUnlockAugMissileRain();
                    PlayerPreferences.isAugUnlockedMissileRain = true;
                    break;
                case "Augmentations_ProjectileSpeed":
                    TrackingMessageBus.InvokeUnlockAugProjectileSpeed();
                    PlayerPreferences.isAugUnlockedProjectileSpeed = true;
                    break;
                case "Augmentations_Cooldown":
                    TrackingMessageBus.InvokeUnlockAugCooldown();
                    PlayerPreferences.isAugUnlockedCooldown = true;
                    break;
                case "Augmentations_MovementSpeed":
                    TrackingMessageBus.InvokeUnlockAugMoveSpeed();
                    PlayerPreferences.isAugUnlockedMoveSpeed = true;
                    break;
                case "Augmentations_PickupRange":
                    TrackingMessageBus.InvokeUnlockAugPickupRange();
                    PlayerPreferences.isAugUnlockedPickupRange = true;
                    break;
                case "Augmentations_XpMultiplier":
                    TrackingMessageBus.InvokeUnlockAugXpMultiplier();
                    PlayerPreferences.isAugUnlockedXpMultiplier = true;
                    break;
                case "Augmentations_CurrencyMultiplier":
                    TrackingMessageBus.InvokeUnlockAugCurrencyMultiplier();
                    PlayerPreferences.isAugUnlockedCurrencyMultiplier = true;
                    break;
                case "Augmentations_Knockback":
                    TrackingMessageBus.InvokeUnlockAugKnockback();
                    PlayerPreferences.isAugUnlockedKnockback = true;
                    break;
                case "Augmentations_Regeneration":
                    TrackingMessageBus.InvokeUnlockAugRegeneration();
                    PlayerPreferences.isAugUnlockedRegeneration = true;
                    break;
                case "Augmentations_Damage":
                    TrackingMessageBus.InvokeUnlockAugDamage();
                    PlayerPreferences.isAugUnlockedDamage = true;
                    break;
                case "Augmentations_DamageReduction":
                    TrackingMessageBus.InvokeUnlockAugDmgReduction();
                    PlayerPreferences.isAugUnlockedDmgReduction = true;
                    break;
                case "Augmentations_Duration":
                    TrackingMessageBus.InvokeUnlockAugDuration();
                    PlayerPreferences.isAugUnlockedDuration = true;
                    break;
                case "Augmentations_GetHitChance":
                    TrackingMessageBus.InvokeUnlockAugGetHitChance();
                    PlayerPreferences.isAugUnlockedGetHitChance = true;
                    break;
                case "Augmentations_CritChance":
                    TrackingMessageBus.InvokeUnlockAugCritChance();
                    PlayerPreferences.isAugUnlockedCritChance = true;
                    break;
                case "Augmentations_AOE":
                    TrackingMessageBus.InvokeUnlockAugAOE();
                    PlayerPreferences.isAugUnlockedAOE = true;
                    break;
                case "Augmentations_MaxHealth":
                    TrackingMessageBus.InvokeUnlockAugMaxHealth();
                    PlayerPreferences.isAugUnlockedMaxHealth = true;
                    break;
                // Weapon and module unlocks only set their PlayerPreferences flag and raise no
                // tracking message.
                case "Weapons_MissileRain":
                    PlayerPreferences.isWeaponUnlockedMissileRain = true;
                    break;
                case "Weapons_PhotonBlaster":
                    PlayerPreferences.isWeaponUnlockedPhotonBlaster = true;
                    break;
                case "Weapons_TechBurst":
                    PlayerPreferences.isWeaponUnlockedCyberBurst = true;
                    break;
                case "Modules_AOE":
                    PlayerPreferences.isModuleUnlockedAOE = true;
                    break;
                case "Modules_CritChance":
                    PlayerPreferences.isModuleUnlockedCritChance = true;
                    break;
                case "Modules_CurrencyMultiplier":
                    PlayerPreferences.isModuleUnlockedCurrencyMultiplier = true;
                    break;
                case "Modules_GetHitChance":
                    PlayerPreferences.isModuleUnlockedGetHitChance = true;
                    break;
                case "Modules_Knockback":
                    PlayerPreferences.isModuleUnlockedKnockback = true;
                    break;
                case "Modules_PickupRange":
                    PlayerPreferences.isModuleUnlockedPickupRange = true;
                    break;
                case "Modules_Regeneration":
                    PlayerPreferences.isModuleUnlockedRegeneration = true;
                    break;
                case "Modules_XpMultiplier":
                    PlayerPreferences.isModuleUnlockedXpMultiplier = true;
                    break;
                // Skill and ultimate cases set the flag first and then raise the message, so
                // listeners already see the flag set.
                case "Skills_EnemyOneHitChance":
                    PlayerPreferences.isSkillUnlockedEnemyOneHitChance = true;
                    TrackingMessageBus.InvokeUnlockSkillEnemyOneHitChance();
                    break;
                case "Skills_EnemySpeedReduction":
                    PlayerPreferences.isSkillUnlockedEnemySpeedReduction = true;
                    TrackingMessageBus.InvokeUnlockSkillEnemySpeedReduction();
                    break;
                case "Skills_ExtraDraftOptionChance":
                    PlayerPreferences.isSkillUnlockedExtraDraftOptionChance = true;
                    TrackingMessageBus.InvokeUnlockSkillExtraDraftOptionChance();
                    break;
                case "Skills_HealthPackDropChance":
                    PlayerPreferences.isSkillUnlockedHealthPackDropChance = true;
                    TrackingMessageBus.InvokeUnlockSkillHealthPackDropChance();
                    break;
                case "Skills_Redraft":
                    PlayerPreferences.isSkillUnlockedRedraft = true;
                    TrackingMessageBus.InvokeUnlockSkillRedraft();
                    break;
                case "Skills_Revive":
                    PlayerPreferences.isSkillUnlockedRevive = true;
                    TrackingMessageBus.InvokeUnlockSkillRevive();
                    break;
                case "Ultimates_BarrageFire":
                    PlayerPreferences.isUltimateUnlockedBarrageFire = true;
                    TrackingMessageBus.InvokeUnlockUltimateBarrage();
                    break;
                case "Ultimates_FlameGrenade":
                    PlayerPreferences.isUltimateUnlockedFlameGrenade = true;
                    TrackingMessageBus.InvokeUnlockUltimateFlameGrenade();
                    break;
                case "Ultimates_Overdrive":
                    PlayerPreferences.isUltimateUnlockedOverdrive = true;
                    TrackingMessageBus.InvokeUnlockUltimateOverdrive();
                    break;
            }
        }

        /// <summary>
        /// Every handler added here must also be removed in UnsubscribeEvents, because removal
        /// needs the same method on the same event.
        /// </summary>
        private void SubscribeEvents()
        {
            AbilityController.AbilityChanged += HandleAbilityLevelObjectives;
            TrackingMessageBus.EnemyLootCollected += HandleEnemyLootObjectives;
            TrackingMessageBus.PickupCollected += HandleCollectPickupsObjectives;
            TrackingMessageBus.ResourceCollected += HandleCollectResourceObjectives;
            TrackingMessageBus.MissionCleared += HandleCompleteMissionsObjectives;
            // MissionCleared carries two handlers, so each cleared mission updates both
            // mission-count and agent-victory objectives.
            TrackingMessageBus.MissionCleared += HandleAgentVictoryObjectives;
            TrackingMessageBus.EnemyKilled += HandleTerminateObjectives;
            GameplayMessageBus.LevelUp += HandleAgentLevelObjectives;
            MessageBus.OnSceneLoading += HandleSceneLoading;
            AssignmentMessageBus.OnSubmitAssignment += HandleAssignmentSubmission;
        }

        /// <summary>
        /// Mirrors SubscribeEvents line for line. Removing a handler that was never added leaves a
        /// delegate unchanged.
        /// </summary>
        private void UnsubscribeEvents()
        {
            AbilityController.AbilityChanged -= HandleAbilityLevelObjectives;
            TrackingMessageBus.EnemyLootCollected -= HandleEnemyLootObjectives;
            TrackingMessageBus.PickupCollected -= HandleCollectPickupsObjectives;
            TrackingMessageBus.ResourceCollected -= HandleCollectResourceObjectives;
            TrackingMessageBus.MissionCleared -= HandleCompleteMissionsObjectives;
            TrackingMessageBus.MissionCleared -= HandleAgentVictoryObjectives;
            TrackingMessageBus.EnemyKilled -= HandleTerminateObjectives;
            GameplayMessageBus.LevelUp -= HandleAgentLevelObjectives;
            MessageBus.OnSceneLoading -= HandleSceneLoading;
            AssignmentMessageBus.OnSubmitAssignment -= HandleAssignmentSubmission;
        }
    }
}
