namespace AI
{
    ///<summary>
    /// Enum that declares what mode the AI Core is in
    ///</summary>
    public enum eAICoreMode
    {
        eAICMAggressive,
        eAICMInjuryRecovery,
        eAICMDefensive,
        eAICMScout,
        eAICMMisc
    }

    ///<summary>
    /// Enum that declares what sub-mode the current core handling is at
    ///</summary>
    public enum eAISubMode
    {
        eAISM_A_CloseRange,
        eAISM_A_MediumRange,
        eAISM_A_Snipe,
        eAISM_A_ItemAttack,
        eAISM_A_ChaseTarget,

        eAISM_IR_SeekGround,
        eAISM_IR_Revenge,
        eAISM_IR_ResourceGather,
        eAISM_IR_Retreat,
        eAISM_IR_SeekOther,

        eAISM_D_Retreat,
        eAISM_D_Guard,
        eAISM_D_GatherElementalEnergy,
        eAISM_D_HandleProjectile,
        eAISM_D_Scavenge,

        eAISM_S_Wander,
        eAISM_S_DisruptPlatform,
        eAISM_S_OffensiveItems,
        eAISM_S_RecoveryItems,
        eAISM_S_AssessSnipe,

        eAISM_M_Idle
    }
}
