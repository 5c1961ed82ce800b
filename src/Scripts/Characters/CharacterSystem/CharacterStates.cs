namespace ERCharacter
{
    ///<summary>
    /// Enum for dictate current character's input handling type
    ///</summary>
    public enum eCharacterState
    {
        /// <summary>
        /// Values number implicitly from zero in declaration order, so inserting or reordering a
        /// member shifts every later value.
        /// </summary>
        ePSIdle,
        ePSWalk,
        ePSGuard,
        ePSDuck,
        ePSJumpPrep,
        ePSJump,
        ePSInjured,
        ePSStandAttack,
        ePSDuckAttack,
        ePSUpAttack,
        ePSJumpAttack,
        ePSStandSpecial,
        ePSDuckSpecial,
        ePSUpSpecial,
        ePSJumpSpecial,
        ePSFaint,
        ePSLanding,
        ePSMidAirJumping,
    }

    ///<summary>
    /// Enum for dictate character's input handling type
    ///</summary>
    public enum ePlayerInputStyle
    {
        ePSNoInput,
        ePSStandard,
        ePSAI,
        ePSSpecial,
        ePSPause
    }
}
