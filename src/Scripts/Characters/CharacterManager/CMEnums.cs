namespace ERCharManager
{
    ///<summary>
    /// Declares the current player status in the character manager
    ///</summary>
    public enum eCMInput
    {
        eCMINull,
        eCMIPlayer,
        eCMIAI
    }

    ///<summary>
    /// Declares the character status from the character manager
    ///</summary>
    enum eCMChar
    {
        eCMCNull,
        eCMCKaizen,
        eCMCHina,
        eCMCNekuen,
        eCMCMana,
        eCMCPsyren,
        eCMCGareth,
        eCMCDrake,
        eCMCZieque
    }
}
