/*
 * Lists the loot kinds an EnemyLootObjective can target, each with an explicit value.
 */
namespace Research {
    public enum EnemyLootType {
        /// <summary>
        /// Values step by 10 from 10 to 100, so none of them is zero.
        /// </summary>
        RazorFang          = 10,
        GunPart            = 20,
        Propellant         = 30,
        EnergyCore         = 40,
        ArmorPlate         = 50,
        LiquidGas          = 60,
        Stimulant          = 70,
        OverdriveComponent = 80,
        BarragePayload     = 90,
        NapalmFuel         = 100,
    }
}
